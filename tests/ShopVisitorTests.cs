/*
 * Tests the shop visitor. VisitorWithAFullOrder raises station 1 to level 6, hires its worker,
 * then waits in one-second steps until the visitor's order is ready. The tests collect that order
 * and check coins, an achievement counter, the delay before the next visitor and the video payout.
 */
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

public class ShopVisitorTests
{
    /// <summary>Station 1 at level 6 with a hired worker: the visitor comes and its order fills up.</summary>
    static UI_ShopTips VisitorWithAFullOrder(Play play)
    {
        play.SetCoins(100000);
        for (int i = 1; i < 6; i++) play.Tap(Play.LevelUp(1));
        play.Wait(1);
        play.Tap(Play.Station(1) + "/1/btn_Open");
        play.Tap("JuiceManPanel/btn_CostCoin");
        var visitor = GameCtrl.S.ui_ShopMan;
        // The wait is capped at 300 simulated seconds, so a visitor that never gets ready fails
        // the assert below instead of hanging the test.
        for (int i = 0; i < 300 && !visitor.IsReady; i++) play.Wait(1);
        Assert.True(visitor.IsReady);
        // A white tint on the first title icon is taken as the sign that the order can be
        // collected.
        Assert.Equal(Color.white, GameObject.Find("TitleIconBtnList1").transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color);
        Assert.Contains("Tap the visitor to collect the order", play.Show(Play.Station(1) + "/ShopMan(Clone)/GuideHand(Clone)/m_wordsText"));
        return visitor;
    }

    [Fact]
    public void AFilledOrderIsPaidFromTheIconAndTheNextVisitorComesLater()
    {
        using (var play = new Play())
        {
            var visitor = VisitorWithAFullOrder(play);
            var value = visitor.CompeteValue;
            play.Tap("GamingPanel/TitleIconBtnList1");
            play.Wait(1);
            Assert.NotNull(UIMgr.S.FindPanel(UIID.RandomChangePanel));
            play.Tap(Play.Station(1) + "/ShopMan(Clone)/btn_Open");
            var coins = new BigInteger(play.Coins);
            play.Tap("RandomChangePanel/btn_Obtain");
            // Obtain pays exactly the CompeteValue that was read before the panel opened.
            Assert.Equal(coins + value, new BigInteger(play.Coins));
            Assert.Equal(1, play.Data.AchievementData.GetAchData(2).CurDur);
            play.Wait(6);
            // IsShowTime stays 0 for 15 seconds after payout and turns 1 within the next 2, which
            // places the next visitor between 15 and 17 seconds later.
            Assert.Equal(0, visitor.IsShowTime);
            play.Wait(9);
            Assert.Equal(0, visitor.IsShowTime);
            play.Wait(2);
            Assert.Equal(1, visitor.IsShowTime);
            for (int i = 0; i < 300 && !visitor.IsReady; i++) play.Wait(1);
            play.Tap(Play.Station(1) + "/ShopMan(Clone)/btn_Open");
            Assert.Equal(3, play.Data.statisticsData.RandomChange_FinshCount);
        }
    }

    [Fact]
    public void TheVideoPaysTheOrderTimesThePigMultiplier()
    {
        using (var play = new Play())
        {
            var visitor = VisitorWithAFullOrder(play);
            var value = visitor.CompeteValue;
            play.Tap(Play.Station(1) + "/ShopMan(Clone)/btn_Open");
            var coins = new BigInteger(play.Coins);
            play.Tap("RandomChangePanel/btn_GetX3");
            play.Wait(0.1f);
            // Whatever the button's name, the video pays twice the order value on top of the
            // balance, checked a tenth of a second later.
            Assert.Equal(coins + value * 2, new BigInteger(play.Coins));
        }
    }
}
