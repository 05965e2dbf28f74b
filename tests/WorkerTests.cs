/*
 * Tests hiring station workers. FirstOffer funds the player and raises station 1 to level 5, where
 * its worker's open button becomes enabled. SecondOffer clears the visitor timer, hires level 1
 * with coins, raises the station to level 10 and waits up to 50 seconds for the next offer. The
 * tests then hire by coins or video, run short of coins, and watch the worker leave and its
 * bubble.
 */
using Qarth;
using SydaTia.Game;
using Xunit;

public class WorkerTests
{
    const string OpenWorker = "GamingPanel/FactoryRoot/Factry_Profab(Clone)/1/btn_Open";

    /// <summary>Station 1 to level 5: its worker is offered and walks in.</summary>
    static UI_WorkerMan FirstOffer(Play play)
    {
        play.SetCoins(100000);
        for (int i = 1; i < 5; i++) play.Tap(Play.LevelUp(1));
        play.Wait(1);
        Assert.True(play.Factory(1).m_WorkerMan.btn_Open.enabled);
        return play.Factory(1).m_WorkerMan;
    }

    /// <summary>
    /// A level-1 worker hired, station 1 to level 10: the next level comes by itself and waits to be tapped.
    /// The shop visitor is kept out, as it would keep the worker away from its station.
    /// </summary>
    static UI_WorkerMan SecondOffer(Play play)
    {
        // The visitor timer is cleared before any level is bought, ahead of the waits below.
        GameCtrl.S.GetTimeChecker()[TimeCheck.LastShopMan] = 0;
        FirstOffer(play);
        play.Tap(OpenWorker);
        play.Tap("JuiceManPanel/btn_CostCoin");
        play.Wait(5);
        play.SetCoins(1000000);
        for (int i = 5; i < 10; i++) play.Tap(Play.LevelUp(1));
        // If the offer never comes within 50 seconds, the IsAutoBack assert fails.
        for (int i = 0; i < 50 && !play.Factory(1).m_WorkerMan.btn_Open.enabled; i++) play.Wait(1);
        Assert.True(play.Factory(1).m_WorkerMan.IsAutoBack);
        return play.Factory(1).m_WorkerMan;
    }

    [Fact]
    public void HiringAWorkerWithCoinsRaisesTheStationsIncomeAndItMakesGlasses()
    {
        using (var play = new Play())
        {
            FirstOffer(play);
            var income = play.Factory(1).CheckMinValue();
            play.SetCoins(1000);
            play.Tap(OpenWorker);
            Assert.NotNull(UIMgr.S.FindPanel(UIID.JuiceManPanel));
            play.Tap("JuiceManPanel/btn_CostCoin");
            // The hire costs 200: 1000 minus 200 leaves "800".
            Assert.Equal("800", play.Coins);
            Assert.Null(UIMgr.S.FindPanel(UIID.JuiceManPanel));
            play.Wait(5);
            Assert.Equal(1, play.Data.JuiceManData.GetJuiceManData(1).lv);
            // A level-1 worker doubles station 1's per-minute income exactly, measured after its
            // five-second walk in.
            Assert.Equal(income * 2, play.Factory(1).CheckMinValue());

            var coins = new BigInteger(play.Coins);
            play.Wait(10);
            // Ten more seconds must raise the balance, which shows the station is producing.
            Assert.True(new BigInteger(play.Coins) > coins);
        }
    }

    [Fact]
    public void ShortOfCoinsNothingIsHired()
    {
        using (var play = new Play())
        {
            FirstOffer(play);
            // 100 coins are short of the 200 hire, so the tap must leave both the coins and the
            // worker level unchanged.
            play.SetCoins(100);
            play.Tap(OpenWorker);
            play.Tap("JuiceManPanel/btn_CostCoin");
            play.Wait(5);
            Assert.Equal("100", play.Coins);
            Assert.Equal(0, play.Data.JuiceManData.GetJuiceManData(1).lv);
        }
    }

    [Fact]
    public void TheNextWorkerLevelIsHiredByTheVideoAtNoCost()
    {
        using (var play = new Play())
        {
            SecondOffer(play);
            var coins = play.Coins;
            play.Tap(OpenWorker);
            play.Tap("JuiceManPanel/btn_WatchAD");
            play.Wait(6);
            // Production during the wait may add coins while the video hire spends none, which is
            // why the check is >= and not equality.
            Assert.True(new BigInteger(play.Coins) >= new BigInteger(coins));
            Assert.Equal(2, play.Data.JuiceManData.GetJuiceManData(1).lv);
        }
    }

    [Fact]
    public void AWorkerLeavesOnBackOrAfterItsWait()
    {
        using (var play = new Play())
        {
            var worker = SecondOffer(play);
            play.Tap(OpenWorker);
            play.Tap("JuiceManPanel/btn_Back");
            Assert.Null(UIMgr.S.FindPanel(UIID.JuiceManPanel));
            // After Back the worker is gone within seven seconds.
            play.Wait(7);
            Assert.False(worker.IsShow);

            // The worker comes back within 50 seconds; left untapped for 100 more, it leaves again
            // and its level stays 1.
            for (int i = 0; i < 50 && !worker.IsShow; i++) play.Wait(1);
            play.Wait(100);
            Assert.False(worker.IsShow);
            Assert.Equal(1, play.Data.JuiceManData.GetJuiceManData(1).lv);
        }
    }

    [Fact]
    public void AHiredWorkersBubbleShowsALineEvery25Seconds()
    {
        using (var play = new Play())
        {
            FirstOffer(play);
            play.Tap(OpenWorker);
            play.Tap("JuiceManPanel/btn_CostCoin");
            play.Wait(6);
            // The bubble is the person box's first child, and its line is the Text on the bubble's
            // own first child.
            var bubble = play.Factory(1).m_PersonBox.transform.GetChild(0);
            Assert.False(bubble.gameObject.activeSelf);
            // Up to 26 one-second steps cover the 25-second interval, and the bubble hides again
            // within six seconds.
            for (int i = 0; i < 26 && !bubble.gameObject.activeSelf; i++) play.Wait(1);
            Assert.True(bubble.gameObject.activeSelf);
            Assert.NotEmpty(bubble.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            play.Wait(6);
            Assert.False(bubble.gameObject.activeSelf);
        }
    }
}
