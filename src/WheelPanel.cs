/*
 * Runs the prize wheel. It has eight slots built at init and is spun by a rewarded ad, by spending
 * diamonds, or by a daily VIP free spin, with a one-hour cooldown on the ad spin. OnUIInit builds
 * the slots from TDWheelTable rows 0 to 7 and wires the buttons. OnOpen either shows only the VIP
 * free-spin button or refreshes the ad button, light tween, currency texts and red point. Each
 * spin goes through Wheel, which takes a reward ID from WheelMgr, tweens the background to that
 * slot, and then runs the reward's handler. m_wheelData.lastSpinTimeString holds the start of the
 * cooldown, with '-1' meaning none, and Update counts it down.
 */
using DG.Tweening;
using Qarth;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class WheelPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_ADSpinBtn;
        [SerializeField]
        private Button m_CoustSpinBtn;
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private GameObject m_ObjWheelBase;
        [SerializeField]
        private Transform m_WheelParent;
        [SerializeField]
        private Transform m_BgTrans;
        [SerializeField]
        private Text m_LastTime;
        [SerializeField]
        private Image TimeDownImg;
        [SerializeField]
        private Text Coins;
        [SerializeField]
        private Text Diamod;
        [SerializeField]
        private Text Medal;
        [SerializeField]
        private Button AddDiamod;
        [SerializeField]
        private Button AddMedal;
        [SerializeField]
        private Image m_LightImg;
        [SerializeField]//免费Vip试玩按钮
        private Button m_VIPFreeSpin;
        [SerializeField]
        private GameObject m_Btns;
        /// <summary>
        /// Slot count. It sets the slot angle (360 / 8 = 45 degrees) both when slots are built and
        /// when a spin target is computed.
        /// </summary>
        private int m_RewardCount = 8;
        /// <summary>
        /// Added to each slot's rotation and subtracted from the spin target, so a spin stops on
        /// the slot it was aimed at.
        /// </summary>
        private float m_Offect = 0.0f;
        private ResLoader WheelLoader;
        /// <summary>
        /// 转盘是否在转动
        /// </summary>
        private bool isWheelIng = false;
        private WheelData m_wheelData;



        /// <summary>
        /// The currency texts follow OnCoinFresh only while this object is enabled.
        /// </summary>
        private void OnEnable()
        {
            EventSystem.S.Register(EventID.OnCoinFresh, OnFreshCoins);
        }
        private void OnDisable()
        {
            EventSystem.S.UnRegister(EventID.OnCoinFresh, OnFreshCoins);
        }
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_wheelData = GameData.data.wheelData;

            // One loader is shared by every slot for its icon lookups.
            WheelLoader = ResLoader.Allocate("WheelPanel");
            InitWheelBg();

            m_BtnClose.onClick.AddListener(OnClickClose);
            m_ADSpinBtn.onClick.AddListener(OnClickADSpin);
            m_CoustSpinBtn.onClick.AddListener(OnClickDrawDiamond);
            m_VIPFreeSpin.onClick.AddListener(OnClickVIPFreeSpin);

            AddDiamod.onClick.AddListener(() => {
                if (UnityExtensions.InAppPurchase_Enable())
                {
                    UIMgr.S.OpenTopPanel(UIID.StorePanel);
                }
            });

            AddMedal.onClick.AddListener(() => {
                UIMgr.S.OpenTopPanel(UIID.SellPanel);
            });
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            m_ADSpinBtn.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "WheelPanel_AD_" + GameplayMgr.S.LanguageID);
            //VIP状态
            //判断时间
            if (GameData.data.isBuyVIP)
            {
                // A VIP player whose stored LastTime falls on an earlier calendar day sees only
                // the free-spin button. The early return skips the rest of the open setup until
                // that spin is used.
                if (Convert.ToDateTime(GameplayMgr.S.LastTime).Date != DateTime.Now.Date)
                {
                    m_VIPFreeSpin.gameObject.SetActive(true);
                    m_Btns.gameObject.SetActive(false);
                    return;
                }
            }

            // The countdown image replaces the ad button while a cooldown start is stored.
            UpdateADBtn(m_wheelData.lastSpinTimeString != "-1");
            // The light turns 90 degrees every 6 seconds without end, adding to its angle on each
            // loop.
            m_LightImg.transform.DORotate(new Vector3(0, 0, 90), 6, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
            OnFreshCoins(0, null);
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().OnWheelRedPoint();
        }

        /// <summary>
        /// 扣除钻石转动
        /// </summary>
        private void OnClickDrawDiamond()
        {
            // The diamond count is stored as a string and parsed to int. Below WHEEL_COSTDIAMOND
            // nothing is spent, and the store opens if purchases are enabled.
            if (int.Parse(GameData.data.GetCoin(GameCtrl.S.FactoryDiamond)) < Define.WHEEL_COSTDIAMOND)
            {
                if (UnityExtensions.InAppPurchase_Enable())
                {
                    UIMgr.S.OpenTopPanel(UIID.StorePanel);
                }
                return;
            }

            GameData.data.statisticsData.AddWheel_CostCoinsSpinCount();

            GameData.data.CostCoin(Define.WHEEL_COSTDIAMOND, GameCtrl.S.FactoryDiamond);
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // Passing false keeps a diamond spin from starting the ad cooldown.
            CheckWheel(false);

        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
      

        /// <summary>
        /// 再来一次转盘
        /// </summary>
        private void OnClickVIPFreeSpin()
        {
            // Stores the current time as the day's free spin, which OnOpen compares by date on the
            // next open.
            GameplayMgr.S.LastTime = DateTime.Now.ToString();
            // A free spin also passes false, so it does not start the ad cooldown.
            CheckWheel(false);
            m_VIPFreeSpin.gameObject.SetActive(false);
            m_Btns.gameObject.SetActive(true);
            // Restores the normal button row that OnOpen skipped because of the early return.
            UpdateADBtn(m_wheelData.lastSpinTimeString != "-1");
        }
        /// <summary>
        /// 关闭转盘界面
        /// </summary>
        private void OnClickClose()
        {
            // Closing is ignored during a spin; EnableBtn also makes the close button
            // non-interactive then.
            if (!isWheelIng)
            {
                HideSelfWithAnim();
            }
        }
        /// <summary>
        /// 看完广告转动
        /// </summary>
        private void OnClickADSpin()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // The ad-spin count is recorded on every click, before ad readiness is checked.
            GameData.data.statisticsData.AddWheel_WatchADSpinCount();
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnAdFinishedEvent).SetRewardID("Reward0")
                    .SetPlacementID("WheelPanel").Show("WheelPanel");
            }
            else
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
            }
        }
        private void CheckWheel(bool flag = true)
        {
            Wheel(flag);
            DataAnalysisMgr.S.CustomEvent("ClickWheelStart");
        }
        /// <summary>
        /// 完成广告调用，刷新各种状态
        /// </summary>
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // Only an ad that was shown and rewarded spins the wheel, with the default flag
                // true so the cooldown can start.
                CheckWheel();
                PlayInterVideo.S.RestartADTimeDown();
            }
        }
        /// <summary>
        /// 初始化格子奖励显示
        /// </summary>
        private void InitWheelBg()
        {
            var angle = 360f / m_RewardCount;
            //默认创建的无奖励
            TDWheel tdWheel = null;
            for (int i = 0; i < m_RewardCount; i++)
            {
                GameObject Obj = Instantiate(m_ObjWheelBase, m_WheelParent);
                Obj.transform.localPosition = Vector3.zero;
                // Slot i sits at 45 * i degrees plus m_Offect, so slot 3 is at 135.
                Obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * i + m_Offect));
                tdWheel = TDWheelTable.GetData(i);
                Obj.GetComponent<WheelObjBase>().UpdateUI(tdWheel, this, WheelLoader);
            }
        }
        /// <summary>
        /// 转动轮盘
        /// </summary>
        private void Wheel(bool flag = true)
        {
            EnableBtn(false);
            AudioMgr.S.PlaySound("audio_spain");
            var angle = 360f / m_RewardCount;
            //随机得到的奖励ID
            int rewardId = WheelMgr.S.GetRandomRewardId();
            // The target is six full turns minus the slot angle. Reward 3 ends at 2160 - 135 =
            // 2025 degrees, which is -135 modulo 360 and brings slot 3 to where slot 0 rests.
            // FastBeyond360 allows the full turns within 4.5 seconds.
            m_BgTrans.DORotate(new Vector3(0, 0, 360f * 6 - rewardId * angle - m_Offect), 4.5f, RotateMode.FastBeyond360).OnComplete(() =>
            {
                GameData.data.AchievementData.AddAchievementCount(4);
                //转盘Handler产物
                var TDWheel = TDWheelTable.GetData(rewardId);
                // The row's handlerName picks the reward handler. It gets the row, the panel
                // transform, and the on-screen position of the matching currency text.
                HandlerMgr.S.GetHandlerByName(TDWheel.handlerName).handler(TDWheel, transform, GetTargetPos(TDWheel.rewardType));

                // The cooldown starts only when none is running and the spin came from an ad.
                if (GameData.data.wheelData.lastSpinTimeString == "-1" && flag)
                {
                    m_wheelData.SetlastSpinTimeString(DateTime.Now.ToString());
                    UpdateADBtn(true);
                }
                EnableBtn(true);
            }).SetEase(Ease.InOutCubic);
        }

        private Vector3 GetTargetPos(int type)
        {
            // Type 1 aims at the coin text, 2 at medals and 3 at diamonds; any other type aims at
            // the world origin.
            switch (type)
            {
                case 1:
                    return Coins.transform.position;
                case 2:
                    return Medal.transform.position;
                case 3:
                    return Diamod.transform.position;
                default:
                    return Vector3.zero;
            }
        }

        private void EnableBtn(bool enable)
        {
            // isWheelIng is the inverse of button availability, so OnClickClose and the spin
            // buttons are blocked together during a spin.
            isWheelIng = !enable;
            m_ADSpinBtn.interactable = enable;
            m_CoustSpinBtn.interactable = enable;
            m_BtnClose.interactable = enable;
        }

        void Update()
        {
            if (m_wheelData.lastSpinTimeString != "-1")
            {
                // Elapsed time since the stored cooldown start. At 3600 seconds or more the
                // cooldown is cleared and the ad button comes back.
                TimeSpan deltaTime = DateTime.Now.Subtract(Convert.ToDateTime(m_wheelData.lastSpinTimeString));
                if (deltaTime.TotalSeconds >= 3600)
                {
                    m_wheelData.lastSpinTimeString = "-1";
                    UpdateADBtn(false);
                }
                // The remaining time is 59 minus the elapsed minutes and seconds; 10 minutes 15
                // seconds elapsed shows 00:49:45.
                m_LastTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", -deltaTime.Hours, 59 - deltaTime.Minutes, 59 - deltaTime.Seconds);
            }
        }
        private void OnFreshCoins(int key, params object[] param)
        {
            // Each currency text is rebuilt from the stored count of that type; the event key and
            // params are not used.
            Coins.text = StringHelper.FormatBigMoney(new BigInteger(GameData.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryCoin).Count));
            Diamod.text = StringHelper.FormatBigMoney(new BigInteger(GameData.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryDiamond).Count));
            Medal.text = StringHelper.FormatBigMoney(new BigInteger(GameData.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryMedal).Count));
        }

        private void UpdateADBtn(bool istimedown)
        {
            // The ad button and the countdown image are always shown one at a time.
            m_ADSpinBtn.gameObject.SetActive(!istimedown);
            TimeDownImg.gameObject.SetActive(istimedown);
        }
    }
}
