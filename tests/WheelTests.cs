/*
 * Tests the wheel panel. Drawn finds the slot a spin paid by taking the first wheel table row
 * whose saved reward count is above zero, and returns that row's reward type with its amount. The
 * tests spin with diamonds, a video or the VIP free spin, wait for the wheel to stop, and compare
 * the balances with that slot.
 */
using System.Linq;
using Qarth;
using SydaTia.Game;
using Xunit;

public class WheelTests
{
    /// <summary>The slot the last spin drew, and what it paid into which currency.</summary>
    static (int currency, BigInteger amount) Drawn(Play play)
    {
        // First throws if no row has a reward count, so Drawn is called only after a spin has
        // finished.
        var id = TDWheelTable.dataList.First(d => play.Data.wheelData.GetWheelWeightData(d.id).rewardCount > 0).id;
        var row = TDWheelTable.GetData(id);
        return (row.rewardType, new BigInteger(WheelMgr.S.GetRewardAmountStr(id)));
    }

    [Fact]
    public void TheWheelShowsItsSlotsAndBalances()
    {
        using (var play = new Play())
        {
            play.Tap("GamingPanel/TitleIconBtnList2");
            var shown = play.Show("WheelPanel");
            // Counts the show-output lines whose slot label starts with "x"; there must be eight.
            Assert.Equal(8, shown.Split('\n').Count(l => l.Contains("/m_TxtDes  \"x")));
            Assert.Contains("WheelPanel/Diamod  \"0\"", shown);
        }
    }

    [Fact]
    public void ASpinForFifteenDiamondsTurnsAndPaysTheDrawnSlot()
    {
        using (var play = new Play())
        {
            play.Data.AddCoin(20, GameCtrl.S.FactoryDiamond);
            play.Tap("GamingPanel/TitleIconBtnList2");
            play.Tap("WheelPanel/m_CoustSpinBtn");
            // A spin costs 15, so 20 leaves 5, and the close button ignores taps while the wheel
            // turns.
            Assert.Equal("5", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            Assert.Contains("not interactable", play.Do("tap WheelPanel/m_BtnClose"));
            play.Wait(4.6f);
            var (currency, amount) = Drawn(play);
            // A slot paying in currency 3 lands on the 5 left over, so it is added: a drawn amount
            // of 10 expects 15.
            var expected = currency == 3 ? amount + 5 : amount;
            Assert.Equal(expected.ToString(), play.Data.GetCoin(currency));
            Assert.Equal(1, play.Data.AchievementData.GetAchData(4).CurDur);
            play.Tap("WheelPanel/m_BtnClose");
            Assert.Null(UIMgr.S.FindPanel(UIID.WheelPanel));
        }
    }

    [Fact]
    public void TooFewDiamondsSpendNothingAndOpenTheStore()
    {
        using (var play = new Play())
        {
            play.Data.AddCoin(10, GameCtrl.S.FactoryDiamond);
            play.Tap("GamingPanel/TitleIconBtnList2");
            play.Tap("WheelPanel/m_CoustSpinBtn");
            // Ten diamonds are below the cost of 15, so the balance stays and the store opens
            // instead.
            Assert.Equal("10", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            Assert.NotNull(UIMgr.S.FindPanel(UIID.StorePanel));
        }
    }

    [Fact]
    public void AVideoSpinIsFreeThenWaitsAnHour()
    {
        using (var play = new Play())
        {
            play.Tap("GamingPanel/TitleIconBtnList2");
            play.Tap("WheelPanel/m_ADSpinBtn");
            play.Wait(4.7f);
            var (currency, amount) = Drawn(play);
            // The video spin is free, so the balance equals the drawn amount exactly.
            Assert.Equal(amount.ToString(), play.Data.GetCoin(currency));
            var shown = play.Show("WheelPanel");
            Assert.DoesNotContain("WheelPanel/m_ADSpinBtn", shown);
            // A countdown starting "00:59:5" means the next video spin is about an hour away, read
            // within ten seconds of the spin.
            Assert.Contains("WheelPanel/m_LastTime  \"00:59:5", shown);
        }
    }

    [Fact]
    public void AVipGetsOneFreeSpinADay()
    {
        using (var play = new Play())
        {
            play.Data.SetIsVIP();
            play.Tap("GamingPanel/TitleIconBtnList2");
            play.Tap("WheelPanel/m_VIPFreeSpin");
            play.Wait(4.7f);
            Assert.Equal(1, play.Data.wheelData.totalWheelCount);
            play.Tap("WheelPanel/m_BtnClose");
            play.Restart();
            play.Tap("GamingPanel/TitleIconBtnList2");
            // After the restart the free-spin button is still gone, so the day's use is kept in
            // the save.
            Assert.DoesNotContain("WheelPanel/m_VIPFreeSpin", play.Show("WheelPanel"));
        }
    }
}
