/*
 * Drives the game through scripted input and checks its state afterwards. Each test calls
 * Play.Start or Play.NewGame first, so it starts from a fresh menu or town. Host.Run takes
 * newline-separated commands such as click, wait, key, pad and point, where the number after a key
 * or pad is how many steps it is held. The tests then read HUD text, animator flags and trigger
 * counts, the message log and the singletons' fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs that run from the menu and in the town.
public class TownTests
{
    [Fact]
    public void NewGameClearsTheSaveAndContinueKeepsIt()
    {
        Play.Start();
        ES3.Save("level", 5);
        // Continue has to pick up the level stored just before, so the HUD shows 5 rather than the
        // new-game 1.
        Host.Run("click ContinueButton\nwait 1");
        Assert.Equal(5, Player.Instance.level);
        Assert.Equal("5", Play.Text("level_text"));

        // Confirming MainMenuButton through RightButton returns to the menu. New Game then resets
        // the level to 1 and removes the saved key, so Load falls back to its -1 default.
        Host.Run("click MainMenuButton\nclick RightButton\nclick NewGameButton\nwait 1");
        Assert.Equal(1, Player.Instance.level);
        Assert.Equal(-1, ES3.Load("level", -1));
    }

    [Fact]
    public void HudShowsThePlayerAndFollowsChanges()
    {
        Play.NewGame();
        // A new player starts at 20 HP, 10 MP, 0 of 12.3 EXP and level 1, with two decimals in
        // each bar text.
        Assert.Equal(("20.00/20.00", "10.00/10.00", "0.00/12.30", "1"), (Play.Text("hp_text"), Play.Text("mp_text"), Play.Text("exp_text"), Play.Text("level_text")));
        Slider hp = GameObject.Find("HP_Slider").GetComponent<Slider>();
        Assert.Equal((20f, 20f), (hp.maxValue, hp.value));
        Assert.Equal(12.3f, GameObject.Find("EXP_Slider").GetComponent<Slider>().maxValue, 3);

        // The text and the slider must both follow the change: 20 - 5 = 15.
        Player.Instance.DecreaseHp(5);
        Assert.Equal("15.00/20.00", Play.Text("hp_text"));
        Assert.Equal(15f, hp.value);
    }

    [Fact]
    public void ArrowKeysAndPadWalkAndTurnThePlayer()
    {
        Play.NewGame();
        Transform player = Player.Instance.transform;
        // Movement is linear: 50 steps right reach x = 1, so 25 steps left end at 0.5. Scale x
        // flips sign to face the direction of travel, and Walk is false again once the key is
        // released.
        Host.Run("key RightArrow 50");
        Assert.Equal(1f, player.position.x, 3);
        Assert.Equal(1f, player.localScale.x);
        Assert.False(Play.Anim("Player").GetBool("Walk"));

        Host.Run("key LeftArrow 25");
        Assert.Equal(0.5f, player.position.x, 3);
        Assert.Equal(-1f, player.localScale.x);

        // The pad moves at the same rate as the keys: 25 steps right go from 0.5 to 1, and 50
        // steps left go back to 0.
        Host.Run("pad right 25");
        Assert.Equal(1f, player.position.x, 3);
        Assert.Equal(1f, player.localScale.x);
        Host.Run("pad left 50");
        Assert.Equal(0f, player.position.x, 3);
        Assert.Equal(-1f, player.localScale.x);
        Assert.False(Play.Anim("Player").GetBool("Walk"));
    }

    [Fact]
    public void JumpAgainOnlyAfterLandingOnTheFloor()
    {
        Play.NewGame();
        Transform player = Player.Instance.transform;
        Host.Run("key Space 1");
        Assert.True(player.position.y > 0.05f);
        // A second jump from the keys or the pad while airborne is ignored, so the Jump trigger
        // count stays at 1.
        Host.Run("key Space 1\npad jump 1");
        Assert.Equal(1, Play.Anim("Player").triggers["Jump"]);

        // Forty steps are enough to land at y = 0, and only then does a jump fire again.
        Host.Run("wait 40");
        Assert.Equal(0f, player.position.y, 3);
        Host.Run("pad jump 1");
        Assert.Equal(2, Play.Anim("Player").triggers["Jump"]);
        Assert.True(player.position.y > 0.05f);
    }

    [Fact]
    public void PotionsHealUpToTheMaximumAndCount()
    {
        Play.NewGame();
        Player.Instance.current_hp = 1;
        Player.Instance.current_mp = 8;
        // HP 1 + 15 = 16, while MP 8 is capped at its maximum of 10. Each potion count drops from
        // 10 to 9 on the HUD and in its slot.
        Host.Run("key Alpha1 1\nkey Alpha2 1");
        Assert.Equal((16f, 10f), (Player.Instance.current_hp, Player.Instance.current_mp));
        Assert.Equal(("9", "9", "16.00/20.00"), (Play.Text("hp_potion_count"), GridPanel.Instance.grids[0].GetChild(0).GetChild(1).GetComponent<Text>().text, Play.Text("hp_text")));
        Assert.Equal("9", GridPanel.Instance.grids[1].GetChild(0).GetChild(1).GetComponent<Text>().text);
        Assert.Contains("PopupText(Clone)", Object.FindObjectsOfType<Text>().Select(t => t.name));

        // 16 + 15 would pass 20, so HP is capped at 20 and one more potion is used, leaving 8.
        Host.Run("key Alpha1 1");
        Assert.Equal(20f, Player.Instance.current_hp);
        Assert.Equal(8, ItemManager.Instance.hp_count);
    }

    [Fact]
    public void PotionsAtFullHpWhenNoneLeftAndWhenDead()
    {
        Play.NewGame();
        // At full HP the potion is still used up (10 to 9) and a message is logged.
        Host.Run("key Alpha1 1");
        Assert.Equal(9, ItemManager.Instance.hp_count);
        Assert.Equal("浪费了...", Play.Log().Last());

        ItemManager.Instance.mp_count = 0;
        Player.Instance.current_mp = 1;
        // With no MP potions left nothing is used and MP stays at 1. The log gets its own message.
        Host.Run("key Alpha2 1");
        Assert.Equal((0, 1f), (ItemManager.Instance.mp_count, Player.Instance.current_mp));
        Assert.Equal("蓝瓶用完了...", Play.Log().Last());

        // A dead player cannot drink: neither the count nor HP changes.
        Player.Instance.isDead = true;
        Player.Instance.current_hp = 1;
        Host.Run("key Alpha1 1");
        Assert.Equal((9, 1f), (ItemManager.Instance.hp_count, Player.Instance.current_hp));
    }

    [Fact]
    public void BackpackTakesNewItemsIntoTheFirstEmptySlot()
    {
        Play.NewGame();
        // Slots 0 and 1 hold the potions, so item 0 goes into slot 2 as the first empty one.
        KnapsackManager.Instance.StoreItem(0, true);
        ItemImage dagger = GridPanel.Instance.grids[2].GetChild(0).GetComponent<ItemImage>();
        Assert.Equal(("破碎匕首", "UI/question_mark"), (dagger.itemText.text, dagger.itemImage.sprite.name));
        Assert.Equal("你获得了: 破碎匕首", Play.Log().Last());
        Assert.Equal(new[] { 0 }, KnapsackManager.Instance.GetItemArray());

        // Storing item 4 raises the HP potion count from 10 to 11 and takes no slot, as slot 3
        // stays empty.
        KnapsackManager.Instance.StoreItem(4, true);
        Assert.Equal(("11", 0), (Play.Text("hp_potion_count"), GridPanel.Instance.grids[3].childCount));

        Host.Run("click BackPackButton\nclick GetItemButton");
        Assert.Equal(1, Play.Anim("GridPanel").triggers["Show"]);
        // Only the prefix is checked, so the test holds whichever item name follows it.
        Assert.Equal("你获得了: ", Play.Log().Last()[..6]);
    }

    [Fact]
    public void FullBackpackRefusesAnItem()
    {
        Play.NewGame();
        foreach (int id in new[] { 0, 1, 2, 3 })
        {
            KnapsackManager.Instance.StoreItem(id, true);
        }
        // Two potion slots plus items 0 to 3 leave no empty slot.
        Assert.Null(GridPanel.Instance.GetEmptyGrid());
        // The refused item is logged and the stored item list stays unchanged.
        KnapsackManager.Instance.StoreItem(6, true);
        Assert.Equal("背包已满", Play.Log().Last());
        Assert.Equal(new[] { 0, 1, 2, 3 }, KnapsackManager.Instance.GetItemArray());
    }

    [Fact]
    public void TooltipShowsTheSlotsItemAtThePointer()
    {
        Play.NewGame();
        Host.Run("point Grid0");
        Assert.Contains("小红瓶", ToolTip.Instance.toolTipText.text);
        Assert.Contains("HP:15", ToolTip.Instance.toolTipText.text);
        Assert.True(Play.Anim("ToolTip").GetBool("isShow"));
        // The tooltip is placed at the pointed slot's position.
        Assert.Equal(GameObject.Find("Grid0").transform.position, ToolTip.Instance.transform.localPosition);

        // Pointing at nothing hides it, and so does pointing at the empty slot 5.
        Host.Run("point");
        Assert.False(Play.Anim("ToolTip").GetBool("isShow"));

        Host.Run("point Grid5");
        Assert.False(Play.Anim("ToolTip").GetBool("isShow"));
        Assert.False(KnapsackManager.Instance.isShow);
    }

    [Fact]
    public void NpcHintsGreetsAndSaysFarewell()
    {
        Play.NewGame();
        // 60 steps reach x = 1.2, close enough for the hint. A further 110 steps reach x = 3.4,
        // where the dialogue opens.
        Host.Run("key RightArrow 60");
        Assert.Equal(new[] { "附近好像有人" }, Play.Log());

        Host.Run("key RightArrow 110");
        Assert.True(Play.Anim("NpcTalk").GetBool("isShow"));
        Assert.Equal(("老人", "你好，年轻人。\n东边的野外有怪物，小心。"), (Play.Text("NpcName"), Play.Text("NpcTalkContent")));

        // Walking 100 steps back to x = 1.4 closes the dialogue and logs a farewell. The hint is
        // not logged a second time on the way.
        Host.Run("key LeftArrow 100");
        Assert.False(Play.Anim("NpcTalk").GetBool("isShow"));
        Assert.Equal("一路小心。", Play.Log().Last());
        Assert.Single(Play.Log(), "附近好像有人");
    }

    [Fact]
    public void MessageLogStacksGrowsAndCloses()
    {
        Play.NewGame();
        foreach (string text in new[] { "a", "b", "c", "d" })
        {
            GameManager.Instance.PutMessage(text);
        }
        Transform content = GameObject.Find("MessageContent").transform;
        // Each message is 30 high and stacked downwards, so four give a content height of 120, and
        // the view scrolls to the bottom.
        Assert.Equal(new[] { 0f, -30f, -60f, -90f }, Enumerable.Range(0, 4).Select(i => content.GetChild(i).localPosition.y));
        Assert.Equal(120f, content.GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal(0f, GameObject.Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition);

        // The removal shows up only after one step. The remaining messages then move up and the
        // height shrinks to 90.
        GameObject.Find("Scroll View").GetComponent<InitMessage>().RemoveItem(content.GetChild(1).gameObject);
        Host.Run("wait 1");
        Assert.Equal(new[] { "a", "c", "d" }, Play.Log());
        Assert.Equal(new[] { 0f, -30f, -60f }, Enumerable.Range(0, 3).Select(i => content.GetChild(i).localPosition.y));
        Assert.Equal(90f, content.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void MenuPanelConfirmWindowCancelsOrOpensTheMenu()
    {
        Play.NewGame();
        Host.Run("click MenuButton");
        Assert.Equal(1, Play.Anim("MenuPanel").triggers["Show"]);

        // MainMenuButton asks for confirmation first. LeftButton only closes the window and keeps
        // the town.
        Host.Run("click MainMenuButton");
        Assert.True(Play.Anim("UIWindow").GetBool("isShow"));
        Assert.Equal(("警告", "取消", "确认"), (Play.Text("WindowTitle"), Play.Text("LeftButtonText"), Play.Text("RightButtonText")));
        Host.Run("click LeftButton");
        Assert.False(Play.Anim("UIWindow").GetBool("isShow"));
        Assert.NotNull(GameObject.Find("Player"));

        // RightButton unloads the town, so Player is gone and the menu's NewGameButton exists.
        Host.Run("click MainMenuButton\nclick RightButton");
        Assert.Null(GameObject.Find("Player"));
        Assert.NotNull(GameObject.Find("NewGameButton"));
    }

    [Fact]
    public void CameraFollowsThePlayerInsideTheRange()
    {
        Play.NewGame();
        Transform camera = Camera.main.transform;
        Assert.Equal((0f, 2f), (camera.position.x, camera.position.y));
        // 100 steps put the player at x = 2, and the camera follows exactly.
        Host.Run("key RightArrow 100");
        Assert.Equal(2f, camera.position.x, 3);
        // 300 steps left would put the player at x = -4, but the camera stops at -12 + 80/9, about
        // -3.111.
        Host.Run("key LeftArrow 300");
        Assert.Equal(-12f + 5f * 16 / 9, camera.position.x, 3);
    }
}
