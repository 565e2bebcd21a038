/*
 * End-to-end scenarios drive the built game through Play's text commands and check what the menu,
 * battle, merge board, shop pack, tutorial, saving and haptics show. Each test starts with Start,
 * which gives it an empty save file (optionally seeded with keys) and a freshly built scene. Run
 * then feeds click, wait, key and drag commands in order. State is read back through button and
 * text lookups by path suffix, currency values, manager fields and the saved data. WinBattle and
 * Restart chain battles and reloads within one test.
 */
using CandyCoded.HapticFeedback;
using Dalsaza.SpecialData;
using System.Linq;
using UnityEngine;
using Xunit;
using C = Dalsaza.system.Currency.CurrencyManager.Type;

public class Jobs : Play
{
    /// <summary>
    /// Read on each access, so it follows the menu of whichever scene Start or Restart built last.
    /// </summary>
    static MainMenu Menu => GameManager.mainMenu;

    [Fact] // The main menu on a new save: header, panels, tabs, coins, stage.
    public void Job01_Start_OpensOnMainMenu()
    {
        // A new save starts with 100 coins. The merge coin text is null because T finds no active
        // text with that path on this tab.
        Start();
        Assert.Equal("Battle", T("title_txt"));
        Assert.True(Menu.header.activeSelf && Menu.main.activeSelf && Menu.footer.activeSelf);
        // The current tab's button is the one switched off.
        Assert.False(B("mainMenu_btn").interactable);
        Assert.All(new[] { "upgrade_btn", "card_btn", "shop_btn", "merge_btn", "start_btn" }, n => Assert.True(B(n).interactable));
        Assert.Equal("100", T("coin_txt"));
        Assert.Null(T("mergeCoin_txt"));
        Assert.Equal("Stage 1 - Wave 1", T("stage_txt"));
        // With only stage 1 reached, neither arrow can move.
        Assert.False(B("next_btn").interactable || B("prev_btn").interactable);
    }

    [Fact] // Each tab's header, panels, pressed tab and coin display; tutorial steps; saving on return.
    public void Job02_MenuTabs_SwitchScreens()
    {
        // Seeding the save at Show_Page_Card lets the card tab click below advance the step.
        Start(("Tutorial", (int)Tutorial.Show_Page_Card));
        Run("click setting_btn");
        // Settings changes the game state but leaves the Battle title.
        Assert.Equal((GameManager.State.Setting, "Battle"), (GameManager.state, T("title_txt")));
        Run("click card_btn");
        Assert.Equal("Cards", T("title_txt"));
        Assert.False(Menu.main.activeSelf);
        Assert.False(B("card_btn").interactable);
        Assert.True(B("mainMenu_btn").interactable);
        // Opening the card tab moves the tutorial from Show_Page_Card to Go_Upgrade_Page.
        Assert.Equal(Tutorial.Go_Upgrade_Page, TutorialManager.Instance.state);
        Run("click upgrade_btn");
        Assert.Equal("Upgrades", T("title_txt"));
        Assert.False(B("upgrade_btn").interactable);
        Assert.True(B("card_btn").interactable);
        // Only "past Go_Upgrade_Page" is pinned, not the exact step reached.
        Assert.True(TutorialManager.Instance.state > Tutorial.Go_Upgrade_Page);
        Run("click shop_btn");
        Assert.Equal("Shop", T("title_txt"));
        Assert.False(B("shop_btn").interactable);
        // The shop shows both currencies of a new save: 100 coins and 50 merge coins.
        Assert.Equal(("100", "50"), (T("coin_txt"), T("mergeCoin_txt")));
        Run("click merge_btn");
        Assert.False(B("merge_btn").interactable);
        // The merge tab shows only merge coins.
        Assert.Equal(("50", null), (T("mergeCoin_txt"), T("coin_txt")));
        Assert.NotNull(B("make_btn"));
        Run("click mainMenu_btn");
        Assert.Equal("Battle", T("title_txt"));
        Assert.True(Menu.main.activeSelf);
        // The Make button exists only on the merge screen.
        Assert.Null(B("make_btn"));
        Assert.Equal(("100", null), (T("coin_txt"), T("mergeCoin_txt")));
        // Returning to the main menu writes the save file, whose text must hold the current step
        // as "Tutorial":n.
        Assert.Contains("\"Tutorial\":" + (int)TutorialManager.Instance.state, System.IO.File.ReadAllText(PlayerPrefs.path));
    }

    [Fact] // Next/previous over the stages reached, blocked at either end.
    public void Job03_StageChoice_MovesOverReachedStages()
    {
        Start();
        // WinBattle claims the reward, so stage 2 is reached and selected; being the highest, it
        // has no next.
        WinBattle();
        Assert.Equal("Stage 2 - Wave 1", T("stage_txt"));
        Assert.False(B("next_btn").interactable);
        Run("click prev_btn");
        Assert.Equal("Stage 1 - Wave 1", T("stage_txt"));
        Assert.Equal("Stage1", GameManager.timeLine.nowStage.name);
        Assert.False(B("prev_btn").interactable);
        Assert.True(B("next_btn").interactable);
        // The second click is refused: Stage2 is the last stage reached, so it stays selected.
        Run("click next_btn", "click next_btn");
        Assert.Equal("Stage2", GameManager.timeLine.nowStage.name);
        Assert.True(B("prev_btn").interactable);
        Assert.False(B("next_btn").interactable);
    }

    [Fact] // Energy fill, card cost, a unit walking out, enemies, fighting every 0.5 s, winning.
    public void Job04_Battle_EnergyCardsUnitsAndWin()
    {
        Start();
        // Locks the second card of stage 1, so card/btn 2 stays off below.
        GameManager.timeLine.nowStage.soldiers[1].unlock = false;
        Run("click start_btn");
        Assert.Equal(2, Friend.nowPower);
        Assert.False(B("card/btn").interactable);
        Run("wait 3");
        // Energy goes from 2 to 5 over 3 seconds, enough for the first card.
        Assert.Equal(5, Friend.nowPower);
        Assert.True(B("card/btn").interactable);
        // Still off at 5 energy, because the card was locked above.
        Assert.False(B("card/btn", 2).interactable);
        Run("click card/btn 2");
        Assert.Equal(0, Friend.count);
        Run("click card/btn");
        // The first card costs all 5 energy: 5 → 0, with one unit out.
        Assert.Equal((0, 1), (Friend.nowPower, Friend.count));
        var unit = Friend.alives[0];
        float x = unit.transform.position.x;
        Run("wait 1");
        Assert.True(unit.transform.position.x > x);
        Assert.Equal(1, GameManager.level.enemy.count);
        var foe = GameManager.level.enemy.alives[0];
        // Steps in 0.05 s increments until the unit first loses HP, for at most 200 steps (10 s).
        for (int a = 0; a < 200 && unit.nowHp >= unit.hp; a++)
            Run("wait 0.05");
        // The HP and hitBack values are sampled at the first hit; next and killed are sampled half
        // a second later. All four are asserted only after the battle ends.
        double hp = unit.nowHp.ToDouble();
        bool hitBack = foe.nowHp < foe.hp;
        Run("wait 0.5");
        double next = unit.nowHp.ToDouble();
        bool killed = foe.nowHp <= 0;
        // Space adds energy (500, per Job06), so card 3 can be pressed three times.
        Run("key space");
        Assert.False(B("card/btn", 2).interactable, "a locked card");
        Run("click card/btn 3", "click card/btn 3", "click card/btn 3", "wait 12");
        // The enemy side's own HP reaches 0, which ends play and opens the win screen.
        Assert.True(GameManager.level.enemy.nowHp <= 0);
        Assert.False(GameManager.playing);
        Assert.True(GameManager.level.win.root.activeSelf);
        // In that half second the unit lost exactly 2 HP.
        Assert.Equal(hp - 2, next);
        Assert.True(hitBack && killed, "the unit hit by the first enemy does not fight it");
    }

    [Fact] // Kill coins on the HUD, win total plus stage reward doubled by the ad and paid; lose pays 9.
    public void Job05_BattleRewards_WinAndLoseScreens()
    {
        Start();
        // Passing false leaves the win screen open for inspection.
        WinBattle(false);
        Assert.Equal("6", GameManager.level.HUD.money_txt.text);
        Assert.Equal("26", T("win/root/reward1/count_txt"));
        Run("click win/root/ad/ad_btn");
        // The ad doubles the shown reward: 26 → 52.
        Assert.Equal("52", T("win/root/reward1/count_txt"));
        Run("click win/root/mainMenu_btn");
        // 100 starting coins + 52 = 152.
        Assert.Equal(152, Cur(C.Coin));
        Assert.Equal("Stage 2 - Wave 1", T("stage_txt"));
        // The rate panel appears after this first claimed win.
        Assert.True(GameManager.rate.root.activeSelf);
        // Thirty seconds without spawning loses the battle.
        Run("click start_btn", "wait 30");
        Assert.Equal("9", T("gameOver/root/reward1/count_txt"));
        Run("click gameOver/root/mainMenu_btn");
        // 152 + 9 = 161; a loss keeps stage 2 selected.
        Assert.Equal(161, Cur(C.Coin));
        Assert.Equal("Stage 2 - Wave 1", T("stage_txt"));
    }

    [Fact] // Pause/continue keep the 1.5x speed; the energy ad adds 2x cost + power level; space adds 500.
    public void Job06_BattleAids_PauseAdsAndSpace()
    {
        Start();
        // Buys one power level (30 coins) before the battle.
        Run("click upgrade_btn", "click power/upgrade_btn", "click mainMenu_btn", "click start_btn");
        Assert.Equal("11", T("extraFood_ads/label_txt"));
        // The time-up ad sets the 1.5x speed checked below.
        Run("click timeUp_ads/ad_btn");
        Assert.Equal(1.5f, Time.timeScale);
        Run("click pause_btn");
        Assert.Equal(0, Time.timeScale);
        int power = Friend.nowPower;
        // While paused, a second of waiting adds no energy.
        Run("wait 1");
        Assert.Equal(power, Friend.nowPower);
        Run("click extraFood_ads/ad_btn");
        // The ad adds the label's 11 and its button disappears after use.
        Assert.Equal(power + 11, Friend.nowPower);
        Assert.Null(B("extraFood_ads/ad_btn"));
        Run("key space");
        // Space adds 500 more: power + 11 + 500.
        Assert.Equal(power + 511, Friend.nowPower);
        Run("click continue_btn");
        // Continuing restores 1.5x, not 1x.
        Assert.Equal(1.5f, Time.timeScale);
    }

    [Fact] // Power and base HP levels bought with coins, used by the next battle; no coins, no purchase.
    public void Job07_Upgrades_PowerAndHpBoughtWithCoins()
    {
        Start();
        Run("click upgrade_btn");
        // Level 1, and the next level costs 30.
        Assert.Equal(("Lv 1", "30"), (T("power/level_txt"), T("power/price/count_txt")));
        Run("click power/upgrade_btn", "click hp/upgrade_btn");
        // 100 − 30 − 30 = 40 leaves both at Lv 2, with the next power level priced at 60.
        Assert.Equal(40, Cur(C.Coin));
        Assert.Equal(("Lv 2", "Lv 2", "60"), (T("power/level_txt"), T("hp/level_txt"), T("power/price/count_txt")));
        // 60 exceeds 40, so the click changes neither the coins nor the level.
        Run("click power/upgrade_btn");
        Assert.Equal(40, Cur(C.Coin));
        Assert.Equal("Lv 2", T("power/level_txt"));
        Run("click mainMenu_btn", "click start_btn");
        // At HP level 2 the base starts the battle with 75 HP.
        Assert.Equal(75, Friend.nowHp.ToDouble());
        Run("wait 2.2");
        // Five energy after only 2.2 s; at level 1, Job04 took 3 s to reach 5.
        Assert.Equal(5, Friend.nowPower);
    }

    [Fact] // Board load, hint, Make and its price, popups once per soldier, capacity text, drag and merge.
    public void Job08_MergeBoard_MakeDragMerge()
    {
        Start();
        Run("click merge_btn");
        // A live list, so later reads see the results of Make and merges.
        var units = Merge.friend.characaters;
        var shower = Merge.soldierNewShower;
        // A new board holds one unit named 2000, and its Sword1 popup is already showing.
        Assert.Equal(2000, (int)Assert.Single(units).Name);
        Assert.True(Merge.toutorial_obj.activeInHierarchy);
        Assert.Equal("1/16", T("capecity_txt"));
        Assert.True(shower.root.GetBool("Show"));
        Assert.Equal("Sword1", shower.title_txt.text);
        // Starts with 2000 because its popup was already shown.
        var seen = new System.Collections.Generic.HashSet<int> { 2000 };
        for (int a = 0; a < 5; a++)
        {
            // Closes the popup, then makes a unit. The popup must show exactly when the new unit's
            // name had not been seen, which is when HashSet.Add returns true.
            Run("click soldierNewShower/Click_btn", "click make_btn");
            Assert.Equal(seen.Add((int)units.Last().Name), shower.root.GetBool("Show"));
        }
        // Five Makes at 10 each spend the 50 starting merge coins.
        Assert.Equal(0, Cur(C.Merge_Coin));
        Assert.Equal("6/16", T("capecity_txt"));
        Assert.False(B("make_btn").interactable);
        // A spot checked to have no unit within a distance of 1.
        var free = new Vector2(-3.9f, -1.9f);
        Assert.DoesNotContain(units, u => Vector2.Distance(u.transform.position, free) < 1);
        var moved = units[0];
        Drag(moved, free);
        Assert.Equal(free, (Vector2)moved.transform.position);
        // The drag saves the board to Merge_01 with the new x.
        Assert.Contains("-3.9", Data.instance.GetString("Merge_01"));
        // The first name held by two or more units; dragging the second onto the first merges
        // them.
        var pair = units.GroupBy(u => u.Name).First(g => g.Count() > 1).ToArray();
        Drag(pair[1], pair[0].transform.position);
        // A merge removes one unit (6 → 5) and leaves one whose name is one higher.
        Assert.Equal("5/16", T("capecity_txt"));
        Assert.Contains(units, u => u.Name == pair[0].Name + 1);
        Assert.Contains("" + (int)(pair[0].Name + 1), Data.instance.GetString("Merge_01"));
        // The merged name is new, so its popup shows.
        Assert.True(shower.root.GetBool("Show"));
        Assert.False(Merge.toutorial_obj.activeSelf, "the first-merge hint still shows after a merge");
    }

    [Fact] // The upgrade panel buys a category's next item; closing swaps weaker units of it.
    public void Job09_MergeUpgrades_UnlockAndSwap()
    {
        Start();
        // One Make (50 → 40 merge coins), then opens the upgrade panel.
        Run("click merge_btn", "click make_btn", "click MergePanel/root/upgrade_btn");
        Assert.True(Merge.upgradePanel.root.activeSelf);
        var pos = (Vector2)Merge.friend.characaters[0].transform.position;
        Run("click Sword/upgrade_btn");
        // The Sword upgrade costs 30: 40 → 10.
        Assert.Equal(10, Cur(C.Merge_Coin));
        Assert.Equal("Lv 2", T("Sword/level_txt"));
        Run("click upgradePanel/root/close_btn");
        Assert.False(Merge.upgradePanel.root.activeSelf);
        var names = Merge.friend.characaters.Select(c => (int)c.Name).OrderBy(n => n).ToArray();
        // Closing the panel swapped the starting 2000 for 2001; the made 2100 is in another
        // category and stays.
        Assert.Equal(new[] { 2001, 2100 }, names);
        // The swapped unit keeps the place of the one it replaced.
        Assert.Equal(pos, (Vector2)Merge.friend.characaters.First(c => (int)c.Name == 2001).transform.position);
        // The saved board no longer holds the old name.
        Assert.DoesNotContain("2000", Data.instance.GetString("Merge_01"));
    }

    [Fact] // Play fee and opponent, Change by price, Back, Fight to a result, reward paid, board and cups back.
    public void Job10_MergeMatch_PlayChangeFightReward()
    {
        Start();
        // Four Makes take merge coins from 50 to 10, then Play.
        Run("click merge_btn", "click make_btn", "click make_btn", "click make_btn", "click make_btn", "click play_btn");
        // The board is snapshotted as the match begins, to compare after it.
        var board = Data.instance.GetString("Merge_01");
        Assert.Equal("5/10", T("energy_txt"));
        Assert.True(Merge.panel.loading_obj.activeSelf);
        Run("wait 1");
        Assert.False(Merge.panel.loading_obj.activeSelf);
        Assert.True(Merge.panel.fincMactchObj.activeSelf);
        Assert.Contains(T("nameEnemy_txt"), Merge.leaderBord.names);
        // The cups and count shown come from Merge.level, and the enemy side holds that many
        // units.
        Assert.Equal(("" + Merge.level.cup, "" + Merge.level.count), (T("cupEnemy_txt"), T("countEnemy_txt")));
        Assert.Equal(Merge.level.count, Merge.enemy.count);
        var foes = Merge.enemy.characaters.ToArray();
        // Each Change costs 5 and loads for 1 s; two of them spend the last 10 and replace the
        // first opponent.
        Run("click change_enemy_btn", "wait 1", "click change_enemy_btn", "wait 1");
        Assert.Equal(0, Cur(C.Merge_Coin));
        Assert.DoesNotContain(foes[0], Merge.enemy.characaters);
        foes = Merge.enemy.characaters.ToArray();
        // At 0 merge coins a third Change shows no loading and leaves the units the same.
        Run("click change_enemy_btn");
        Assert.False(Merge.panel.loading_obj.activeSelf);
        Run("wait 1");
        Assert.Equal(foes, Merge.enemy.characaters);
        // Back clears the opponent and returns to the board.
        Run("click back_btn");
        Assert.Equal(0, Merge.enemy.count);
        Assert.NotNull(B("make_btn"));
        Run("click play_btn", "wait 1", "click startFigth_btn");
        Assert.True(GameManager.playing);
        Assert.Equal(GameManager.State.GamePlay_Merge, GameManager.state);
        // Waits in 1 s steps, for at most 60, until the match ends.
        for (int a = 0; a < 60 && GameManager.playing; a++)
            Run("wait 1");
        Assert.Equal(0, Merge.enemy.count);
        // Two seconds later the win screen is up; the ad is pressed before reading 60 merge coins
        // and 40 cups.
        Run("wait 2", "click win/root/ad/ad_btn");
        Assert.Equal(("60", "40"), (T("win/root/reward1/count_txt"), T("win/root/reward2/count_txt")));
        Run("click win/root/mainMenu_btn");
        // Both balances rose from 0.
        Assert.Equal((60, 40), (Cur(C.Merge_Coin), Cur(C.Cup)));
        Assert.Equal("40", T("cup_txt"));
        // The board comes back exactly as snapshotted, with five units.
        Assert.Equal(board, Data.instance.GetString("Merge_01"));
        Assert.Equal(5, Merge.friend.count);
        Assert.NotNull(B("make_btn"));
        // This further Play opens the energy panel and no loading or match panel.
        Run("click play_btn");
        Assert.True(GameManager.energySystem.root.activeSelf);
        Assert.False(Merge.panel.loading_obj.activeSelf || Merge.panel.fincMactchObj.activeSelf);
    }

    [Fact] // Offered once past its tutorial step; Show lists rewards; the unpaid store gives nothing; Close hides.
    public void Job11_SpecialPack_OfferShowUnpaidBuyClose()
    {
        Start();
        // A new save offers no pack.
        Assert.Null(B("show_btn"));
        // After one claimed win, the offer button appears.
        WinBattle();
        double coins = Cur(C.Coin);
        Run("click show_btn");
        Assert.Equal(("1000", "500"), (T("reward1/count_txt"), T("reward2/count_txt")));
        // Build sets pay to false, so buying changes nothing: the coins are unchanged, merge coins
        // stay at 50, and the offer stays.
        Run("click SpecialPack/root/buy_btn");
        Assert.Equal((coins, 50), (Cur(C.Coin), Cur(C.Merge_Coin)));
        Assert.NotNull(B("show_btn"));
        Run("click SpecialPack/root/close_btn");
        // Found through the component, because B and T see only active objects.
        Assert.False(GameManager.mainMenu.main.GetComponentInChildren<SpecialPack>().root.activeSelf);
    }

    [Fact] // Steps advance as play meets them and are saved; a hint's events follow its step.
    public void Job12_Tutorial_StepsAndHints()
    {
        Start();
        // A new save begins at Tutorial.Start.
        Assert.Equal(Tutorial.Start, TutorialManager.Instance.state);
        // Visiting the cards and starting a battle reach Ready_Make_Soldier.
        Run("click card_btn", "click mainMenu_btn", "click start_btn");
        Assert.Equal(Tutorial.Ready_Make_Soldier, TutorialManager.Instance.state);
        // Before its step only the before text is active; the at text is not.
        Assert.Equal((null, "Tutorial: before Make_First_Soldier"), (T("hint_Make_First_Soldier/at"), T("hint_Make_First_Soldier/before")));
        Run("wait 3");
        // Three seconds of energy move to Make_First_Soldier, which swaps the two texts.
        Assert.Equal(Tutorial.Make_First_Soldier, TutorialManager.Instance.state);
        Assert.Equal(("Tutorial: Make_First_Soldier", null), (T("hint_Make_First_Soldier/at"), T("hint_Make_First_Soldier/before")));
        Run("click card/btn");
        // Spawning jumps to Second_Defaet, hides both hints and saves the step as an int.
        Assert.Equal(Tutorial.Second_Defaet, TutorialManager.Instance.state);
        Assert.Equal((null, null), (T("hint_Make_First_Soldier/at"), T("hint_Make_First_Soldier/before")));
        Assert.Equal((int)Tutorial.Second_Defaet, Data.instance.GetInt("Tutorial"));
    }

    [Fact] // Each spawn counts for its soldier's mission and for all units; a press short of energy does not.
    public void Job13_DailyMissions_SpawnsCounted()
    {
        Start();
        Run("click start_btn");
        // Called before space adds energy; the asserted counts match only the four presses after
        // it, so this call adds to none.
        Friend.Select(1);
        Run("key space", "click card/btn", "click card/btn 2", "click card/btn 2", "click card/btn 3");
        Assert.Equal(new[] { 1, 2, 1, 4 }, new[] { "FirtsSoldier", "SecondSoldier", "ThirdSoldier", "Units" }
            .Select(m => Data.instance.GetInt("Mission_Spawn_" + m)));
    }

    [Fact] // After a timeline's last stage the next one starts; after the last timeline, the first again.
    public void Job14_Timelines_NextAndWrap()
    {
        Start();
        // Each WinBattle claims its reward, so the next stage becomes selected.
        WinBattle();
        WinBattle();
        // Two wins lead to stage 2, wave 2.
        Assert.Equal(("Stage2", "Stage 2 - Wave 2"), (GameManager.timeLine.nowStage.name, T("stage_txt")));
        WinBattle();
        // The third win ends the first timeline: index 1, with Stage3 shown as "Stage 1 - Wave 1",
        // so numbering restarts per timeline.
        Assert.Equal((1, "Stage3", "Stage 1 - Wave 1"), (GameManager.timeLine.indexTimeLine.value, GameManager.timeLine.nowStage.name, T("stage_txt")));
        WinBattle();
        Assert.Equal(2, GameManager.timeLine.indexTimeLine.value);
        // After the fourth win the index reads 2 while the current timeline wraps to times[0].
        Assert.Same(GameManager.timeLine.times[0], GameManager.timeLine.now);
        Assert.Equal("Stage1", GameManager.timeLine.nowStage.name);
    }

    [Fact] // Currencies, tutorial, stage, merge board and energy outlive a restart.
    public void Job15_Saving_ProgressOutlivesRestart()
    {
        Start();
        WinBattle();
        // A win (126 coins), one Make (40 merge coins, 2 units), then Play, Back and Main Menu.
        Run("click merge_btn", "click make_btn", "click play_btn", "wait 1", "click back_btn", "click mainMenu_btn");
        var state = TutorialManager.Instance.state;
        var board = Data.instance.GetString("Merge_01");
        // Saves, unloads, reloads the file and rebuilds the scene.
        Restart();
        // 126 = 100 + 26 reward.
        Assert.Equal(("126", "Stage 2 - Wave 1"), (T("coin_txt"), T("stage_txt")));
        // Stage 1 stays reachable, so prev is on.
        Assert.True(B("prev_btn").interactable);
        Assert.Equal(state, TutorialManager.Instance.state);
        Run("click merge_btn");
        // These merge values must survive the reload unchanged.
        Assert.Equal(("40", "2/16", "5/10"), (T("mergeCoin_txt"), T("capecity_txt"), T("energy_txt")));
        Assert.Equal(board, Data.instance.GetString("Merge_01"));
    }

    [Fact] // A spawn in battle and a bought merge unit vibrate heavily.
    public void Job16_Haptics_SpawnAndMakeVibrate()
    {
        Start();
        // A Make vibrates; clearing last makes the next check see only the battle.
        Run("click merge_btn", "click make_btn");
        Assert.Equal("Heavy", HapticFeedback.last);
        HapticFeedback.last = null;
        Run("click mainMenu_btn", "click start_btn", "wait 3");
        // Three seconds of battle without a spawn leave no vibration.
        Assert.Null(HapticFeedback.last);
        Run("click card/btn");
        Assert.Equal("Heavy", HapticFeedback.last);
    }
}
