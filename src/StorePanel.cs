/*
 * Diamond store panel. Each of four buttons looks up a purchase entry by key p1 to p4 and hands it
 * to PurchaseMgr. The diamond label is filled on open and refreshed on every OnCoinFresh event
 * while the component is enabled. Close hides the panel with its animation, and the hide-complete
 * callback then closes it.
 */
using Qarth;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class StorePanel : AbstractAnimPanel
    {
        [SerializeField]
        Button m_80Btn;

        [SerializeField]
        Button m_180Btn;

        [SerializeField]
        Button m_380Btn;

        [SerializeField]
        Button m_1080Btn;

        [SerializeField]
        Button m_ClosePanel;

        [SerializeField]
        Text m_Diamond;

        public StorePanel()
        {
        }

        /// <summary>
        /// Registration follows enable and disable, so the handler is removed whenever the panel
        /// object is inactive.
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
            m_80Btn.onClick.AddListener(OnBuy80Diamond);
            m_180Btn.onClick.AddListener(OnBuy180Diamond);
            m_380Btn.onClick.AddListener(OnBuy380Diamond);
            m_1080Btn.onClick.AddListener(OnBuy1080Diamond);
            m_ClosePanel.onClick.AddListener(OnClickClose);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Filled with the value from GetCoin as returned. OnFreshCoins later writes the count
            // formatted through FormatBigMoney.
            m_Diamond.text = DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryDiamond);
        }

        private void OnBuy80Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p1"));
        }
        private void OnBuy180Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p2"));
        }
        private void OnBuy380Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p3"));
        }
        private void OnBuy1080Diamond()
        {
            OnClickBuy(TDPurchaseTable.GetData("p4"));
        }
        private void OnClickBuy(TDPurchase m_Data)
        {
            // A key missing from the purchase table leaves the click without effect.
            if (m_Data == null)
            {
                return;
            }
            PurchaseMgr.S.DoPurchase(m_Data);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        #region Response Control
        private void OnClickClose()
        {
            HideSelfWithAnim();
        }
        /// <summary>
        /// The event key and parameters are ignored, and the diamond count is read again from game
        /// data.
        /// </summary>
        private void OnFreshCoins(int key, object[] param)
        {
            m_Diamond.text = new BigInteger(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryDiamond).Count).FormatBigMoney();
        }
        #endregion
    }
}
