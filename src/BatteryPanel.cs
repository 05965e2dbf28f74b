/*
 * Shows and extends the player's double-time buff. OnOpen reads the remaining time into
 * doubletime, and Update counts it down every frame. Each frame it draws a fill bar and an
 * hh:mm:ss label, and about once a second it writes the whole seconds back to the save data.
 * Watching a reward ad or spending 15 diamonds each adds BatterTime through AddDoubleTime, reloads
 * doubletime from the data, and sends FreshBatteryData.
 */
using DG;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BatteryPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image img_BG;
        [SerializeField]
        private Button btn_Back;
        [SerializeField]
        private Button btn_ADS;
        [SerializeField]
        private Button btn_Coin;
        [SerializeField]
        private Text txt_DurTime;
        [SerializeField]
        private Image img_Dur;
        [SerializeField]
        private Text txt_Tips1;
        [SerializeField]
        private Text txt_Tips2;
        private float doubletime = 0f;
        /// <summary>
        /// The amount passed to AddDoubleTime per ad or diamond purchase.
        /// </summary>
        private int BatterTime = 1800;
        private float LastSaveTime = 0f;
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            txt_Tips1.text = TDLanguageTable.Get("BatteryPanel_Tips_1");
            txt_Tips2.text = TDLanguageTable.Get("BatteryPanel_Tips_2");
            img_BG.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "BatteryPanel_BG_" + GameplayMgr.S.LanguageID);
            btn_ADS.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "BatteryPanel_AD_" + GameplayMgr.S.LanguageID);
            OpenDependPanel(EngineUI.MaskPanel);
            btn_Back.onClick.AddListener(Back);
            btn_ADS.onClick.AddListener(ADS);
            btn_Coin.onClick.AddListener(CostCoin);

            doubletime = DataClassHandler<GameData>.data.GetDoubleTime();
            // Resetting LastSaveTime starts the one-second save throttle from the moment of
            // opening.
            LastSaveTime = Time.time;
        }

        private void Update()
        {
            CheckDoubleTime();
        }

        private void CheckDoubleTime()
        {
            // Persists the countdown at most once per second, truncated to whole seconds; the
            // in-memory float keeps the fraction.
            if (Time.time - LastSaveTime > 1f && doubletime > 0f)
            {
                int itime = (int)doubletime;
                DataClassHandler<GameData>.data.SetDoubleTime(itime);
                LastSaveTime = Time.time;
            }
            if (doubletime > 0.0f)
            {
                // The fill is remaining time over ConstValue.MaxDoubleTime, computed before this
                // frame's decrement.
                img_Dur.fillAmount = doubletime / (ConstValue.MaxDoubleTime);
                doubletime -= Time.deltaTime;
                if (doubletime <= 0.0f)
                {
                    // Clamped to zero so later frames skip this block and the label stays at
                    // 00:00:00.
                    doubletime = 0f;
                    txt_DurTime.text = "00:00:00";
                    return;
                }
                // Splits the remaining seconds: 3725.4 gives hour 1, minute (3725.4 - 3600) / 60 =
                // 2, second 3725.4 - 3600 - 120 = 5, shown as 01:02:05.
                int hour = (int)(doubletime / (60 * 60));
                int minute = (int)((doubletime - hour * 60 * 60) / 60);
                int second = (int)(doubletime - hour * 60 * 60 - minute * 60);
                txt_DurTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
            }
        }

        //看视频增加双倍时间
        private void ADS()
        {
            // Proceeds only when the Reward0 ad is ready; otherwise a float message is shown and
            // nothing is granted.
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder().
            SetRewardID("Reward0").
            SetPlacementID(AdDefine.AD_TAG_BATTERYPANEL).
            SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
            {
                // Granted only when the ad both showed and reported a reward. Along with the time,
                // it passes 5 to AddAchievementCount, counts a battery ad in statistics, and calls
                // PlayInterVideo.S.RestartADTimeDown.
                if (isShowSuccess && isRewardSuccess)
                {
                    DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(5);
                    DataClassHandler<GameData>.data.AddDoubleTime(BatterTime);
                    doubletime = DataClassHandler<GameData>.data.GetDoubleTime();
                    LastSaveTime = Time.time;
                    EventSystem.S.Send(EventID.FreshBatteryData);
                    DataClassHandler<GameData>.data.statisticsData.AddBattery_ADCount();
                    PlayInterVideo.S.RestartADTimeDown();
                }
            }).
            Show("SkillReward:BatteryPanel");
        }

        private void CostCoin()
        {
            // Needs at least 15 diamonds. When short, the store opens only if in-app purchase is
            // enabled, and nothing is spent either way.
            if (new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryDiamond)) < new BigInteger(15))
            {
                if (UnityExtensions.InAppPurchase_Enable())
                {
                    UIMgr.S.OpenTopPanel(UIID.StorePanel);
                }
                return;
            }
            DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(5);
            DataClassHandler<GameData>.data.CostCoin(new BigInteger(15), GameCtrl.S.FactoryDiamond);
            DataClassHandler<GameData>.data.AddDoubleTime(BatterTime);
            doubletime = DataClassHandler<GameData>.data.GetDoubleTime();
            LastSaveTime = Time.time;
            EventSystem.S.Send(EventID.FreshBatteryData);
            // OnCoinFresh is sent as well because the diamond balance changed.
            EventSystem.S.Send(EventID.OnCoinFresh);
        }
        private void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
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
