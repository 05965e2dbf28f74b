/*
 * Registers UI panel prefabs with UIDataTable. The static RegisterStaticPanel sets the path
 * prefixes and adds only the logo panel with asset-bundle mode off. When the component awakes, it
 * sets the prefixes again, turns asset-bundle mode on and registers the framework, SDK and game
 * panels.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class UIDataModule : AbstractModule
    {
        public static void RegisterStaticPanel()
        {
            InitUIPath();
            // Asset-bundle mode is off here and on in RegisterAllPanel; each method sets the mode
            // just before its own AddPanelData calls.
            UIDataTable.SetABMode(false);
            UIDataTable.AddPanelData(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, 0);
        }

        protected override void OnComAwake()
        {
            // The prefixes are set again here, so they are in place even if RegisterStaticPanel
            // never ran.
            InitUIPath();
            RegisterAllPanel();
        }

        private static void InitUIPath()
        {
            // Panels and pages share one prefix; its {0} slot takes a relative path, so
            // "MainPanel/MainPanel" yields "Resources/UI/Panels/MainPanel/MainPanel".
            PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
        }

        private void RegisterAllPanel()
        {
            
            // This is set before any AddPanelData below, so every entry in this method is added
            // with asset-bundle mode on.
            UIDataTable.SetABMode(true);
            //框架面板
            UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, 0);
            UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, 0);
            UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true, 1);
            UIDataTable.AddPanelData(SDKUI.AdTestPanel, null, "Common/AdTestPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.NativeBannerTestPanel, null, "Common/NativeBannerTestPanel", true, 0);
            // AdDisplayer is the only entry with the fourth argument false.
            UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false, 1);
            UIDataTable.AddPanelData(SDKUI.FBTestPanel, null, "Common/FBTestPanel", true, 0);
            // The Facebook login, logout, player-info and rank panels load from the Facebook
            // folder rather than Common.
            UIDataTable.AddPanelData(SDKUI.FBLoginPanel, null, "Facebook/FBLoginPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBLogoutPanel, null, "Facebook/FBLogoutPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBPlayerInfoPanel, null, "Facebook/FBPlayerInfoPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBRankPanel, null, "Facebook/FBRankPanel", true, 0);

            //具体逻辑UI
            UIDataTable.AddPanelData(UIID.PopMsgPanel, null, "GamePanel/PopMsgPanel", true, 1);
            UIDataTable.AddPanelData(UIID.MessageShowPanel, null, "GamePanel/MessageShowPanel", true, 0);
            UIDataTable.AddPanelData(UIID.ScoreFloatMsgPanel, null, "GamePanel/ScoreFloatMsgPanel", true, 0);
            // Game panel paths mostly repeat the panel name as both folder and prefab.
            UIDataTable.AddPanelData(UIID.MainPanel, null, "MainPanel/MainPanel", true, 0);
            // RatePanel uses an EngineUI ID but a game folder path.
            UIDataTable.AddPanelData(EngineUI.RatePanel, null, "StarGradePanel/StarGradePanel", true, 0);
            UIDataTable.AddPanelData(UIID.MyGuidePanel, null, "MyGuidePanel/MyGuidePanel", true, 0);
            UIDataTable.AddPanelData(UIID.GamingPanel, null, "GamingPanel/GamingPanel", true, 0);
            UIDataTable.AddPanelData(UIID.AdditivePanel, null, "AdditivePanel/AdditivePanel", true, 0);
            UIDataTable.AddPanelData(UIID.AchievementPanel, null, "AchievementPanel/AchievementPanel", true, 0);
            UIDataTable.AddPanelData(UIID.SellPanel, null, "SellPanel/SellPanel", true, 0);
            UIDataTable.AddPanelData(UIID.BatteryPanel, null, "BatteryPanel/BatteryPanel", true, 0);
            UIDataTable.AddPanelData(UIID.PigCoinPanel, null, "PigCoinPanel/PigCoinPanel", true, 0);
            UIDataTable.AddPanelData(UIID.AchievementTipsPanel, null, "AchievementTipsPanel/AchievementTipsPanel", true, 0);
            UIDataTable.AddPanelData(UIID.RandomChangePanel, null, "RandomChangePanel/RandomChangePanel", true, 0);
            UIDataTable.AddPanelData(UIID.WheelPanel, null, "WheelPanel/WheelPanel", true, 0);
            UIDataTable.AddPanelData(UIID.StorePanel, null, "StorePanel/StorePanel", true, 0);
            UIDataTable.AddPanelData(UIID.WelcomePanel, null, "WelcomePanel/WelcomePanel", true, 0);
            UIDataTable.AddPanelData(UIID.UpgradeJuiceBoxPanel, null, "UpgradeJuiceBoxPanel/UpgradeJuiceBoxPanel", true, 0);
            UIDataTable.AddPanelData(UIID.MedalPrizePanel, null, "MedalPrizePanel/MedalPrizePanel", true, 0);
            UIDataTable.AddPanelData(UIID.StarGuidePanel, null, "StarGuidePanel/StarGuidePanel", true, 0);
            UIDataTable.AddPanelData(UIID.JuiceManPanel, null, "JuiceManPanel/JuiceManPanel", true, 0);
            UIDataTable.AddPanelData(UIID.VIPPanel, null, "VIPPanel/VIPPanel", true, 0);
            UIDataTable.AddPanelData(UIID.SellPointPanel, null, "SellPointPanel/SellPointPanel", true, 0);
            UIDataTable.AddPanelData(UIID.ChangePanel, null, "ChangePanel/ChangePanel", true, 0);
            UIDataTable.AddPanelData(UIID.LoadingPanel, null, "LoadingPanel/LoadingPanel", true, 0);
            UIDataTable.AddPanelData(UIID.OffeeWordsGuidPanel, null, "OffeeWordsGuidPanel/OffeeWordsGuidPanel", true, 0);
        }
    }
}
