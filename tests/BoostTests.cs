/*
 * Exercises the paid boosts of the juice line through Play: buying an additive, the upgrade video
 * offered when a station reaches a grade, the battery that doubles income by video or by diamonds,
 * the battery guide, and the flying pig's payout. Balances are set directly with SetCoins or
 * AddCoin, so each expected figure follows from a known starting amount. The "key V" shortcut
 * funds the level-ups in the longer setups.
 */
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

public class BoostTests
{
    /// <summary>
    /// Path of the first cloned row in the additive list; the buy tests act on this row.
    /// </summary>
    const string FirstRow = "AdditivePanel/m_ChildRoot/UI_Additive(Clone)";

    [Fact]
    public void AnAdditiveDoublesAnUnlockedStationsIncomeAndIsSortedLast()
    {
        using (var play = new Play())
        {
            var income = play.Factory(1).CheckMinValue();
            play.SetCoins(1000);
            play.Tap("GamingPanel/BelowButtonList0");
            // With 1000 coins the buy must leave the balance unchanged; from 2000 it leaves 500,
            // so this additive costs 1500.
            play.Tap(FirstRow + "/btn_Buy");
            Assert.Equal("1000", play.Coins);
            play.SetCoins(2000);
            play.Tap(FirstRow + "/btn_Buy");
            Assert.Equal("500", play.Coins);
            // After the purchase, station one's income must be exactly twice what it was before.
            Assert.Equal(income * 2, play.Factory(1).CheckMinValue());
            // A bought row must drop its buy button.
            Assert.DoesNotContain(FirstRow + "/btn_Buy", play.Show(FirstRow));
            play.Tap("AdditivePanel/btn_Back");
            play.Tap("GamingPanel/BelowButtonList0");
            // After the panel is reopened, the bought Orange additive is expected in the row
            // suffixed "#7", which is the sorting the test name claims.
            Assert.Contains("Orange", play.Show(FirstRow + "#7/txt_Intrduc"));
        }
    }

    [Fact]
    public void TheAdditiveRedDotLightsWhileTheNextOneIsAffordable()
    {
        using (var play = new Play())
        {
            // The dot follows the 1500 price: absent at 1000 coins, lit at 2000. The short waits
            // let time pass before each check.
            play.SetCoins(1000);
            play.Wait(0.3f);
            Assert.DoesNotContain("BelowButtonList0/1", play.Show("GamingPanel/BelowButtonList0"));
            play.SetCoins(2000);
            play.Wait(0.3f);
            Assert.Contains("BelowButtonList0/1", play.Show("GamingPanel/BelowButtonList0"));
        }
    }

    [Fact]
    public void TheGradeVideoTakesTheStationToTheNextStageAndBackKeepsTheButton()
    {
        using (var play = new Play())
        {
            // "key V" sets a very large balance (10000000000000000 in the sound test), so
            // LevelUpTo is never short of coins.
            play.Do("key V");
            play.LevelUpTo(1, 30);
            // At level 30, child "/4" of the level-up button opens the upgrade panel; backing out
            // must close the panel and leave that child in place.
            play.Tap(Play.LevelUp(1) + "/4");
            play.Tap("UpgradeJuiceBoxPanel/btn_Back");
            Assert.Null(UIMgr.S.FindPanel(UIID.UpgradeJuiceBoxPanel));
            Assert.Contains(Play.LevelUp(1) + "/4", play.Show(Play.LevelUp(1)));
            play.Tap(Play.LevelUp(1) + "/4");
            // Watching the video must move the station to level 31 and its machine box to level 2,
            // remove child "/4", and let the next tap reach level 32 normally.
            play.Tap("UpgradeJuiceBoxPanel/btn_WatchAD");
            play.Wait(2);
            Assert.Equal(31, play.Factory(1).CurLevel);
            Assert.Equal(2, play.Factory(1).m_MachineBox.CurLevel);
            Assert.DoesNotContain(Play.LevelUp(1) + "/4", play.Show(Play.LevelUp(1)));
            play.Tap(Play.LevelUp(1));
            Assert.Equal(32, play.Factory(1).CurLevel);
        }
    }

    [Fact]
    public void TheBatteryDoublesCoinsForHalfAnHour()
    {
        using (var play = new Play())
        {
            play.Tap("GamingPanel/BelowButtonList3");
            // The video adds 1800 seconds (30 minutes) of double time; two seconds later the title
            // counter must read 00:29:5x.
            play.Tap("BatteryPanel/btn_ADS");
            play.Wait(0.1f);
            Assert.Equal(1800, play.Data.GetDoubleTime());
            play.Tap("BatteryPanel/btn_Back");
            play.Wait(2);
            Assert.Contains("00:29:5", play.Show("GamingPanel/TitelTextList3"));
            var value = play.Factory(1).EveryGlassValue();
            play.Tap(Play.Machine(1));
            play.Wait(6);
            // A glass made while the battery runs must pay twice its value; once the 1800 s have
            // passed, the same glass must pay its plain value.
            Assert.Equal((value * 2).ToString(), play.Coins);
            play.Wait(1800);
            play.SetCoins(0);
            play.Tap(Play.Machine(1));
            play.Wait(6);
            Assert.Equal(value.ToString(), play.Coins);
        }
    }

    [Fact]
    public void TheBatteryTakesFifteenDiamondsAndIsCappedAtThreeHours()
    {
        using (var play = new Play())
        {
            play.Tap("GamingPanel/BelowButtonList3");
            // With no diamonds the tap adds no time and opens the store instead.
            play.Tap("BatteryPanel/btn_Coin");
            Assert.Equal(0, play.Data.GetDoubleTime());
            Assert.NotNull(UIMgr.S.FindPanel(UIID.StorePanel));
            play.Data.AddCoin(200, GameCtrl.S.FactoryDiamond);
            // Seven paid taps take 200 down to 95, which is 105 spent, or 15 diamonds each, and
            // the time must stop at 10800 seconds, which is three hours.
            for (int i = 0; i < 7; i++) play.Tap("BatteryPanel/btn_Coin");
            Assert.Equal("95", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            Assert.Equal(10800, play.Data.GetDoubleTime());
        }
    }

    [Fact]
    public void TheBatteryGuidePointsAtTheBatteryOnceStationTwoReachesLevelEight()
    {
        using (var play = new Play())
        {
            play.Do("key V");
            play.Tap(Play.Curtain(2));
            play.Wait(1.5f);
            // Reaching level 8 on station two must open the guide, and tapping the battery button
            // must close it.
            play.LevelUpTo(2, 8);
            Assert.NotNull(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            play.Tap("GamingPanel/BelowButtonList3");
            Assert.Null(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            // After a restart the saved flag stays set, so a further level-up must not reopen the
            // guide.
            play.Restart();
            Assert.True(play.Data.Tips_BattlePanel);
            play.Tap(Play.LevelUp(2));
            Assert.Null(UIMgr.S.FindPanel(UIID.MyGuidePanel));
        }
    }

    [Fact]
    public void TheFlyingPigPaysIncomeByVideoOrDiamonds()
    {
        using (var play = new Play())
        {
            play.Do("key V");
            play.Tap(Play.Curtain(2));
            play.Wait(1.5f);
            // The station levels here are the setup the pig needs; after the restart, coins are
            // zeroed so the payout can be read directly.
            play.LevelUpTo(2, 15);
            play.LevelUpTo(1, 5);
            play.Restart();
            play.SetCoins(0);
            var perSecond = GameCtrl.S.GetRewardPerSecond();
            // The pig is expected after 31 seconds; the video button must pay 250 seconds of the
            // per-second income read before the wait, and count once toward achievement 1.
            play.Wait(31);
            play.Tap("GamingPanel/Pig");
            play.Tap("PigCoinPanel/btn_CollectCoin");
            play.Wait(0.1f);
            Assert.Equal((perSecond * 250).ToString(), play.Coins);
            Assert.Equal(1, play.Data.AchievementData.GetAchData(1).CurDur);

            play.SetCoins(0);
            // The next pig is awaited for up to 40 one-second steps.
            for (int i = 0; i < 40 && !play.Show("GamingPanel").Contains("GamingPanel/Pig"); i++) play.Wait(1);
            play.Tap("GamingPanel/Pig");
            // The doubled payout costs diamonds: with none it opens the store, and with 10 it pays
            // 500 seconds of income and leaves 0 diamonds, so the price is 10.
            play.Tap("PigCoinPanel/btn_CollectCoinX2");
            Assert.NotNull(UIMgr.S.FindPanel(UIID.StorePanel));
            play.Data.AddCoin(10, GameCtrl.S.FactoryDiamond);
            play.Tap("PigCoinPanel/btn_CollectCoinX2");
            Assert.Equal((perSecond * 500).ToString(), play.Coins);
            Assert.Equal("0", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
        }
    }
}
