/*
 * Offers the player the coins earned while away, either as they are or doubled after a rewarded
 * ad. OnPanelOpen multiplies GameCtrl's reward per second by Times, the first argument, and shows
 * the total. OnOpen sets the tips text, loads sprites for the current language, opens the mask and
 * wires both buttons. Either choice hides the panel. OnPanelHideComplete then saves the last play
 * time, closes the mask and this panel, and can open the VIP panel while GameplayMgr's
 * m_isShowVipPanel flag is unset.
 */
using Qarth;
using UnityEngine.UI;
using UnityEngine;

namespace SydaTia.Game
{
    public class WelcomePanel : AbstractAnimPanel
    {
        [SerializeField] private Text txt_Tips;
        [SerializeField] private Text txt_Value;
        [SerializeField] private Button btn_Doublei;
        [SerializeField] private Button btn_Get;

        private int Times;//离线
        private BigInteger Value;//获得钱

        [SerializeField] private Image img_BG;
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            txt_Tips.text = TDLanguageTable.Get("WelcomPanel_Tips_1");
            // For Chinese only, the tips text and its first child are moved to fixed local
            // positions; other languages keep the prefab layout.
            if (GameplayMgr.S.LanguageID == "zh")
            {
                txt_Tips.GetComponent<RectTransform>().localPosition = new Vector3(-106, -86, 0);
                txt_Tips.GetComponent<RectTransform>().GetChild(0).localPosition = new Vector3(249, 3.2f, 0);
            }

            img_BG.sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "WelcomPanel_BG_" + GameplayMgr.S.LanguageID);
            btn_Get.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "WelcomPanel_Collect_" + GameplayMgr.S.LanguageID);
            btn_Doublei.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "WelcomPanel_AD_" + GameplayMgr.S.LanguageID);

            OpenDependPanel(EngineUI.MaskPanel);
            btn_Doublei.onClick.AddListener(GetDouble);
            btn_Get.onClick.AddListener(Get);
        }


        private void Get()
        {
            // Sends the coin effect for the factory coin with the single Value, and passes a
            // trailing false on to listeners.
            EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, Value, false);
            Back();
        }

       private void GetDouble()
        {
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    // Hides the panel first, then sends twice Value. For example, 500 per second
                    // over Times = 60 gives 30000, which is sent as 60000.
                    Back();
                    EventSystem.S.Send(EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, Value * 2);
                    PlayInterVideo.S.RestartADTimeDown();
                }
            }).SetRewardID("Reward0")
            .SetPlacementID(AdDefine.AD_TAG_WELCOMPANEL).Show("WelcomePanel");
        }

        private void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // The last play time is saved only once a reward choice has been made and the hide
            // animation has finished.
            GameData.data.SetLastPlayTime();
            CloseDependPanel(EngineUI.MaskPanel);
            CloseSelfPanel();
            //Open
            //VIP
            if(UnityExtensions.InAppPurchase_Enable()&& GameCtrl.S.FactoryType==Define.FACTORY_TYPE_JUICE && GameData.data.FruitData.GetFruitsFactoryData(3).lv >= 15 && !GameplayMgr.S.m_isShowVipPanel)
            {
                // The VIP panel opens only when in-app purchases are enabled, the juice factory is
                // active, fruit factory 3 is at level 15 or above, and the flag is unset. Setting
                // the flag keeps later closes of this panel from opening it again.
                GameplayMgr.S.m_isShowVipPanel = true;
                UIMgr.S.OpenTopPanel(UIID.VIPPanel);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // With null args, Times keeps its previous value (0 the first time), which would make
            // Value zero.
            if (args != null)
            {
                Times = int.Parse(args[0].ToString());
            }

            // Value is recomputed on each open from the current reward rate, so the amount shown
            // matches the amount paid out later.
            Value = GameCtrl.S.GetRewardPerSecond();
            Value *= Times;
            txt_Value.text = StringHelper.FormatBigMoney(Value);
        }
    }
}
