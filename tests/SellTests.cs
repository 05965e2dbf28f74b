/*
 * Drives the sell flow through a Play session. RichLine unlocks stations 2 and 3 until the reward
 * per minute reaches the revenue rate of sell row 1. The tests then tap the sell button, its red
 * dot and the guide panels, and check coins, levels, unlocks, medals and saved flags. Each test
 * owns its Play in a using block, so the session is disposed when the test ends.
 */
using Qarth;
using SydaTia.Game;
using Xunit;

public class SellTests
{
    /// <summary>Stations 2 and 3 unlocked: income passes the first sale's target.</summary>
    static void RichLine(Play play)
    {
        play.Do("key V");
        for (int n = 2; n <= 3; n++) play.Tap(Play.Curtain(n));
        play.Wait(1.5f);
        // The target is read from sell row 1 and compared as a BigInteger, so tests that need the
        // sale to go through depend on this assert and not on a fixed figure.
        Assert.True(GameCtrl.S.GetRewardPerMin() >= new BigInteger(TDSellTable.GetData(1).revenueRate));
    }

    [Fact]
    public void SellingStartsTheLineOverAndClosingThePrizeGrantsTheMedals()
    {
        using (var play = new Play())
        {
            RichLine(play);
            // Station 3's per-minute income before the sale, kept so it can be compared with the
            // same station after it is unlocked again.
            var income = play.Factory(3).CheckMinValue();
            play.Tap("GamingPanel/BelowButtonList2");
            Assert.Contains("\"Income target: 12K/min\"", play.Show("SellPanel/m_RequirementText"));
            Assert.Contains("\"0+5\"", play.Show("SellPanel/txt_AfterCount"));
            play.Tap("SellPanel/btn_Sell");
            Assert.Null(UIMgr.S.FindPanel(UIID.SellPanel));
            // A sale leaves zero coins and station 1 back at level 1, and it locks stations 2 and
            // 3 in both the live factory and the saved fruit data.
            Assert.Equal("0", play.Coins);
            Assert.Equal(1, play.Factory(1).CurLevel);
            Assert.False(play.Factory(2).IsUnlock);
            Assert.False(play.Data.FruitData.GetFruitsFactoryData(3).unlock);
            // Medals and the sell count are read only after the prize panel closes, which is where
            // the test expects them to be credited.
            play.Tap("MedalPrizePanel/m_CloseBtn");
            Assert.Equal("5", play.Data.GetCoin(GameCtrl.S.FactoryMedal));
            Assert.Equal("1", play.Data.GetCoin(GameCtrl.S.FactorySellCount));
            play.Do("key V");
            play.Tap(Play.Curtain(3));
            var raised = play.Factory(3).CheckMinValue();
            // The integer division truncates. An income of 1000 gives 1000*12/10 = 1200, so the
            // raised income must be above 1140 and no more than 1200.
            Assert.True(raised <= income * 12 / 10 && raised > income * 12 / 10 - 60);
        }
    }

    [Fact]
    public void BelowTheTargetTheWarningShowsAndNothingResets()
    {
        using (var play = new Play())
        {
            // 5000 coins buy a single level on station 1, which is far below the target, so the
            // sell tap may only warn.
            play.SetCoins(5000);
            play.Tap(Play.LevelUp(1));
            play.Tap("GamingPanel/BelowButtonList2");
            play.Tap("SellPanel/btn_Sell");
            Assert.NotNull(UIMgr.S.FindPanel(UIID.SellPanel));
            Assert.Contains("SellPanel/m_WarnText", play.Show("SellPanel"));
            // Level 2 shows that the earlier level-up survived the refused sale.
            Assert.Equal(2, play.Factory(1).CurLevel);
            Assert.Null(UIMgr.S.FindPanel(UIID.MedalPrizePanel));
        }
    }

    [Fact]
    public void TheSellRedDotLightsWhenIncomeReachesTheTarget()
    {
        using (var play = new Play())
        {
            play.Wait(2);
            // The red dot is a child named "1" under the sell button, and it must be absent before
            // income reaches the target.
            Assert.DoesNotContain("BelowButtonList2/1", play.Show("GamingPanel/BelowButtonList2"));
            RichLine(play);
            play.Wait(2);
            Assert.Contains("BelowButtonList2/1", play.Show("GamingPanel/BelowButtonList2"));
        }
    }

    [Fact]
    public void TheSellGuideShowsItsLinesThenPointsAtTheSellButtonOnce()
    {
        using (var play = new Play())
        {
            RichLine(play);
            // The first guide line must be up after three seconds, and one more second passes
            // before the first tap.
            play.Wait(3);
            Assert.Contains("Your income is growing fast!", play.Show("SellPointPanel/m_WordsText"));
            play.Wait(1);
            play.Tap("SellPointPanel/m_ClickBtn");
            Assert.Contains("Sell the line to earn medals", play.Show("SellPointPanel/m_WordsText"));
            play.Tap("SellPointPanel/m_ClickBtn");
            Assert.Null(UIMgr.S.FindPanel(UIID.SellPointPanel));
            Assert.NotNull(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            play.Tap("GamingPanel/BelowButtonList2");
            Assert.Null(UIMgr.S.FindPanel(UIID.MyGuidePanel));
            // Tapping sell while the guide points at it closes the guide and sets the saved
            // Tips_SellPanel flag, and after the restart the guide no longer opens.
            Assert.True(play.Data.Tips_SellPanel);
            play.Restart();
            play.Wait(5);
            Assert.Null(UIMgr.S.FindPanel(UIID.SellPointPanel));
        }
    }
}
