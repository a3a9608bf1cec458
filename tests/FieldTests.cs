/*
 * Most tests start a game through Play, drive it with Host.Run scripts of key, pad, click and wait
 * commands, then read state from singletons such as Player.Instance and from UI found by object
 * name. ToField walks the player right from town until an EnemyMaker exists. The helpers pick
 * monsters by world x: Between filters them to a range, and NextToLeftmost moves the player beside
 * the leftmost one. Play.Start seeds Random with 7, so random draws repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs of the field: level switch with save and load, monsters, combat, drops, levelling, death.
public class FieldTests
{
    static void ToField()
    {
        Play.NewGame();
        Host.Run("key RightArrow 370\nwait 5");
        Assert.NotNull(Object.FindObjectOfType<EnemyMaker>());
    }

    /// <summary>
    /// Both ends of the range count, and only x is checked, so a monster at any height within the
    /// range is included.
    /// </summary>
    static Enemy[] Between(float left, float right) => Object.FindObjectsOfType<Enemy>().Where(e => e.transform.position.x >= left && e.transform.position.x <= right).ToArray();

    // Puts the player at dx from the leftmost monster.
    static Enemy NextToLeftmost(float dx)
    {
        // First throws if no Enemy exists, so callers must already be in the field.
        Enemy enemy = Object.FindObjectsOfType<Enemy>().OrderBy(e => e.transform.position.x).First();
        // The player is put at height 0 whatever the monster's height, and a dx of 0 puts the
        // player at the monster's own x.
        Player.Instance.transform.position = new Vector3(enemy.transform.position.x + dx, 0, 0);
        return enemy;
    }

    [Fact]
    public void TransportPointsSaveAndLoadThePlayerAndBackpack()
    {
        Play.NewGame();
        KnapsackManager.Instance.StoreItem(0, true);
        KnapsackManager.Instance.StoreItem(4, true);
        Player.Instance.exp = 5;
        // After walking into the field, the exp of 5 and the backpack must survive the scene
        // change: the item image in grid 2, a potion count of 11 and an item array holding only id
        // 0.
        Host.Run("key RightArrow 370\nwait 15");
        Assert.NotNull(Object.FindObjectOfType<EnemyMaker>());
        Assert.InRange(Player.Instance.transform.position.x, 0f, 1f);
        Assert.Equal(5f, Player.Instance.exp);
        Assert.Equal("破碎匕首", GridPanel.Instance.grids[2].GetChild(0).GetComponent<ItemImage>().itemText.text);
        Assert.Equal("11", Play.Text("hp_potion_count"));
        Assert.Equal(new[] { 0 }, KnapsackManager.Instance.GetItemArray());

        // Walking back left reaches the town, where an Npc exists again.
        Host.Run("key LeftArrow 430\nwait 15");
        Assert.NotNull(Object.FindObjectOfType<Npc>());
        Assert.Equal(0, GridPanel.Instance.grids[3].childCount);

        // Passing newSave false keeps the file the transports wrote, so Continue loads the exp,
        // the backpack and the potion count of 11 from it.
        Play.Start(newSave: false);
        Host.Run("click ContinueButton\nwait 15");
        Assert.Equal(5f, Player.Instance.exp);
        Assert.Equal("破碎匕首", GridPanel.Instance.grids[2].GetChild(0).GetComponent<ItemImage>().itemText.text);
        Assert.Equal(11, ItemManager.Instance.hp_count);
    }

    [Fact]
    public void MonstersSpawnWanderTopUpAndTurnAtBackPoints()
    {
        ToField();
        Enemy[] enemies = Between(2, 10);
        Assert.Equal(6, enemies.Length);
        float[] before = enemies.Select(e => e.transform.position.x).ToArray();
        Host.Run("wait 10");
        // Every monster in the range has moved after 10 waits.
        Assert.All(enemies.Select((e, i) => e.transform.position.x - before[i]), dx => Assert.NotEqual(0f, dx));

        // With two destroyed, one wait shows 4 left, and 250 more waits let the maker top the
        // range back up to 6.
        Object.Destroy(enemies[0].gameObject);
        Object.Destroy(enemies[1].gameObject);
        Host.Run("wait 1");
        Assert.Equal(4, Between(2, 10).Length);
        Host.Run("wait 250");
        Assert.Equal(6, Between(2, 10).Length);

        // The button adds exactly one monster, between x -2.5 and 1.5.
        Host.Run("click AddEnemyButton");
        Assert.Single(Between(-2.5f, 1.5f));

        Transform turned = Between(2, 10)[0].transform;
        // Placed at x 2.2, near the left end of the range, the monster is expected to head right
        // within 5 waits with its x scale at -1.
        turned.position = new Vector3(2.2f, turned.position.y, 0);
        Host.Run("wait 5");
        Assert.True(turned.position.x > 2.2f);
        Assert.Equal(-1f, turned.localScale.x);

        // One that landed lower than the spawn height still counts.
        turned.position += new Vector3(0, -0.3f, 0);
        Host.Run("wait 250");
        Assert.Equal(6, Between(2, 10).Length);
    }

    [Fact]
    public void AttackHurtsAMonsterByAttackLessDefenceAndKnocksItBack()
    {
        ToField();
        Enemy enemy = NextToLeftmost(-0.9f);
        enemy.def = 1;
        float x = enemy.transform.position.x;
        Host.Run("key A 1");
        // Setting def to 1 pins the damage to the roll: 15 starting hp minus a hit of 3 to 6, less
        // 1. A roll of 3, for example, leaves hp at 13.
        Assert.InRange(15 - enemy.hp, 3f - 1, 6f - 1);
        Assert.True(enemy.transform.position.x > x + 0.1f);
        // Right after the press, the Attack object's collider is disabled again.
        Assert.False(GameObject.Find("Attack").GetComponent<Collider2D>().enabled);

        float hp = enemy.hp;
        Host.Run("wait 25");
        // After 25 waits the player is put 0.9 left of the knocked-back monster again, so the pad
        // attack can reach it.
        Player.Instance.transform.position = new Vector3(enemy.transform.position.x - 0.9f, 0, 0);
        Host.Run("pad attack 1");
        Assert.True(enemy.hp < hp);
    }

    [Fact]
    public void MonsterHurtsThePlayerToTheDeathWindow()
    {
        ToField();
        Player.Instance.current_hp = 1;
        Player.Instance.exp = 10;
        // A dx of 0 puts the player onto the monster with 1 hp, so a single wait brings a fatal
        // hit.
        NextToLeftmost(0);
        Host.Run("wait 1");
        Assert.Equal(0f, Player.Instance.current_hp);
        Assert.True(Player.Instance.isDead);
        Assert.False(Player.Instance.GetComponent<PlayerController>().enabled);
        Assert.Matches(@"^-\d\.\d\d HP$", GameObject.Find("PopupText(Clone)").GetComponent<Text>().text);
        Assert.Equal("你阵亡了...", Play.Log().Last());
        Assert.True(Play.Anim("UIWindow").GetBool("isShow"));
        Assert.Equal(("是否返回城镇？", "返回城镇", "让我死在这"), (Play.Text("MainContent"), Play.Text("LeftButtonText"), Play.Text("RightButtonText")));

        // A further hit while dead sets the buttons up again, not twice.
        Player.Instance.DecreaseHp(1);
        Host.Run("click RightButton");
        Assert.False(Play.Anim("UIWindow").GetBool("isShow"));

        // Returning to town restores hp to 6 and mp to 3, and the exp of 10 comes back as 5.
        Host.Run("click LeftButton\nwait 1");
        Assert.NotNull(Object.FindObjectOfType<Npc>());
        Assert.Equal((6f, 3f, 5f), (Player.Instance.current_hp, Player.Instance.current_mp, Player.Instance.exp));
        Assert.Equal("6.00/20.00", Play.Text("hp_text"));
    }

    [Fact]
    public void MonsterDamageIsAtLeastOneAndKnocksThePlayerBack()
    {
        ToField();
        // A def of 100 outweighs the monster's attack, so the hit falls to the floor of 1: hp 20
        // drops to 19.
        Player.Instance.def = 100;
        Enemy enemy = NextToLeftmost(-0.5f);
        Host.Run("wait 1");
        Assert.Equal(19f, Player.Instance.current_hp);
        Assert.Equal(1, Play.Anim("Player").triggers["Hurt"]);
        Host.Run("wait 10");
        // After 10 waits, the knock-back has carried the player more than 1 left of the monster.
        Assert.True(Player.Instance.transform.position.x < enemy.transform.position.x - 1f);
    }

    [Fact]
    public void KilledMonsterGivesExpAndLevelsUp()
    {
        ToField();
        Player.Instance.exp = 10;
        Enemy enemy = NextToLeftmost(-0.9f);
        enemy.hp = 1;
        // The monster with 1 hp dies to one hit. Its 6 exp takes exp from 10 to 16, which passes
        // the 12.3 needed for level 2 and leaves 3.7. Max hp becomes 21, with hp refilled to it,
        // and max mp becomes 10.4.
        Host.Run("key A 1");
        Assert.True(enemy == null);
        Assert.Equal(2, Player.Instance.level);
        Assert.Equal(16f - 12.3f, Player.Instance.exp, 3);
        Assert.Equal((21f, 21f, 10.4f), (Player.Instance.max_hp, Player.Instance.current_hp, Player.Instance.max_mp));
        Assert.Contains("获得经验值 :  6  exp", Play.Log());
        Assert.Contains("你升级了!  当前等级 : 2", Play.Log());
        Assert.Equal("2", Play.Text("level_text"));
        Assert.Contains("Level Up!!!", Object.FindObjectsOfType<Text>().Select(t => t.text));
    }

    [Fact]
    public void OneLevelPerAwardKeepsTheRestOfTheExp()
    {
        Play.NewGame();
        // An award of 100 on a new game buys only one level: 100 minus 12.3 leaves 87.7, which is
        // not spent on further levels.
        Player.Instance.GetExpAward(100);
        Assert.Equal(2, Player.Instance.level);
        Assert.Equal(100f - 12.3f, Player.Instance.exp, 3);
    }
}
