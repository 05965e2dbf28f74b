/*
 * Popup offering a shop reward. OnPanelOpen takes a UI_ShopTips holding the coin value and count
 * text, shows them, and wires the two buttons. The plain button pays CompeteValue once and adds to
 * the ads value times. The ad button, after a rewarded ad, pays CompeteValue times the multiplier
 * from GetPigAdsValue and resets that ads value data. Either payment closes the change icon on the
 * gaming panel, ends the shop visit and hides this panel, which closes itself and the mask when
 * the hide completes.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RandomChangePanel : AbstractAnimPanel
    {
        #region 组件属性
        [SerializeField] Button btn_Back;
        [SerializeField] Button btn_Obtain;
        [SerializeField] Button btn_GetX3;
        [SerializeField] Text txt_GetValue;
        [SerializeField] Image Img_Icon;
        [SerializeField] Text txt_NeedCount;
        [SerializeField] Text txt_BeiValue;
        [SerializeField] Text txt_Name;
        [SerializeField] RectTransform rec_Value;
        [SerializeField] Image img_BG;
        private ResLoader m_Loader;
        UI_ShopTips data;
        int Bei;
        #endregion

        #region 初始化
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Background and button art are swapped for the current language ID on every open.
            img_BG.sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "RandomPanel_BG_" + GameplayMgr.S.LanguageID);
            btn_Obtain.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "RandomPanel_Get_" + GameplayMgr.S.LanguageID);
            btn_GetX3.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "RandomPanel_AD_" + GameplayMgr.S.LanguageID);
            txt_Name.text = TDLanguageTable.Get("RandomPanel_Titel");
            rec_Value.GetComponent<Text>().text = TDLanguageTable.Get("RandomPanel_Introduction");
            // The hidden title marks the Chinese layout as done, so a later open of the same panel
            // does not move the texts again.
            if (GameplayMgr.S.LanguageID == "zh" && txt_Name.gameObject.activeSelf)
            {
                // Chinese layout moves the value text left 108 and its first child right 295, and
                // hides the title and multiplier.
                rec_Value.localPosition = rec_Value.localPosition - new Vector3(108, 0, 0);
                rec_Value.GetChild(0).localPosition = rec_Value.GetChild(0).localPosition + new Vector3(295, 0, 0);
                txt_Name.gameObject.SetActive(false);
                txt_BeiValue.gameObject.SetActive(false);
            }
            OpenDependPanel(EngineUI.MaskPanel);
        }
        /// <summary>
        /// Closes the gaming panel's change icon first, then pays CompeteValue once, passing false
        /// and data.m_Rect along with the amount. A CompeteValue of 500 adds 500 coins.
        /// </summary>
        void GetValueNorma()
        {
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().CloseChangeIcon();
            DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(2);
            OnClickClose();
            GameCtrl.S.ui_ShopMan.ShopEnd();
            EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, data.CompeteValue,false,data.m_Rect);
            DataClassHandler<GameData>.data.AddAdsValueTimes();
        }

        void GetValueMore()
        {
            // These counts are taken on each press, even when the ad is not ready.
            DataClassHandler<GameData>.data.statisticsData.AddRandomChange_DoubleRewardCount();
            SingleStatisticsDataMgr.S.AddRandomChange_DoubleRewardCount();
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder().SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().CloseChangeIcon();
                    DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(2);
                    OnClickClose();
                    DataClassHandler<GameData>.data.RestADSValueData();
                    GameCtrl.S.ui_ShopMan.ShopEnd();
                    // With CompeteValue 500 and a multiplier of 3 this sends 1500. No rect is
                    // passed here, unlike the plain path.
                    EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, data.CompeteValue * Bei);
                    PlayInterVideo.S.RestartADTimeDown();
                }
            }).SetRewardID("Reward0").SetPlacementID(AdDefine.AD_TAG_RANDOMCHANGE).Show("RandomChangePanel");
        }

        #endregion

        #region 事件监听
        protected override void OnPanelOpen(params object[] args)
        {
            if (args!=null)
            {
                // A first arg that is not a UI_ShopTips makes data null, so the texts and button
                // wiring are left as they were. With null args, data stays from the previous open.
                data = args[0] as UI_ShopTips;
            }
            if (data != null)
            {
                Bei = 2;
                // The multiplier shown here and later paid by the ad button comes from saved data;
                // this replaces the 2 set just above.
                Bei = DataClassHandler<GameData>.data.GetPigAdsValue();
                txt_BeiValue.text = "Get it x" + Bei;
                // Taken off before they are added, so a later open of the same panel keeps one of
                // each and one tap pays once.
                btn_Obtain.onClick.RemoveListener(GetValueNorma);
                btn_Obtain.onClick.AddListener(GetValueNorma);
                btn_GetX3.onClick.RemoveListener(GetValueMore);
                btn_GetX3.onClick.AddListener(GetValueMore);
                txt_GetValue.text = "$" + StringHelper.FormatBigMoney(data.CompeteValue);
                txt_NeedCount.text ="x"+ data.txt_All.text;
            }
        }

        /// <summary>
        /// Closes the mask opened in OnOpen once the hide animation has finished.
        /// </summary>
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            this.CloseDependPanel(EngineUI.MaskPanel);
        }

        void OnClickClose()
        {
            HideSelfWithAnim();
        }

        #endregion
    }
}
