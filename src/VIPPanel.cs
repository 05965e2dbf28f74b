/*
 * Shows the VIP offer and starts its purchase. OnUIInit wires the close and buy buttons and loads
 * the introduction sprite for the current language. OnOpen opens the mask, calls the gaming
 * panel's VIP red-point handler, and uses GameData.data.isBuyVIP to show either the buy button or
 * the owned mark. Buying looks up purchase row 'p5' and passes it to PurchaseMgr; when the hide
 * animation ends, both this panel and the mask are closed.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class VIPPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BuyBtn;
        [SerializeField]
        private Button m_CloseBtn;
        [SerializeField]
        private Image m_Owned;
        [SerializeField] 
        private Image img_Intrudction;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_CloseBtn.onClick.AddListener(HideSelfWithAnim);
            m_BuyBtn.onClick.AddListener(BuyVIP);
            img_Intrudction.sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "VipPanel_Introduction_" + GameplayMgr.S.LanguageID);

        }

        protected override void OnOpen()
        {
            base.OnOpen();
            OpenDependPanel(EngineUI.MaskPanel);
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().OnVIPIconRedPoint();
            // Visibility is refreshed on each open, so a VIP purchase made since the last open
            // shows the owned mark.
            m_BuyBtn.gameObject.SetActive(!GameData.data.isBuyVIP);
            m_Owned.gameObject.SetActive(GameData.data.isBuyVIP);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            CloseDependPanel(EngineUI.MaskPanel);
        }
        private void BuyVIP()
        {
            OnClickBuy(TDPurchaseTable.GetData("p5"));
        }

        private void OnClickBuy(TDPurchase m_Data)
        {
            // If there is no 'p5' row, the click ends without starting a purchase.
            if (m_Data == null)
            {
                return;
            }

            PurchaseMgr.S.DoPurchase(m_Data);
        }
    }
}
