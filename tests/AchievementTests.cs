/*
 * Drives achievement progress through a Play session and its saved data. Unlocking station two
 * must bring achievement 3 to its first stage, which must raise a tip, the dot on BelowButtonList1
 * and a collectable row. The tests then check that queued tips show one after another, that a
 * collect pays once and moves the stage on, and that achievement 5 ends after its last stage.
 */
using Qarth;
using SydaTia.Game;
using Xunit;

public class AchievementTests
{
    /// <summary>
    /// Path of the first cloned row in the achievement list; after UnlockStationTwo, the collect
    /// test expects this row to belong to achievement 3.
    /// </summary>
    const string Row = "AchievementPanel/m_ChildRoot/UI_Achievement(Clone)";

    /// <summary>
    /// 2000 coins cover the station-two curtain, whose cost works out to 1116 in the unlock test,
    /// and the 1.5 s wait lets the unlock run before anything is asserted.
    /// </summary>
    static void UnlockStationTwo(Play play)
    {
        play.SetCoins(2000);
        play.Tap(Play.Curtain(2));
        play.Wait(1.5f);
    }

    [Fact]
    public void AReachedStageShowsATipAndTheRedDotAndTheTipOpensThePanel()
    {
        using (var play = new Play())
        {
            // Child "/1" of the button is the dot the test looks for; it must be absent before any
            // stage is reached.
            Assert.DoesNotContain("BelowButtonList1/1", play.Show("GamingPanel/BelowButtonList1"));
            UnlockStationTwo(play);
            Assert.Equal(1, play.Data.AchievementData.GetAchData(3).CurDur);
            Assert.True(play.Data.AchievementData.GetAchData(3).IsCanCollect);
            Assert.Contains("BelowButtonList1/1", play.Show("GamingPanel/BelowButtonList1"));
            Assert.Contains("\"Achievement reached: Unlock 1 stations\"", play.Show("AchievementTipsPanel/txt_Tips"));
            play.Tap("AchievementTipsPanel/img_BG");
            Assert.NotNull(UIMgr.S.FindPanel(UIID.AchievementPanel));
        }
    }

    [Fact]
    public void TipsComeOneAtATime()
    {
        using (var play = new Play())
        {
            // The tips are checked at 1, 2 and 5 seconds: "first" must still be shown at two
            // seconds, and "second" must have replaced it by five.
            GameCtrl.S.AddAchievementTipsList("first");
            GameCtrl.S.AddAchievementTipsList("second");
            play.Wait(1);
            Assert.Contains("\"first\"", play.Show("AchievementTipsPanel/txt_Tips"));
            play.Wait(1);
            Assert.Contains("\"first\"", play.Show("AchievementTipsPanel/txt_Tips"));
            play.Wait(3);
            Assert.Contains("\"second\"", play.Show("AchievementTipsPanel/txt_Tips"));
        }
    }

    [Fact]
    public void CollectingPaysTheShownStageOnceAndClosingClearsTheDot()
    {
        using (var play = new Play())
        {
            UnlockStationTwo(play);
            play.Tap("GamingPanel/BelowButtonList1");
            // "(1/1)" is progress 1 against a target of 1, so the row can be collected.
            Assert.Contains("\"(1/1)\"", play.Show(Row + "/m_Cell/txt_Count"));
            play.Tap(Row + "/btn_Collect");
            // One collect pays 10 diamonds, then moves the stage to a target of 3 with a reward of
            // 20; the button must stay disabled until that target is reached.
            Assert.Equal("10", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            var data = play.Data.AchievementData.GetAchData(3);
            Assert.Equal(3, data.NextDur);
            Assert.Equal(20, data.CurRewardCount);
            Assert.Contains("not interactable", play.Do("tap " + Row + "/btn_Collect"));
            play.Tap("AchievementPanel/btn_Back");
            // Leaving the panel after collecting must clear the dot on BelowButtonList1.
            Assert.DoesNotContain("BelowButtonList1/1", play.Show("GamingPanel/BelowButtonList1"));
        }
    }

    [Fact]
    public void TheLastStageMarksTheAchievementDone()
    {
        using (var play = new Play())
        {
            var data = play.Data.AchievementData.GetAchData(5);
            // For each stage the loop counts until the stage can be collected, checks that it
            // stopped on that stage's target (1, then 5, then 20), and collects to move on.
            foreach (var target in new[] { 1, 5, 20 })
            {
                while (!data.IsCanCollect) play.Data.AchievementData.AddAchievementCount(5);
                Assert.Equal(target, data.CurDur);
                play.Data.AchievementData.Collect(5);
            }
            Assert.True(data.IsOver);
            play.Data.AchievementData.Collect(5);
            Assert.Equal("35", play.Data.GetCoin(GameCtrl.S.FactoryDiamond));
            // More counting after the last stage must leave CurDur at 20, the final target.
            play.Data.AchievementData.AddAchievementCount(5);
            Assert.Equal(20, data.CurDur);
        }
    }
}
