/*
 * Singleton panel over a fixed array of grid slots, where a slot counts as empty when its
 * transform has no children.
 */
using UnityEngine;

public class GridPanel : MonoBehaviour
{
    public static GridPanel _instance;
    
    public Transform[] grids;

    public static GridPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GridPanel>();
                if (_instance == null)
                {
                    GameObject singleton = new GameObject("GridPanel");
                    _instance = singleton.AddComponent<GridPanel>();                    
                }
            }
            return _instance;
        }
    }

    public Transform GetEmptyGrid()
    {
        // Returns the first empty slot in array order, or null when every slot is full.
        for (int i = 0; i < grids.Length; i++)
        {
            if (grids[i].childCount==0)
            {
                return grids[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Index of the first empty slot, which equals the number of filled slots only when they sit
    /// together from the start; e.g. slots 0 and 1 filled and slot 2 empty gives 2, and all full
    /// gives grids.Length.
    /// </summary>
    public int GetCurrentGridCount()
    {
        for (int i = 0; i < grids.Length; i++)
        {
            if (grids[i].childCount == 0)
            {
                return i;
            }
        }
        return grids.Length;
    }
    

    // Use this for initialization
    void Awake ()
    {
        _instance = this;
    }
}
