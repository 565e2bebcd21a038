using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Language;
using Dalsaza.system.Shop;
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using C = Dalsaza.system.Currency.CurrencyManager.Type;
using Need = Dalsaza.system.Currency.CurrencyManager.CurrencyNeeded;

public class Rules : Play
{
    [Fact] // Adding a level already held carries it to the next level, like binary addition.
    public void LevelEnemyEditor_SolAdd_Carries()
    {
        var sol = new LevelEnemyEditor.Sol();
        foreach (var want in new[] { new[] { 1 }, new[] { 2 }, new[] { 2, 1 }, new[] { 3 }, new[] { 3, 1 } })
        {
            sol.Add(1);
            Assert.Equal(want, sol.soldiers);
        }
        sol.Add(3);
        Assert.Equal(new[] { 1, 4 }, sol.soldiers);
    }

    [Fact] // Next acts only on the due step, once, saves it, and holds on End.
    public void TutorialManager_Next_OnlyDueStepAndHoldsOnEnd()
    {
        Start();
        var t = TutorialManager.Instance;
        t.Next(Tutorial.Ready_Make_Soldier);
        Assert.Equal(Tutorial.Start, t.state);
        foreach (var s in Enum.GetValues<Tutorial>())
        {
            t.Next(s);
            t.Next(s);
            Assert.Equal((Tutorial)Math.Min((int)s + 1, (int)Tutorial.End), t.state);
        }
        Assert.Equal((int)Tutorial.End, Data.instance.GetInt("Tutorial"));
    }

    [Fact] // Each lost battle advances the defeat steps by one.
    public void LevelManager_Lose_AdvancesDefeatStepsOneAtATime()
    {
        Start(("Tutorial", (int)Tutorial.Second_Defaet));
        foreach (var s in new[] { Tutorial.Third_Defaet, Tutorial.Four_Defaet, Tutorial.Five_Defaet, Tutorial.Show_Page_Card })
        {
            Run("click start_btn", "wait 30", "click gameOver/root/mainMenu_btn");
            Assert.Equal(s, TutorialManager.Instance.state);
        }
    }

    [Fact] // UsePower refuses to go below zero, allows the exact amount; a card without energy spawns nothing.
    public void FriendManager_UsePower_NeverBelowZero()
    {
        Start();
        Run("click start_btn");
        Assert.Equal(2, Friend.nowPower);
        Assert.False(Friend.UsePower(3));
        Assert.Equal(2, Friend.nowPower);
        Assert.True(Friend.UsePower(2));
        Assert.Equal(0, Friend.nowPower);
        Assert.False(Friend.UsePower(1));
        Friend.Select(0);
        Assert.Equal((0, 0), (Friend.nowPower, Friend.count));
    }

    [Fact] // Nearest unit unless the base is strictly nearer; null with neither.
    public void SpawnCharacter_FindNearTarget_PrefersStrictlyNearerBase()
    {
        Start();
        var enemy = GameManager.level.enemy;
        Assert.Null(enemy.FindNearTarget(Vector2.zero));
        Run("click start_btn");
        Assert.Same(enemy, enemy.FindNearTarget(Vector2.zero));
        Run("wait 3.1");
        var unit = Assert.Single(enemy.alives);
        unit.transform.position = new Vector2(4, 0);
        Assert.Same(unit, enemy.FindNearTarget(new Vector2(5, 0)));
        Assert.Same(enemy, enemy.FindNearTarget(new Vector2(5.1f, 0)));
        Assert.Same(unit, enemy.FindNearTarget(new Vector2(3, 0)));
    }

    [Fact] // A full board shakes the capacity and charges nothing; without the price nothing is made.
    public void MergeManager_MakeItem_CapacityBeforePrice()
    {
        Start(Board(Enumerable.Range(0, 16).Select(i => (2000, -4 + i * 0.2f)).ToArray()));
        Run("click merge_btn", "click make_btn");
        Assert.Equal((16, 50), (Merge.friend.count, Cur(C.Merge_Coin)));
        Assert.Equal("Shake", Merge.panel.capecityani.state);
        Start(("Currency_Merge_Coin", "9"));
        Run("click merge_btn");
        Assert.False(B("make_btn").interactable);
        Merge.MakeItem();
        Assert.Equal((1, 9), (Merge.friend.count, Cur(C.Merge_Coin)));
        Assert.Null(Merge.panel.capecityani.state);
    }

    [Fact] // x2 shows doubled counts and passes the flag; the caller's array is untouched; no ad, no flag.
    public void GameOver_X2_DoublesShownAndFlagsOnly()
    {
        Start();
        var over = GameManager.level.gameOver;
        var rewards = new[] { new Need { type = C.Coin, count = 7 }, new Need { type = C.Merge_Coin, count = 3 } };
        bool? x2 = null;
        over.Show(rewards, v => x2 = v);
        Assert.Equal(("7", "3"), (T("gameOver/root/reward1/count_txt"), T("gameOver/root/reward2/count_txt")));
        Run("click gameOver/root/ad/ad_btn");
        Assert.Equal(("14", "6"), (T("gameOver/root/reward1/count_txt"), T("gameOver/root/reward2/count_txt")));
        Run("click gameOver/root/mainMenu_btn");
        Assert.True(x2);
        Assert.Equal((7, 3), (rewards[0].count.ToDouble(), rewards[1].count.ToDouble()));
        Assert.False(over.root.activeSelf);
        over.Show(rewards[1], v => x2 = v, false);
        Assert.Null(B("gameOver/root/ad/ad_btn"));
        Assert.Null(T("gameOver/root/reward2/count_txt"));
        Run("click gameOver/root/mainMenu_btn");
        Assert.False(x2);
    }

    [Fact] // NextLevel is null at the top; two top units dropped together stay; equal units merge whichever is dragged.
    public void MergeManager_Merge_TopLevelAndEitherDirection()
    {
        Start(Board((2004, -3.8f), (2004, -3), (2100, -2.2f), (2100, -1.4f)));
        Run("click merge_btn");
        Assert.Null(Merge.NextLevel((Soldiers)2004));
        Assert.Same(Merge.category[0].items[4], Merge.NextLevel((Soldiers)2003));
        var units = Merge.friend.characaters;
        Drag(units[1], units[0].transform.position);
        Assert.Equal(2, units.Count(u => (int)u.Name == 2004));
        Drag(units[2], units[3].transform.position);
        Assert.Equal(3, Merge.friend.count);
        Assert.Contains(units, u => (int)u.Name == 2101);
        Assert.Contains("2101", Data.instance.GetString("Merge_01"));
    }

    [Fact] // A lost match pays the lose reward, keeps the cups shown and brings the board back.
    public void MergeManager_LostMatch_PaysLoseReward()
    {
        Start(("Currency_Cup", "500"));
        Run("click merge_btn");
        var shown = T("cup_txt");
        Run("click play_btn", "wait 1", "click startFigth_btn");
        for (int a = 0; a < 60 && GameManager.playing; a++)
            Run("wait 1");
        Assert.Equal(0, Merge.friend.count);
        Run("wait 2");
        Assert.Equal("10", T("gameOver/root/reward1/count_txt"));
        Run("click gameOver/root/mainMenu_btn");
        Assert.Equal((60, 500), (Cur(C.Merge_Coin), Cur(C.Cup)));
        Assert.Equal(("500", "1/16"), (T("cup_txt"), T("capecity_txt")));
        Assert.Equal(1, Merge.friend.count);
        Assert.Equal("500", shown);
    }

    [Fact] // A paid store gives the pack's rewards once and stops offering it, also after a restart.
    public void SpecialPack_PaidBuy_GivesRewardsAndStopsOffer()
    {
        Start(("Tutorial", (int)Tutorial.Ready_Make_Soldier));
        ShopManager.Instance.pay = true;
        Run("click show_btn", "click SpecialPack/root/buy_btn");
        Assert.Equal((1100, 550), (Cur(C.Coin), Cur(C.Merge_Coin)));
        Assert.Null(B("show_btn"));
        Restart();
        Assert.Null(B("show_btn"));
    }

    [Fact] // Use refuses without the amount and takes the exact amount.
    public void CurrencyNeeded_Use_RefusesWithoutAmount()
    {
        Start();
        var price = new Need { type = C.Coin, count = 101 };
        Assert.False(price.Use("t", "t"));
        Assert.Equal(100, Cur(C.Coin));
        price.count = 100;
        Assert.True(price.Use("t", "t"));
        Assert.Equal(("0", 0), (T("coin_txt"), Cur(C.Coin)));
    }

    [Fact] // At the top level there is nothing to buy: button off, no price, no charge.
    public void UpgradeData_TopLevel_BuysNothing()
    {
        Start(("Upgrade_Stage1_Power", 3));
        Run("click upgrade_btn");
        Assert.Equal("Lv 4", T("power/level_txt"));
        Assert.False(B("power/upgrade_btn").interactable);
        Assert.Null(T("power/price/count_txt"));
        Assert.False(GameManager.upgrade.power.data.Upgrade());
        Assert.Equal((3, 100), (GameManager.upgrade.power.data.index, Cur(C.Coin)));
    }
}
