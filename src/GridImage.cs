/*
 * Forwards pointer enter and exit on a grid cell to the static OnEnter and OnExit actions, passing
 * the cell's transform on enter; nothing happens while an action is unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;


public class GridImage : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public static Action<Transform> OnEnter;
    public static Action OnExit;
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OnEnter!=null)
        {
            OnEnter(transform);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OnExit!=null)
        {
            OnExit();
        }
    }
}
