/*
 * Checks the state a fresh Play starts in: the gaming panel open, eight stations listed, only
 * station 1 unlocked at level 1, and its shown label reading Apple Juice.
 */
using SydaTia.Game;
using Qarth;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheGamingPanelWithEightJuiceStations()
    {
        using (var play = new Play())
        {
            Assert.NotNull(UIMgr.S.FindPanel(UIID.GamingPanel));
            Assert.Equal(8, GameCtrl.S.FactoryList.Count);
            Assert.True(play.Factory(1).IsUnlock);
            Assert.Equal(1, play.Factory(1).CurLevel);
            Assert.False(play.Factory(2).IsUnlock);
            // The show output puts the full object path and its quoted label on one line, with two
            // spaces between them.
            Assert.Contains("GamingPanel/FactoryRoot/Factry_Profab(Clone)#1/Unlock(Clone)/1/0  \"Apple Juice\"", play.Do("show GamingPanel"));
        }
    }
}
