/*
 * Slot view component that writes an item's name into its text and an icon sprite into its image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemImage : MonoBehaviour
{
    public Text itemText;
    public Image itemImage;
    public Text itemCount;

    public void UpdateItem(string name)
    {
        itemText.text = name;
    }

    public void UpdateItemImage(Sprite icon)
    {
        itemImage.sprite = icon;
    }
}
