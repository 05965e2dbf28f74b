/*
 * Covers the coffee line, reached from ChangePanel: its lock until a juice station is unlocked,
 * rebuilding the screen when switching lines and back, coffee production in coin type 5, the
 * welcome offer for time away from a line, the VIP offer, the coffee guides and the pig's click
 * count. Play.UnlockCoffee opens the line and Play.Switch changes lines. To fake an absence, the
 * tests backdate lastJuiceTimeString while on the coffee line, and switching back to the juice
 * line then sees that gap.
 */
using System;
using Qarth;
using SydaTia.Game;
using Xunit;

public class LineTests
{
    [Fact]
    public void CoffeeIsLockedUntilItsJuiceStationIsUnlocked()
    {
        using (var play = new Play())
        {
            // While locked, ChangePanel shows the unlock hint and no Goto button; two steps to the
            // right, the "UnlockOnj" part must be gone.
            play.Tap("GamingPanel/TitelButtonList3");
            var shown = play.Show("ChangePanel");
            Assert.Contains("\"Unlock Strawberry Juice to open the coffee shop\"", shown);
            Assert.DoesNotContain("ChangePanel/btn_Goto", shown);
            play.Tap("ChangePanel/btn_Right");
            Assert.Contains("\"Unlock Affogato to open the next shop\"", play.Show("ChangePanel"));
            play.Tap("ChangePanel/btn_Right");
            Assert.DoesNotContain("UnlockOnj", play.Show("ChangePanel"));
        }
    }

    [Fact]
    public void SwitchingRebuildsTheScreenWithTheOtherLineAndBack()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            play.Tap(Play.LevelUp(1));
            // The juice balance is saved here so the round trip can be checked against it.
            var juiceCoins = play.Coins;
            play.Tap("GamingPanel/TitelButtonList3");
            play.Tap("ChangePanel/btn_Goto");
            // The loading panel must be open right after Goto and gone 1.5 s later, by which point
            // the screen holds the 8 coffee factories.
            Assert.NotNull(UIMgr.S.FindPanel(UIID.LoadingPanel));
            play.Wait(1.5f);
            Assert.Null(UIMgr.S.FindPanel(UIID.LoadingPanel));
            Assert.Equal(1, GameCtrl.S.FactoryType);
            Assert.Equal(8, GameCtrl.S.FactoryList.Count);
            Assert.IsType<UI_Factory_Coffee>(play.Factory(1));
            Assert.Contains("\"Americano\"", play.Show(Play.Curtain(2)));
            // The coffee line keeps its own coins, so the counter starts at 0.
            Assert.Contains("GamingPanel/TitelTextList0  \"0\"", play.Show("GamingPanel/TitelTextList0"));
            play.Switch();
            Assert.Equal(0, GameCtrl.S.FactoryType);
            // Switching back must restore the juice balance, station one's level 2 and the
            // unlocked station five.
            Assert.Equal(juiceCoins, play.Coins);
            Assert.Equal(2, play.Factory(1).CurLevel);
            Assert.True(play.Factory(5).IsUnlock);
        }
    }

    [Fact]
    public void TheCoffeeLinePlaysAsTheJuiceLineDoes()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            play.Switch();
            var value = play.Factory(1).EveryGlassValue();
            play.Tap(Play.CoffeeMachine(1));
            play.Wait(6);
            // A coffee glass pays into coin type 5, and the level-up is recorded in CoffeeData
            // rather than the juice data.
            Assert.Equal(value.ToString(), play.Data.GetCoin(5));
            play.Do("key V");
            play.Tap(Play.LevelUp(1));
            Assert.Equal(2, play.Data.CoffeeData.GetCoffeeFactoryData(1).lv);
            play.Tap(Play.Curtain(2));
            Assert.True(play.Factory(2).IsUnlock);
            play.Wait(1.5f);
            // Once the 1.5 s unlock has run, station two must be upgradable and have its worker.
            Assert.True(play.Factory(2).IsCanUpdate);
            Assert.NotNull(play.Factory(2).m_WorkerMan);
            play.Data.CoffeeData.UnlockFactory(9);
            Assert.Equal(1, play.Data.CoffeeData.AddFactoryLv(9));
        }
    }

    [Fact]
    public void TheBatteryDoublesTheCoffeeLinesCoins()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            play.Switch();
            play.Data.AddDoubleTime(100);
            // With double time running, adding 10 of coin type 5 must store 20.
            play.Data.AddCoin(10, 5);
            Assert.Equal("20", play.Data.GetCoin(5));
        }
    }

    [Fact]
    public void ALineLeftForTenMinutesOffersItsIncomeOnReturn()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            play.Tap(Play.LevelUp(5));
            play.Switch();
            // A ten-minute absence must offer 20 seconds of income. The offer is computed before
            // the balance is zeroed, so the tap's payout can be compared directly.
            play.Data.lastJuiceTimeString = DateTime.Now.AddMinutes(-10).ToString();
            play.Switch();
            Assert.NotNull(UIMgr.S.FindPanel(UIID.WelcomePanel));
            var offer = GameCtrl.S.GetRewardPerSecond() * 20;
            play.SetCoins(0);
            play.Tap("WelcomePanel/btn_Get");
            Assert.Equal(offer.ToString(), play.Coins);

            play.Switch();
            // A five-hour absence must pay 240 seconds of income, doubled by btn_Doublei, after a
            // short wait for the payout.
            play.Data.lastJuiceTimeString = DateTime.Now.AddHours(-5).ToString();
            play.Switch();
            play.SetCoins(0);
            play.Tap("WelcomePanel/btn_Doublei");
            play.Wait(0.1f);
            Assert.Equal((GameCtrl.S.GetRewardPerSecond() * 240 * 2).ToString(), play.Coins);
        }
    }

    [Fact]
    public void AReturnWithinHalfAMinuteOffersNothing()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            play.Switch();
            // Switching away and back at once must not count as an absence, so no welcome panel
            // opens.
            play.Switch();
            Assert.Null(UIMgr.S.FindPanel(UIID.WelcomePanel));
        }
    }

    [Fact]
    public void ClosingTheWelcomeOpensTheVipOfferOnceStationThreeIsAtFifteen()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            // Station three must reach level 15 before the switch; with that, closing the welcome
            // panel must open the VIP offer.
            play.Tap(Play.Curtain(3));
            play.LevelUpTo(3, 15);
            play.Switch();
            play.Data.lastJuiceTimeString = DateTime.Now.AddMinutes(-10).ToString();
            play.Switch();
            play.Tap("WelcomePanel/btn_Get");
            Assert.NotNull(UIMgr.S.FindPanel(UIID.VIPPanel));
        }
    }

    [Fact]
    public void TheCoffeeGuidesShowOnce()
    {
        using (var play = new Play())
        {
            play.Do("key V");
            // Unlocking curtain 4 must start a two-page dialogue, and closing it sets
            // Tips_OffeeFive2Eight; curtain 5 then announces the coffee shop and points at the map
            // button.
            play.Tap(Play.Curtain(4));
            play.Wait(3);
            Assert.Contains("New drinks are waiting for you!", play.Show("OffeeWordsGuidPanel/m_WordsText"));
            play.Tap("OffeeWordsGuidPanel/m_ClickBtn");
            Assert.Contains("Tap the map to go to the coffee shop.", play.Show("OffeeWordsGuidPanel/m_WordsText"));
            play.Tap("OffeeWordsGuidPanel/m_ClickBtn");
            Assert.Null(UIMgr.S.FindPanel(UIID.OffeeWordsGuidPanel));
            Assert.True(play.Data.Tips_OffeeFive2Eight);

            play.Tap(Play.Curtain(5));
            play.Wait(2.5f);
            Assert.Contains("The coffee shop is open!", play.Show("OffeeWordsGuidPanel/m_WordsText"));
            play.Tap("OffeeWordsGuidPanel/m_ClickBtn");
            Assert.NotNull(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            play.Tap("GamingPanel/TitelButtonList3");
            Assert.Null(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            // After a restart, Tips_ClickMap stays set and no coffee dialogue may be shown
            // anywhere on screen.
            play.Restart();
            Assert.True(play.Data.Tips_ClickMap);
            Assert.DoesNotContain("OffeeWordsGuidPanel", play.Show(""));
        }
    }

    [Fact]
    public void AfterASwitchOneTapOnThePigCountsOnce()
    {
        using (var play = new Play())
        {
            play.UnlockCoffee();
            // After the pig is allowed and the lines are switched there and back, one tap must
            // raise FlyPig_ClickCount by exactly one.
            play.Data.SetPigShow();
            play.Switch();
            play.Switch();
            play.LevelUpTo(1, 5);
            for (int i = 0; i < 40 && !play.Show("GamingPanel").Contains("GamingPanel/Pig"); i++) play.Wait(1);
            var before = play.Data.statisticsData.FlyPig_ClickCount;
            play.Tap("GamingPanel/Pig");
            Assert.Equal(before + 1, play.Data.statisticsData.FlyPig_ClickCount);
        }
    }
}
