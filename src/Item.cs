/*
 * Base data for an inventory item: id, name, description, buy and sell prices and an icon string,
 * all fixed after construction. ItemType is left for subclasses to set, as Armor and Consumable
 * do.
 */
using UnityEngine;

public class Item
{
    public Item(int id, string name, string description, int buyPrice, int sellPrice, string icon)
    {
        Id = id;
        Name = name;
        Description = description;
        BuyPrice = buyPrice;
        SellPrice = sellPrice;
        Icon = icon;        
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public int BuyPrice { get; private set; }
    public int SellPrice { get; private set; }
    public string Icon { get; private set; }
    public string ItemType { get; protected set; }
}
