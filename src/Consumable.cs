/*
 * Consumable item that adds BackHp and BackMp values to the shared Item fields; the constructor
 * sets ItemType to "Consumable".
 */
using UnityEngine;

public class Consumable : Item
{
    public Consumable(int id, string name, string description, int buyPrice, int sellPrice, string icon,float backHp,float backMp) : base(id, name, description, buyPrice, sellPrice, icon)
    {
        BackHp = backHp;
        BackMp = backMp;
        ItemType = "Consumable";
    }

    public float BackHp { get; private set; }
    public float BackMp { get; private set; }
}
