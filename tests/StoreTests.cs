/*
 * Tests store purchases and what VIP grants. StorePays posts the purchase-success event directly
 * with a purchase table row. Each test can therefore show that tapping a buy button grants nothing
 * and that the grant follows the event. The VIP tests then check the worker hire and the level
 * cap, double pay for time away, and the rating panel opening only once.
 */
using System;
using System.IO;
using Qarth;
using SydaTia.Game;
using Xunit;

public class StoreTests
{
    /// <summary>What a store sends once a purchase is paid; nothing in the game or the player can.</summary>
    static void StorePays(string id) { EventSystem.S.Send(SDKEventID.OnPurchaseSuccess, TDPurchaseTable.GetData(id)); }

    [Fact]
    public void ADiamondPackIsGrantedOnlyWhenPaid()
    {
        using (var play = new Play())
        {
            play.Tap("GamingPanel/TitelButtonList1");
            play.Tap("StorePanel/m_80Btn");
            play.Tap("StorePanel/m_1080Btn");
            // Two buy taps still leave 0 diamonds, because nothing is granted until the success
            // event.
            Assert.Equal("0", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            StorePays("p2");
            Assert.Equal("180", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            Assert.Contains("\"180\"", play.Show("StorePanel/m_Diamond"));
        }
    }

    [Fact]
    public void VipIsOfferedAtStationThreeLevelFifteenAndGrantedOnlyWhenPaid()
    {
        using (var play = new Play())
        {
            Assert.DoesNotContain("TitleIconBtnList0", play.Show("GamingPanel"));
            play.Do("key V");
            play.Tap(Play.Curtain(3));
            play.Wait(1.5f);
            play.LevelUpTo(3, 15);
            play.Tap("GamingPanel/TitleIconBtnList0");
            play.Tap("VIPPanel/m_BuyBtn");
            Assert.False(play.Data.isBuyVIP);
            StorePays("p5");
            Assert.True(play.Data.isBuyVIP);
            // The p5 purchase sets the VIP flag and also adds 480 diamonds.
            Assert.Equal("480", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            play.Tap("VIPPanel/m_CloseBtn");
            play.Tap("GamingPanel/TitleIconBtnList0");
            var shown = play.Show("VIPPanel");
            Assert.Contains("VIPPanel/m_Owned", shown);
            Assert.DoesNotContain("VIPPanel/m_BuyBtn", shown);
        }
    }

    [Fact]
    public void AVipPassesTheGradeGateAndHiresATappedWorkerAtOnce()
    {
        using (var play = new Play())
        {
            StorePays("p5");
            play.Do("key V");
            // Four level-ups bring station 1 to level 5, where its worker is offered; for a VIP
            // the tap hires it with no JuiceManPanel in between.
            for (int i = 1; i < 5; i++) play.Tap(Play.LevelUp(1));
            play.Wait(1);
            play.Tap(Play.Station(1) + "/1/btn_Open");
            Assert.Null(UIMgr.S.FindPanel(UIID.JuiceManPanel));
            play.Wait(5);
            Assert.Equal(1, play.Data.JuiceManData.GetJuiceManData(1).lv);
            play.LevelUpTo(1, 30);
            // The station ends one level past the LevelUpTo target of 30, which the test reads as
            // the VIP passing the grade gate.
            Assert.Equal(31, play.Factory(1).CurLevel);
        }
    }

    [Fact]
    public void AVipIsPaidDoubleForTimeAway()
    {
        using (var play = new Play())
        {
            StorePays("p5");
            play.UnlockCoffee();
            play.Switch();
            // The saved time-away stamp is moved back ten minutes between two Switch calls, so the
            // welcome panel on return counts ten minutes away.
            play.Data.lastJuiceTimeString = DateTime.Now.AddMinutes(-10).ToString();
            play.Switch();
            play.SetCoins(0);
            play.Tap("WelcomePanel/btn_Get");
            // The expected coins are reward per second times 40, compared as strings because
            // SetCoins(0) cleared the balance first.
            Assert.Equal((GameCtrl.S.GetRewardPerSecond() * 40).ToString(), play.Coins);
        }
    }

    [Fact]
    public void TheRatingPanelOpensOnceAndTheFifthStarOpensTheStorePage()
    {
        // Console output goes to a StringWriter so the store-page message can be checked, and the
        // finally block restores it even when an assert fails.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            using (var play = new Play())
            {
                play.Data.SetTips_SellPanel_Ture();
                play.Do("key V");
                play.Tap(Play.Curtain(5));
                play.Wait(1.5f);
                Assert.NotNull(UIMgr.S.FindPanel(UIID.StarGuidePanel));
                Assert.True(play.Data.IsFinishStarGuide);
                // Toggle index 4 is the fifth star; tapping it closes the panel and writes the
                // store message.
                play.Tap("StarGuidePanel/m_StarToggles4");
                Assert.Null(UIMgr.S.FindPanel(UIID.StarGuidePanel));
                Assert.Contains("Store rating page opened", output.ToString());
                // IsFinishStarGuide is already true, so unlocking station 6 after the restart must
                // not open the panel again.
                play.Restart();
                play.Do("key V");
                play.Tap(Play.Curtain(6));
                play.Wait(1.5f);
                Assert.Null(UIMgr.S.FindPanel(UIID.StarGuidePanel));
            }
        }
        finally { Console.SetOut(console); }
    }
}
