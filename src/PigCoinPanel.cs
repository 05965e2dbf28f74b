/*
 * Reward popup for the flying pig, paying 250 seconds of current coin income, shown at init.
 * btn_CollectCoin plays a rewarded ad and pays that amount once. btn_CollectCoinX2 spends 10
 * FactoryDiamond and pays it twice. Both paths and both back buttons hide the panel with
 * animation. When the hide finishes, the panel sends FreshPigEvent with IsWatchAD, then closes
 * itself and its mask panel.
 */
using Qarth;
using UnityEngine.UI;
using UnityEngine;

namespace SydaTia.Game
{
    public class PigCoinPanel : AbstractAnimPanel
    {
        [SerializeField] private Button btn_Back;
        [SerializeField] private Button btn_Back1;
        [SerializeField] private Button btn_CollectCoin;
        [SerializeField] private Button btn_CollectCoinX2;
        [SerializeField] private Text Textx3;
        [SerializeField] private Text Text;
        BigInteger value;
        bool IsWatchAD;
        [SerializeField] Image img_BG;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            IsWatchAD = false;
            btn_Back1.onClick.AddListener(Back);
            btn_Back.onClick.AddListener(Back);
            btn_CollectCoin.onClick.AddListener(WatchAD);
            btn_CollectCoinX2.onClick.AddListener(CostD);
            // With an income of 4 per second, this gives 1000, which is the figure shown.
            value = GameCtrl.S.GetRewardPerSecond() * 250;
            string v = StringHelper.FormatBigMoney(value);
            Text.text = v;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            img_BG.sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "PigPanel_BG_" + GameplayMgr.S.LanguageID);
            btn_CollectCoinX2.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "PigPanel_x2_" + GameplayMgr.S.LanguageID);
            btn_CollectCoin.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "PigPanel_AD_" + GameplayMgr.S.LanguageID);
            // For Chinese, both buttons move 30 units down from their current local position.
            if (GameplayMgr.S.LanguageID == "zh")
            {
                RectTransform rec = btn_CollectCoinX2.GetComponent<RectTransform>();
                rec.localPosition = rec.localPosition - new Vector3(0,30,0);
                RectTransform rec2= btn_CollectCoin.GetComponent<RectTransform>();
                rec2.localPosition = rec2.localPosition - new Vector3(0, 30, 0);
            }
            // Mask shown beneath this popup; it is closed again in OnPanelHideComplete.
            OpenDependPanel(EngineUI.MaskPanel);
        }

        void CostD()
        {
            // The paid x2 costs 10 of FactoryDiamond. When short, the store opens only if in-app
            // purchase is enabled, and nothing is spent.
            if (new BigInteger( DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryDiamond)) < new BigInteger(10))
            {
                if (UnityExtensions.InAppPurchase_Enable())
                {
                    UIMgr.S.OpenTopPanel(UIID.StorePanel, null);
                }
                return;
            }

            // From here the purchase goes through: stats and achievement count, the 10 diamonds
            // are taken, then the hide, whose completion reports IsWatchAD as false.
            SingleStatisticsDataMgr.S.AddFlyPig_CostCoinsCount();
            DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(1);
            DataClassHandler<GameData>.data.CostCoin(10, GameCtrl.S.FactoryDiamond);
            AudioMgr.S.PlaySound("s_GetPigReward");
            IsWatchAD = false;
            Back();
            // Pays double: at 4 per second this sends 2000 FactoryCoin for the effect to add.
            EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, GameCtrl.S.GetRewardPerSecond() * 250 * 2);
        }
        void WatchAD()
        {
            // These counts are recorded on every press, before the ad readiness check.
            DataClassHandler<GameData>.data.statisticsData.AddFly_WatchADCount();
            SingleStatisticsDataMgr.S.AddFlyPig_WatchAdCount();
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }

            AdDisplayer.Builder().SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                // Only a shown and rewarded ad pays. Any other result leaves the panel open and
                // nothing is paid.
                if (isShowSuccess && isRewardSuccess)
                {
                    DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(1);
                    // Set before Back so that the FreshPigEvent sent at hide completion reports
                    // the ad path.
                    IsWatchAD = true;
                    Back();
                    AudioMgr.S.PlaySound("s_GetPigReward");
                    EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, GameCtrl.S.GetRewardPerSecond() * 250);
                    PlayInterVideo.S.RestartADTimeDown();
                }
            }).SetRewardID("Reward0").SetPlacementID(AdDefine.AD_TAG_PIGPANEL).Show("PigPanel");

        
        }
        void Back()
        {
            HideSelfWithAnim();
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Carries IsWatchAD: true after the rewarded-ad path, false after the diamond path.
            EventSystem.S.Send(EventID.FreshPigEvent,IsWatchAD);
            CloseSelfPanel();
            this.CloseDependPanel(EngineUI.MaskPanel);
        }
        protected override void OnPanelOpen(params object[] args)
        {
            if (args != null)
            {
            }
        }

      
    }
}
