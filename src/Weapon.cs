using UnityEngine;

public class Weapon : Item
{
	#region 武器属性

	// 最小攻击力
	public float MinAttack { get; private set; }
	// 最大攻击力
	public float MaxAttack { get; private set; }

	#endregion

	// 构造
	// weapon id, name, description, buy price, sell price, icon name, attack
	public Weapon(int id, string name, string description, int buyPrice, int sellPrice, string icon, float minAtk, float maxAtk)
		: base(id, name, description, buyPrice, sellPrice, icon)
	{
		this.MinAttack = minAtk;
		this.MaxAttack = maxAtk;

		// Set after base(...) has run, so any ItemType the base constructor set is replaced with
		// "Weapon".
		this.ItemType = "Weapon";
	}
}
