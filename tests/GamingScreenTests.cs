/*
 * Checks the main juice screen through Play: a tapped glass paying its value, level-ups with their
 * stops at the grades and at the top, unlocking station two, the first tutorial guides, the sound
 * icon and the V key, and that progress survives a restart. Each expected balance is worked out
 * from the factory's own figures, such as EveryGlassValue and UpCost, read before the action.
 */
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

public class GamingScreenTests
{
    [Fact]
    public void ATappedGlassPaysItsValueWhenItArrives()
    {
        using (var play = new Play())
        {
            var value = play.Factory(1).EveryGlassValue();
            play.Tap(Play.Machine(1));
            // The second tap comes straight after the first, yet after six seconds only one
            // glass's value is expected in coins and on TitelTextList0.
            play.Tap(Play.Machine(1));
            play.Wait(6);
            Assert.Equal(value.ToString(), play.Coins);
            Assert.Contains("GamingPanel/TitelTextList0  \"" + value + "\"", play.Show("GamingPanel/TitelTextList0"));
        }
    }

    [Fact]
    public void LevelUpCostsCoinsAndStopsAtTheGradesAndTheTop()
    {
        using (var play = new Play())
        {
            // With no coins the tap must leave the station at level 1.
            play.Tap(Play.LevelUp(1));
            Assert.Equal(1, play.Factory(1).CurLevel);
            play.SetCoins(1000);
            // The cost is read before the tap, because the level-up changes it, and the balance is
            // then checked as 1000 minus that cost.
            var cost = play.Factory(1).uiFactoryData.UpCost;
            play.Tap(Play.LevelUp(1));
            Assert.Equal(2, play.Factory(1).CurLevel);
            Assert.Equal((new BigInteger(1000) - cost).ToString(), play.Coins);
            Assert.Contains("\"lv.2\"", play.Show(Play.LevelUp(1) + "/2"));

            play.Do("key V");
            play.LevelUpTo(1, 30);
            // Level 30 is a grade stop: the button is disabled until the machine box is raised and
            // OnJuiceUpGrade is sent for station 1, which brings it to 31.
            Assert.Contains("not interactable", play.Do("tap " + Play.LevelUp(1)));
            play.Factory(1).m_MachineBox.NextLevel(0);
            EventSystem.S.Send(EventID.OnJuiceUpGrade, 1);
            Assert.Equal(31, play.Factory(1).CurLevel);
            play.LevelUpTo(1, 60);
            // The same event is needed again at 60. At 90, Tips child 5 must show and the button
            // stays disabled, so 90 is the top.
            EventSystem.S.Send(EventID.OnJuiceUpGrade, 1);
            play.LevelUpTo(1, 90);
            Assert.True(play.Factory(1).Tips.transform.GetChild(5).gameObject.activeSelf);
            Assert.Contains("not interactable", play.Do("tap " + Play.LevelUp(1)));
        }
    }

    [Fact]
    public void UnlockingStationTwoNeedsItsCost()
    {
        using (var play = new Play())
        {
            // 1115 coins must not unlock the curtain, while 1200 leaves 84, so the cost is 1116,
            // exactly one coin more.
            play.SetCoins(1115);
            play.Tap(Play.Curtain(2));
            Assert.False(play.Factory(2).IsUnlock);
            play.SetCoins(1200);
            play.Tap(Play.Curtain(2));
            play.Wait(1.5f);
            Assert.Equal("84", play.Coins);
            Assert.Equal(1, play.Factory(2).CurLevel);
            Assert.False(play.Factory(2).UnlockOBJ.activeSelf);
            play.Tap(Play.Machine(2));
            play.Wait(6);
            // The expected total is the 84 left over plus one glass of station two.
            Assert.Equal((84 + play.Factory(2).EveryGlassValue().ToDouble()).ToString(), play.Coins);
            play.Data.FruitData.UnlockFactory(9);
            // Station 9 is unlocked straight through the saved data; its first AddFactoryLv must
            // return 1.
            Assert.Equal(1, play.Data.FruitData.AddFactoryLv(9));
        }
    }

    [Fact]
    public void TheFirstGuidesRunInTurnAndStayDoneAfterARestart()
    {
        using (var play = new Play())
        {
            // The hand starts on the first juice machine, and three taps spaced 0.6 s apart must
            // remove it.
            Assert.Contains("GuideHand", play.Show(Play.Station(1) + "/JuiceBox_Clone(Clone)"));
            for (int i = 0; i < 3; i++) { play.Tap(Play.Machine(1)); play.Wait(0.6f); }
            Assert.DoesNotContain("GuideHand", play.Show(Play.Station(1) + "/JuiceBox_Clone(Clone)"));
            // 100 coins must bring the hand to the level-up button, which leaves once tapped; at
            // 1116 coins, the exact curtain price, it moves to station two's curtain.
            play.SetCoins(100);
            play.Wait(0.3f);
            Assert.Contains("GuideHand", play.Show(Play.LevelUp(1)));
            play.Tap(Play.LevelUp(1));
            play.Wait(0.1f);
            Assert.DoesNotContain("GuideHand", play.Show(Play.LevelUp(1)));
            play.SetCoins(1116);
            play.Wait(0.3f);
            Assert.Contains("GuideHand", play.Show(Play.Curtain(2)));
            play.Tap(Play.Curtain(2));
            play.Wait(1.5f);
            Assert.True(play.Data.Tips_UnlockNewJuiceBox);
            play.Data.myGuideData.SetMyGuideFinish(7);
            Assert.True(play.Data.myGuideData.GetMyGuideData(7).m_isFinish);
            // Finished guides are kept in the save, so no guide hand may appear after a restart.
            play.Restart();
            Assert.DoesNotContain("GuideHand", play.Show("GamingPanel"));
        }
    }

    [Fact]
    public void TheSoundIconSwitchesMusicAndTheVKeyAddsCoins()
    {
        using (var play = new Play())
        {
            // One tap on the sound icon must turn music off and switch the icon to sprite
            // titleicon_7; a second tap must turn music back on.
            play.Tap("GamingPanel/TitleIconBtnList3");
            Assert.False(AudioMgr.S.isMusicEnable);
            Assert.Equal("titleicon_7", GameObject.Find("TitleIconBtnList3").transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name);
            play.Tap("GamingPanel/TitleIconBtnList3");
            Assert.True(AudioMgr.S.isMusicEnable);
            play.Do("key V");
            Assert.Equal("10000000000000000", play.Coins);
        }
    }

    [Fact]
    public void LevelsUnlocksAndCoinsAreKeptAcrossARestart()
    {
        using (var play = new Play())
        {
            // Coins, station one at level 2 and the unlocked station two must all come back
            // unchanged after Restart.
            play.SetCoins(5000);
            play.Tap(Play.LevelUp(1));
            play.Tap(Play.Curtain(2));
            play.Wait(1.5f);
            var coins = play.Coins;
            play.Restart();
            Assert.Equal(coins, play.Coins);
            Assert.Equal(2, play.Factory(1).CurLevel);
            Assert.True(play.Factory(2).IsUnlock);
        }
    }
}
