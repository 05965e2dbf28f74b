/*
 * Shows the sell-shop screen. On open it reads the player's current sell count and medal total,
 * looks up the next sell's medal profit and the per-minute income target from tables, and fills in
 * the before and after medal counts and multipliers. The Sell button resets all factories and
 * opens the medal prize panel only when income per minute has reached the target. Below the target
 * the button is greyed and a click also plays a fading warning. Back hides the panel with its
 * animation, and the hide-complete callback then closes the panel and its mask.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Qarth;

namespace SydaTia.Game
{
    public class SellPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image img_BG;
        [SerializeField]
        private Button btn_Sell;
        [SerializeField]
        private Button btn_Back;

        [SerializeField]
        private Text txt_CurrentCount;
        [SerializeField]
        private Text txt_AfterCount;
        [SerializeField]
        private Text txt_CurrentBei;
        [SerializeField]
        private Text txt_AfterBei;
        [SerializeField]
        private Text m_RequirementText;

        [SerializeField]
        private Text m_WarnText;

        /// <summary>
        /// Medals the next sell adds, read from the sell table at row CurSellIndex + 1.
        /// </summary>
        private BigInteger NextSellProfit = 0;
        private BigInteger CurSellProfit = 0;
        /// <summary>
        /// Multipliers derived from medals, one extra step per 20 medals with integer division: 45
        /// medals gives 45 / 20 + 1 = 3.
        /// </summary>
        private BigInteger CurBei = 0;
        private BigInteger NextBei = 0;
        /// <summary>
        /// Income per minute needed before selling, from the shop-type table. Cur holds the latest
        /// measured income compared against it.
        /// </summary>
        private BigInteger Target = 0;
        private BigInteger Cur = 0;
        private int CurSellIndex = 0;
        [SerializeField]
        RectTransform m_Middle;  //中间部分坐标系，中文因为没有THE REST所以要降下来,Text遮罩要用

        private float m_AnimTime = 1f;// DG动画持续时间

        public SellPanel()
        {
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            btn_Sell.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "SellPanel_Sell_" + GameplayMgr.S.LanguageID);
            img_BG.sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "SellPanel_BG_" + GameplayMgr.S.LanguageID);
            if (GameplayMgr.S.LanguageID == "zh")//简体
            {
                m_Middle.localPosition -= new Vector3(0, 30.0f, 0); //下移30
            }
            btn_Back.onClick.AddListener(Back);
            OpenDependPanel(EngineUI.MaskPanel);
            //拿到最大值
            CurSellIndex = int.Parse(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactorySellCount).Count);
            // The sell count is capped at 12, so the table rows read by index + 1 go no higher
            // than 13.
            CurSellIndex = Mathf.Min(12, CurSellIndex);
            //拿到当前等级财富

            CurSellProfit = new BigInteger(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryMedal).Count);
            NextSellProfit = new BigInteger(ABTest_GetTDSellData_sellProfit(CurSellIndex + 1));
            Target = new BigInteger(ABTest_GetTDSellData_revenueRate(CurSellIndex + 1));

            // With 30 current medals and 15 from the next sell, CurBei = 30 / 20 + 1 = 2 and
            // NextBei = 1 + 45 / 20 = 3.
            CurBei = CurSellProfit / 20 + 1;
            NextBei = 1 + (NextSellProfit + CurSellProfit) / 20;

            btn_Sell.onClick.AddListener(Sell);

            txt_CurrentCount.text = (CurSellProfit.FormatBigMoney());
            txt_AfterCount.text = string.Format("{0}+{1}", CurSellProfit.FormatBigMoney(), NextSellProfit.FormatBigMoney());

            txt_CurrentBei.text = "X" + CurBei.FormatBigMoney();
            txt_AfterBei.text = "X" + NextBei.FormatBigMoney();

            m_RequirementText.text = string.Format(TDLanguageTable.Get("SellPanel_Target"), Target.FormatBigMoney());


            Cur = GameCtrl.S.GetRewardPerMin();

            // The button is reset to white first, so a reopened panel whose target is now met does
            // not keep an earlier grey tint.
            btn_Sell.GetComponent<Image>().color = Color.white;
            if (Cur < Target)
            {
                btn_Sell.GetComponent<Image>().color = Color.gray;
                // Below the target a second listener is added, so a click runs Sell, which returns
                // early on the same check, and then ShowWarnMsg.
                btn_Sell.onClick.AddListener(ShowWarnMsg);
            }
        }

        string ABTest_GetTDSellData_sellProfit(int index)
        {
            return TDSellTable.GetData(index).sellProfit;
        }

        string ABTest_GetTDSellData_revenueRate(int index)  //单位是分钟
        {
            // Stays null for any shop type other than coffee shop or milk tea.
            string revenueRate = null;
            if (GameCtrl.S.FactoryType == (int)EShopType.CoffeeShop)
            {
                revenueRate = TDCoffeeSellTable.GetData(index).revenueRate;
            }
            else if (GameCtrl.S.FactoryType == (int)EShopType.MilkTea)
            {
                revenueRate = TDSellTable.GetData(index).revenueRate;
            }

            return revenueRate;
        }

        void Sell()
        {
            // Income is read again at click time, since it may have changed after the panel
            // opened. The CannotSell flag also blocks the sell.
            Cur = GameCtrl.S.GetRewardPerMin();
            if (Cur < Target || GameCtrl.S.CannotSell)
            {
                return;
            }
            DataAnalysisMgr.S.CustomEvent("SellShopRevenueRate", Cur.ToString());
            GameCtrl.S.RestAllFactory();
            // The prize panel receives the multipliers and profit computed when the panel opened.
            UIMgr.S.OpenTopPanel(UIID.MedalPrizePanel, null, CurBei, NextBei, NextSellProfit);
            EventSystem.S.Send(EventID.OnCoinFresh);
            EventSystem.S.Send(EventID.OnFreshMinValue);
            DataClassHandler<GameData>.data.statisticsData.AddSellShopCount();
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().SetIsSellRedPoint();
        }

        void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Runs once the hide animation ends, so Back closes the panel and its mask only after
            // the animation.
            CloseSelfPanel();
            CloseDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null)
                return;
        }

        private void ShowWarnMsg()
        {
            // Clicks are ignored while a warning is still animating.
            if (m_WarnText.gameObject.activeSelf == true)
            {
                return;
            }
            m_WarnText.gameObject.SetActive(true);

            // The color and position are saved so the completion callback can put the text back.
            // The move to y 66 starts at once and lasts m_AnimTime. The fade to alpha 0 waits
            // m_AnimTime and then runs for m_AnimTime, so with 1 s the text rises for one second
            // and fades over the next. The callback then restores the position and sets the color
            // to white.
            Color old = m_WarnText.color;
            Vector3 original = m_WarnText.transform.localPosition;
            //Warning gradient down
            m_WarnText.DOColor(new Color(old.r, old.g, old.b, 0), m_AnimTime).SetDelay(m_AnimTime).OnComplete(() =>
             {
                 m_WarnText.gameObject.SetActive(false);
                 m_WarnText.transform.localPosition = original;
                 m_WarnText.color = Color.white;
             });
            m_WarnText.transform.DOLocalMoveY(66, m_AnimTime).SetEase(Ease.Linear);

        }
    }
}
