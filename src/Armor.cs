/*
 * Armor item that adds Life and Defend values to the shared Item fields; the constructor sets
 * ItemType to "Armor".
 */
using UnityEngine;

public class Armor : Item
{
    public Armor(int id, string name, string description, int buyPrice, int sellPrice, string icon,float life,float defend) : base(id, name, description, buyPrice, sellPrice, icon)
    {
        Life = life;
        Defend = defend;
        ItemType = "Armor";
    }

    public float Life { get; private set; }
    public float Defend { get; private set; }

}
