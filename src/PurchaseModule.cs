/*
 * Turns purchase-success events into rewards. Init subscribes to the event and starts the purchase
 * manager. Each success grants coins or VIP by item ID, then calls a method named by the
 * purchase's service key through reflection. GetPriceText builds price labels.
 */
using System;
using System.Reflection;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class PurchaseModule : TSingleton<PurchaseModule>
	{
		private Type m_PurchaseServiceType;
		
		/// <summary>
		/// The type is looked up once by this class's full name and cached; a null result makes
		/// ProcessPurchaseService skip every service call.
		/// </summary>
		public Type purchaseServiceType
		{
			get
			{
				if (m_PurchaseServiceType == null)
				{
					m_PurchaseServiceType = Type.GetType("SydaTia.Game.PurchaseModule");
				}

				return m_PurchaseServiceType;
			}
		}

		public void Init()
		{
			EventSystem.S.Register(SDKEventID.OnPurchaseSuccess, OnPurchaseSuccess);
            PurchaseMgr.S.Init();
			PurchaseMgr.S.InitPurchaseInfo();
		}

		protected void OnPurchaseSuccess(int key, params object[] args)
		{
			// args must hold at least one element; the as-cast turns any other payload into null,
			// which skips the rewards.
			var data = args[0] as TDPurchase;

			if (data != null)
			{
				if (data.itemID == 1)
				{
					DataClassHandler<GameData>.data.AddCoin(data.itemNum, GameCtrl.S.FactoryDiamond, true);
				}
				else if (data.itemID == 2)
				{
					// Item 2 grants a fixed 480 instead of itemNum and also sets VIP.
					DataClassHandler<GameData>.data.AddCoin(new BigInteger(480L), GameCtrl.S.FactoryDiamond, true);
					DataClassHandler<GameData>.data.SetIsVIP();
				}
			}

			ProcessPurchaseService(data);
		}

		public string GetPriceText(TDPurchase data)
		{
			if (string.IsNullOrEmpty(data.localPriceString))
			{
				// With no localized string, price is divided by 100, so 199 gives "$1.99".
				return (!data.price.Equals(0) ? string.Format("${0}", data.price / 100.0f) : string.Empty);
			}
			return data.localPriceString;
		}

		protected void ProcessPurchaseService(TDPurchase data)
		{
			if (data == null || string.IsNullOrEmpty(data.serviceKey)) return;
			Type type = purchaseServiceType;
			if (type == null) return;
			// GetMethod finds a public method by name; invoking with a null target works only for
			// static methods, and exceptions are logged, not rethrown.
			MethodInfo method = type.GetMethod(data.serviceKey);
			if (method == null)
			{
				Log.e("Invalid Purchase Service Name:" + data.serviceKey);
				return;
			}
			try
			{
				method.Invoke(null, new object[] { data } );
			}
			catch (Exception e)
			{
				Log.e(e);
			}
		}

		private void ProcessRewardByType(TDPurchase data)
        {
			switch (data.itemID)
			{
				case 1000001:
				case 1000002:
				case 1000003:
					FloatMessage.S.ShowMsg(TDLanguageTable.Get("UI_PURCHASE_SUCCESS"));
					break;
			}
        }

		public void ShowRewardVideo()
        {
		}

		protected void OnRewardVideoShowResult(bool show, bool reward, string rewardID)
        {
			if (show && reward)
            {
				
            }
        }
	}
}
