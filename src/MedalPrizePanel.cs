/*
 * Medal reward popup that shows two formatted amounts and holds a third amount as the medal
 * payout. Once the show animation finishes it closes SellPanel. Pressing close resets the factory
 * coin, pays out the medals, raises the sell count while it is below 12 and refreshes coin
 * displays. After the hide animation it closes itself and scrolls GamingPanel to 0.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
	public class MedalPrizePanel : AbstractAnimPanel {

		[SerializeField] Text m_TopText;

		[SerializeField] Text m_BottomText;

		[SerializeField] Button m_CloseBtn;
		[SerializeField] Image m_LightImg;
		BigInteger NextSellProfit;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_CloseBtn.onClick.AddListener(OnClickClose);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			// A loop count of -1 with Incremental adds another 90 degrees every 6 seconds, for as
			// long as the tween runs.
			m_LightImg.transform.DORotate(new Vector3(0, 0, 90), 6f, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
		}

		protected override void OnPanelShowComplete()
		{
			base.OnPanelShowComplete();
            if (UIMgr.S.FindPanel(UIID.SellPanel) != null)
            {
                UIMgr.S.ClosePanelAsUIID(UIID.SellPanel);
            }
        }


		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
            UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().SetScrollVer(0f);
        }

		void OnClickClose()
		{
			HideSelfWithAnim();
			// Re-enables updates on the first factory's machine box before its reward UI is
			// refreshed.
			GameCtrl.S.FactoryList[0].m_MachineBox.IsCanUpdate = true;
			GameCtrl.S.FactoryList[0].OnUpdateUIReward();
			DataClassHandler<GameData>.data.RestCoin(GameCtrl.S.FactoryCoin);
			GameCtrl.S.IsRestore = false;
			DataClassHandler<GameData>.data.AddCoin(NextSellProfit, GameCtrl.S.FactoryMedal);
			//判断下奖章数量，是否小于12，若小于，没重置前多奖励 +1奖章
			if (int.Parse(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactorySellCount).Count) < 12)
			{
				// The extra sell count point is only added while the current count is under 12.
				// For example, 11 becomes 12, but 12 stays 12.
				DataClassHandler<GameData>.data.AddCoin(1, GameCtrl.S.FactorySellCount);
			}
			EventSystem.S.Send(EventID.OnCoinFresh);

		}

		/// <summary>
		/// Expects args[0] for the bottom text, args[1] for the top text and args[2] for the payout
		/// used on close. Each is parsed through ToString into a BigInteger.
		/// </summary>
		protected override void OnPanelOpen(params object[] args)
		{
            if(args != null)
            {
                m_BottomText.text = "x" + StringHelper.FormatBigMoney(new BigInteger(args[0].ToString())) ;
                m_TopText.text = "x" + StringHelper.FormatBigMoney(new BigInteger(args[1].ToString()));
                NextSellProfit = new BigInteger(args[2].ToString());
            }
		}
	}
}
