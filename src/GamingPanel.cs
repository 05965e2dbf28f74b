/*
 * Runs the main gameplay screen: the header money texts, the bottom menu buttons with red-dot
 * badges, the title icon row, the factory views in a scroll grid, the battery double-time
 * countdown and the flying pig bonus. OnUIInit wires listeners and event handlers, then
 * OnPanelOpen hands the factory list to Init, which parents the views under FactoryRoot and
 * restarts the sell red-dot timer; Clear destroys those views and resets the pig. While
 * GameCtrl.S.IsCanUpdate is true, Update counts down double time, checks the sell guide and
 * schedules the pig each frame. Coin events are throttled into FreshCoins, which also refreshes
 * factory unlock and upgrade state and the juice box unlock tip.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;
using UnityEngine.UI;
using DG.Tweening;
using SydaTia.Game;
using System;

namespace SydaTia.Game
{
	public class GamingPanel : AbstractPanel
	{
		/// <summary>
		/// Factory views shown under FactoryRoot; OnPanelOpen replaces the list, and FreshCoins
		/// maps entry i to factory data i+1.
		/// </summary>
		[SerializeField]
		private	List<UI_Factory>	FactoryList = new List<UI_Factory>();
		[SerializeField]
		private	List<Text>			TitelTextList = new List<Text>();
		[SerializeField]
		private	List<Button>		TitelButtonList = new List<Button>();
		[SerializeField]
		private	List<Button>		BelowButtonList = new List<Button>();
		[SerializeField]
		private	RectTransform		FactoryRoot;
		[SerializeField]
		private	List<Button>		FactryUnlockList = new List<Button>();
		/// <summary>
		/// Index 0 VIP, 1 shop man order, 2 wheel, 3 sound, 4 map; child 0 is the icon image and
		/// child 1 the red dot.
		/// </summary>
		[SerializeField]
		private	List<Button>		TitleIconBtnList = new List<Button>();
		[SerializeField]
		private	Image				img_Battery;			//电池背景
		/// <summary>
		/// Remaining buff seconds, counted down per frame in CheckDoubleTime and written back to
		/// GameData as whole seconds.
		/// </summary>
		private float				DoubleTime;				//buff持续时间

		[SerializeField]
		private	Button				Pig;					//飞行猪按钮
		/// <summary>
		/// While true, CheckDoubleTime stops writing DoubleTime back, so the battery panel owns the
		/// saved value until FreshBatteryData reloads it.
		/// </summary>
		private bool				IsOpenBatteryPanel;		//电池界面是否打开
		[SerializeField]
		private	Text				txt_Value;
		[SerializeField]
		private Transform			FloatImgParent;			//飘动例子父物体
		[SerializeField]
		private ScrollRect			m_ScrollRect;
		private ParticleSystem		effect;
		private	ResLoader			m_ResLoader;
		private	bool				isSellRedPoint;			//判断是否需要展示售卖按钮红点
		/// <summary>
		/// Cancelled and reposted in Init so only one sell checker runs at a time; Clear cancels
		/// it.
		/// </summary>
		private int					Timer_CheckSellRedPoint_ID;
		private	GameObject			temp;
		/// <summary>
		/// Time of the last FreshCoins run, used by OnFreshCoins to throttle refreshes.
		/// </summary>
		private float				LastFreshCoinsTime;
		/// <summary>
		/// Pending trailing refresh created by OnFreshCoins; stopped on each new event and on
		/// close.
		/// </summary>
		private	ProcessFunction		ContineTapPF;
		private float				LastSellCheckTime;
		/// <summary>
		/// Pig state: start position, cooldowns, first-flight flag and the running flight process.
		/// </summary>
		private data_FlyPig			PigData;
		private float				LastSaveTime;
		private bool				isSound = true;

		protected override void OnUIInit ()
		{
			base.OnUIInit ();

			EventSystem.S.Register (EventID.OnCoinFresh, OnFreshCoins);
			EventSystem.S.Register (EventID.FreshPigEvent, FreshPigEvent);

			EventSystem.S.Register (EventID.FreshShopManColor, FreshShopManColor);
			EventSystem.S.Register (EventID.FreshBatteryData, FreshBatteryData);

			//货币数量刷新回调
			EventSystem.S.Register (EventID.OnFreshMinValue, OnFruitsFactoryFresh);
			EventSystem.S.Register (EventID.OnAddCoinsEffect, OnAddCoinsEffect);

			// Loader for the sound toggle sprites in TitleIconSpritesData.
			m_ResLoader = ResLoader.Allocate ("GamingPanel");

			if (GameCtrl.S.flag_ship)
			{//飞船标记
				this.TitelButtonList [0].onClick.AddListener(delegate {
					GameData.data.AddCoin(new BigInteger(1000000000000000),GameCtrl.S.FactoryCoin,true);
				});
			}

			this.BelowButtonList[0].onClick.AddListener(OpenAdditivePanel);
			this.BelowButtonList[1].onClick.AddListener(OpenAchievementPanel);
			this.BelowButtonList[2].onClick.AddListener(OpenSellPanel);
			this.BelowButtonList[3].onClick.AddListener(OpenBatteryPanel);
			this.TitelButtonList[2].onClick.AddListener(delegate {
				UIMgr.S.OpenTopPanel(UIID.SellPanel);
			});

			this.TitelButtonList[3].onClick.AddListener(delegate {
				UIMgr.S.OpenTopPanel(UIID.ChangePanel);
			});
			this.TitelButtonList[1].onClick.AddListener(delegate {
				if (UnityExtensions.InAppPurchase_Enable ())
				{
					UIMgr.S.OpenTopPanel(UIID.StorePanel);
				}
			});
			this.TitleIconBtnList[0].onClick.AddListener(delegate {
				UIMgr.S.OpenTopPanel(UIID.VIPPanel);
			});
			// The shop man icon starts without its red dot and gray; the click handler below
			// ignores gray clicks until FreshShopManColor receives "1".
			this.TitleIconBtnList[1].transform.GetChild(1).gameObject.SetActive(false);
			this.TitleIconBtnList[1].transform.GetChild(0).GetComponent<Image>().color = Color.gray;

			this.TitleIconBtnList[2].onClick.AddListener(delegate {
				UIMgr.S.OpenTopPanel(UIID.WheelPanel);
			});
			this.TitleIconBtnList[3].onClick.AddListener(SetSound);

			this.TitleIconBtnList[1].onClick.AddListener(delegate {
				if(TitleIconBtnList[1].transform.GetChild(0).GetComponent<Image>().color == Color.gray)
				{
					return;
				}
				if(GameCtrl.S.CurShopManID <= 0)
				{
					return;
				}

				// Scroll target grows 0.06 per shop man, e.g. id 3 gives (3-1)*0.06 = 0.12; the
				// panel event is sent only once the shop man is ready.
				SetScrollVer( (GameCtrl.S.CurShopManID - 1) * 0.06f, delegate {
					if(GameCtrl.S.ui_ShopMan.IsReady == false) return;
					EventSystem.S.Send (EventID.OnShopManShowPanel);
				});
			});

			// The VIP icon appears once factory 3 of the current factory type reaches level 15.
			if( (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE && GameData.data.FruitData.GetFruitsFactoryData(3).lv >= 15)
				|| (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE && GameData.data.CoffeeData.GetCoffeeFactoryData(3).lv >= 15))
			{
				TitleIconBtnList[0].gameObject.SetActive(true);
			}

			TitleIconBtnList[0].transform.GetChild(1).gameObject.SetActive(!GameData.data.isBuyVIP);
			TitleIconBtnList[2].transform.GetChild(1).gameObject.SetActive( GameData.data.wheelData.lastSpinTimeString == "-1" );

			// The wheel red dot shows only once the level-up tip is done, while a spin is free.
			TitleIconBtnList[2].transform.GetChild(1).gameObject.SetActive( GameData.data.Tips_AddLevelUp && GameData.data.wheelData.lastSpinTimeString == "-1" );


			// The sound icon sprite is chosen from the music flag before the lines below switch
			// audio on.
			string soundSpiteName = AudioMgr.S.isMusicEnable ? "titleicon_6" : "titleicon_7";
			TitleIconBtnList[3].transform.GetChild (0).GetComponent<Image> ().sprite = m_ResLoader.FindSprite ("TitleIconSpritesData", soundSpiteName);


			TitleIconBtnList [1].GetComponent<Image> ().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite ("LanguagePanelSpritesData", "GamingPanel_Order_" + GameplayMgr.S.LanguageID);

			TitleIconBtnList [2].GetComponent<Image> ().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite ("LanguagePanelSpritesData", "GamingPanel_Wheel_" + GameplayMgr.S.LanguageID);

			TitleIconBtnList [3].GetComponent<Image> ().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite ("LanguagePanelSpritesData", "GamingPanel_Sound_" + GameplayMgr.S.LanguageID);
			TitleIconBtnList [4].GetComponent<Image> ().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite ("LanguagePanelSpritesData", "GamingPanel_Map_" + GameplayMgr.S.LanguageID);

			AudioMgr.S.isMusicEnable = true;
			AudioMgr.S.isSoundEnable = true;
			IsOpenBatteryPanel = false;
			// Loads the saved buff seconds; LastSaveTime starts at 0, so the first save happens on
			// the first eligible frame.
			DoubleTime = GameData.data.GetDoubleTime ();

			//初始化飞行猪
			PigData = new data_FlyPig ();
			// False makes FlyPig wait PigFlyFirstCD for the first pig; ShowPig sets it true so
			// later pigs use PigFlyCD.
			PigData.IsPigFirstTimes = false;
			this.Pig.onClick.AddListener (OpenPigPanel);

			// Stored so a tapped pig can be snapped back to where its flight starts.
			PigData.PigStartPos = Pig.GetComponent<RectTransform> ().localPosition;

			if (Pig.gameObject.activeInHierarchy) {
				Pig.gameObject.SetActive (false);
			}

			//底部按钮红点初始化

			for (int i = 0; i < BelowButtonList.Count - 1; ++i)
			{
				// The loop stops one short, so with four buttons the battery button gets no
				// RedPoint checker; each checker receives its button index and 3.
				BelowButtonList [i].transform.GetChild (1).GetComponent<RedPoint> ().StartChecker (i, 3);
			}


			BigInteger coinBigInteger = new BigInteger (GameData.data.GetCoin (GameCtrl.S.FactoryCoin));
			this.TitelTextList[0].text = StringHelper.FormatBigMoney (coinBigInteger);
			this.TitelTextList[1].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryDiamond).Count));
			this.TitelTextList[2].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryMedal).Count));
			this.txt_Value.text = StringHelper.FormatBigMoney (GameCtrl.S.GetRewardPerMin ())+"/m";

			isSellRedPoint = false;

			//每1.5s检查是否满足售卖红点的条件，满足就将isSellRedPoint置为true
			Timer_CheckSellRedPoint_ID = Timer.S.Post2Scale (CheckSellRedPoint, 1.5f, -1);

			// Without in-app purchase the store button and VIP icon are hidden and every title
			// icon moves up 135 units to fill the gap.
			if (!UnityExtensions.InAppPurchase_Enable ()) {
				TitelButtonList [1].gameObject.SetActive (false);
				TitleIconBtnList[0].gameObject.SetActive (false);
				for (int i = 0; i < TitleIconBtnList.Count; ++i)
				{
					RectTransform rect = TitleIconBtnList [i].GetComponent<RectTransform> ();
					rect.localPosition += new Vector3 (0, 135, 0);
				}
			}

			// Sending 0 keeps the shop man icon gray until a later "1" arrives.
			EventSystem.S.Send (EventID.FreshShopManColor, 0);
		}

		public	RectTransform	GetRectRoot()
		{
			return	FactoryRoot;
		}



		public	List<Button>	GetTitleIconList()
		{
			return TitleIconBtnList;
		}

		/// <summary>
		/// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop
		/// walks the children by index, including the End marker added by Init.
		/// </summary>
		public	void	Clear()
		{
			for (int i = 0; i < FactoryRoot.transform.childCount; ++i) {
				Destroy (FactoryRoot.transform.GetChild (i).gameObject);
			}

			Timer.S.Cancel (Timer_CheckSellRedPoint_ID);

			// A fresh PigData drops the learned cooldown and first-flight state, so the next pig
			// waits PigFlyFirstCD again.
			PigData = new data_FlyPig ();
			PigData.IsPigFirstTimes = false;

			PigData.PigStartPos = Pig.GetComponent<RectTransform> ().localPosition;

			if (Pig.gameObject.activeInHierarchy) {
				Pig.gameObject.SetActive (false);
			}


			BigInteger coinBigInteger = new BigInteger (GameData.data.GetCoin (GameCtrl.S.FactoryCoin));
			this.TitelTextList[0].text = StringHelper.FormatBigMoney (coinBigInteger);
			this.TitelTextList[1].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryDiamond).Count));
			this.TitelTextList[2].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryMedal).Count));
			this.txt_Value.text = StringHelper.FormatBigMoney (GameCtrl.S.GetRewardPerMin ())+"/m";
		}

		/// <summary>
		/// GridLayoutGroup does the placement, so each view only needs zeroed local position and
		/// rotation and unit scale.
		/// </summary>
		public	void	Init (List<UI_Factory> FactoryList)
		{
			for (int i = 0; i < FactoryList.Count; ++i)
			{
				FactoryList[i].m_RectTransform.SetParent (FactoryRoot);
				FactoryList [i].m_RectTransform.localPosition = Vector3.zero;
				FactoryList [i].m_RectTransform.localRotation = Quaternion.Euler (Vector3.zero);

				float scale = 1f;

				// Negative vertical spacing makes grid rows overlap by 51.44 units.
				FactoryRoot.transform.GetComponent<GridLayoutGroup> ().spacing = new Vector2 (40, -51.44f);

				FactoryList [i].m_RectTransform.localScale = Vector3.one * scale;
			}

			// The End object is parented after all factories, so it sits last in grid order.
			GameObject prefab = UnityExtensions.LoadRes ("End");
			prefab.GetComponent<RectTransform> ().SetParent (FactoryRoot);

			prefab.GetComponent<RectTransform> ().localScale = Vector3.one;
			prefab.GetComponent<RectTransform> ().localPosition = Vector3.zero;

			//每1.5s检查是否满足售卖红点的条件，满足就将isSellRedPoint置为true
			isSellRedPoint = false;
			Timer.S.Cancel (Timer_CheckSellRedPoint_ID);
			Timer_CheckSellRedPoint_ID = Timer.S.Post2Scale (CheckSellRedPoint, 1.5f, -1);
			EventSystem.S.Send (EventID.FreshShopManColor, 0);
		}

		/// <summary>
		/// 飘出金币的消息回调
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="param">Parameter.</param>
		void OnAddCoinsEffect(int key, params object[] param)
		{
			if (param.Length < 2)
				return;

			bool UseZeroNumber = true;
			if (param.Length > 2)
				UseZeroNumber = Convert.ToBoolean (param [2].ToString ());

			Transform root = FloatImgParent;
			if (param.Length > 3)
				root = param [3] as Transform;

			// The start position comes from header text (type % 4) - 1, e.g. type 1 floats from
			// TitelTextList[0], the coin text.
			GameExtensions.FloatImg ((int)param [0], root, TitelTextList [(int)param [0] % 4 - 1].transform.position, new BigInteger (param [1].ToString ()), UseZeroNumber);
		}
		#region 注册事件

		protected override void OnPanelOpen (params object[] args)
		{
			if(args != null)
			{
				// A null args array keeps the current FactoryList.
				FactoryList = args [0] as List<UI_Factory>;
			}

			Init (FactoryList);
		}


		private	void	OpenAdditivePanel()
		{
			UIMgr.S.OpenPanel(UIID.AdditivePanel);
		}

		private	void	OpenBatteryPanel()
		{
			// Saves the live countdown first so the battery panel reads the current value; the
			// flag then pauses periodic saves.
			GameData.data.SetDoubleTime((int)DoubleTime);
			UIMgr.S.OpenTopPanel(UIID.BatteryPanel);
			IsOpenBatteryPanel = true;
		}

		private	void	OpenAchievementPanel()
		{
			UIMgr.S.OpenTopPanel(UIID.AchievementPanel);
			EventSystem.S.Send(EventID.OnChooseGameBotton,1);
		}

		private	void	OpenSellPanel()
		{
			UIMgr.S.OpenTopPanel(UIID.SellPanel);
			// isSellRedPoint stays true, so CheckSellRedPoint will not show the dot again until
			// SetIsSellRedPoint clears it.
			this.BelowButtonList [2].transform.GetChild (1).gameObject.SetActive (false);
		}

		private	void	FreshBatteryData(int key, object[] param)
		{
			// Reloads the buff seconds the battery panel may have changed and restarts the
			// one-second save interval.
			DoubleTime = GameData.data.GetDoubleTime ();
			LastSaveTime = Time.time;
			IsOpenBatteryPanel = false;
		}

		public	RectTransform	GetBattleRect(int index)
		{
			return this.BelowButtonList [index].GetComponent<RectTransform> ();
		}

		private	void	OnFruitsFactoryFresh(int key, params object[] param)
		{
			this.txt_Value.text = StringHelper.FormatBigMoney (GameCtrl.S.GetRewardPerMin ())+"/m";
		}

		private	void	FreshCoins()
		{
			// Refresh is skipped while gameplay updates are paused; LastFreshCoinsTime then stays
			// old, so the next event refreshes at once.
			if(GameCtrl.S.IsCanUpdate == false)
				return;

			LastFreshCoinsTime = Time.time;


			string curcoinString = GameData.data.GetCoin (GameCtrl.S.FactoryCoin);
			BigInteger coinBigInteger = new BigInteger (curcoinString);
			this.TitelTextList[0].text = StringHelper.FormatBigMoney (coinBigInteger);
			this.TitelTextList[1].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryDiamond).Count));
			this.TitelTextList[2].text = StringHelper.FormatBigMoney (new BigInteger(GameData.data.CoinData.GetAllTypeCoinData (GameCtrl.S.FactoryMedal).Count));

			#region 红点相关
			// The additive button's red dot follows whether GetNextAdditiveData reports an
			// available upgrade.
			if (GameData.data.GetNextAdditiveData (GameCtrl.S.FactoryType))
			{
				if (BelowButtonList != null && BelowButtonList [0].gameObject != null)
					this.BelowButtonList [0].transform.GetChild (1).gameObject.SetActive (true);
			}
			else
			{
				if (BelowButtonList != null && BelowButtonList [0].gameObject != null)
					this.BelowButtonList [0].transform.GetChild (1).gameObject.SetActive (false);
			}
			#endregion 

			for (int i = 0; i < FactoryList.Count; ++i)
			{
				FactoryList [i].uiFactoryData = GameCtrl.S.GetUIData (FactoryList[i].DataIndex,FactoryList[i].CurLevel,GameCtrl.S.FactoryType);

				// Locked factories check whether coins cover unlocking; unlocked ones check their
				// upgrade cost.
				if( (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE && !GameData.data.FruitData.GetFruitsFactoryData(i+1).unlock)
					|| (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE && !GameData.data.CoffeeData.GetCoffeeFactoryData(i+1).unlock))
				{
					FactoryList [i].CheckCoinUnlock();
				}
				else
				{
					FactoryList [i].CheckUpCost ();
				}
			}

			//金币到了就提示解锁果汁坊
			if(GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE && !GameData.data.Tips_UnlockNewJuiceBox && GameData.data.Tips_AddLevelUp  && GameCtrl.S.UnlockJuiceBox == null)
			{
				if(GameData.data.FruitData.GetFruitsFactoryData(2).unlock)
				{
					GameData.data.SetTips_UnlockNewJuiceBox_Ture();
				}
				else if(coinBigInteger >= 1000+4*29)
				{
					// Runs when factory 2's unlock is tapped: marks the tip done, advances the
					// guide to step 2, detaches CheckTips and clears itself.
					GameCtrl.S.UnlockJuiceBox = delegate{
					
						GameData.data.SetTips_UnlockNewJuiceBox_Ture();
						if(MyGuideMgr.S.MyGuideDel != null)
						{
							MyGuideMgr.S.MyGuideDel.Invoke(2);
						}
						GameCtrl.S.FactoryList[1].UnlockOBJ.GetComponent<Button>().onClick.RemoveListener(GameCtrl.S.CheckTips);

						GameCtrl.S.UnlockJuiceBox = null;
					};

					// Earlier tutorial hooks are cleared and CheckTips moves from factory 0's
					// buttons to factory 1's unlock button before the tip is shown there.
					GameCtrl.S.FastTapTips = null;
					GameCtrl.S.Step2 = null;
					GameCtrl.S.TapLevelUp = null;
					GameCtrl.S.FactoryList[0].m_MachineBox.m_RectTransform.GetChild(0).GetComponent<Button>().onClick.RemoveListener(GameCtrl.S.CheckTips);
					GameCtrl.S.FactoryList[0].LevelUpBtn.onClick.RemoveListener(GameCtrl.S.CheckTips);

					GameCtrl.S.FactoryList[1].UnlockOBJ.GetComponent<Button>().onClick.AddListener(GameCtrl.S.CheckTips);

					GameCtrl.S.ShowTips(GameCtrl.S.FactoryList[1].UnlockOBJ.GetComponent<RectTransform>(), new Vector3(80,0,0), 4);
				}
			}
		}

		private	void	OnFreshCoins(int key, params object[] param)
		{
			EventSystem.S.Send(EventID.OnFreshJuiceManPanel);

			if(ContineTapPF != null)
			{
				ContineTapPF.StopUpdate();
				ContineTapPF = null;
			}

			// Each event replaces the pending process, whose completion callback calls FreshCoins,
			// so a burst of events still ends with a refresh.
			ContineTapPF = new ProcessFunction(0, 0, 1f, 0.2f, delegate {
			},delegate {
				FreshCoins();
			});

			// Once more than 0.1 s has passed since the last refresh, it refreshes now and the
			// pending process is dropped.
			if(Time.time - LastFreshCoinsTime > 0.1f)
			{
				FreshCoins();
				if(ContineTapPF != null)
				{
					ContineTapPF.StopUpdate();
					ContineTapPF = null;
				}
			}

		}
			

		/// <summary>
		/// Listeners accumulate: each call adds one more on the given bottom button and none are
		/// removed.
		/// </summary>
		public	void	SetEvent(function func, int index)
		{
			this.BelowButtonList [index].onClick.AddListener (delegate {
				func();
			});
		}
		#endregion 

		void Update()
		{
			if (GameCtrl.S.IsCanUpdate == false)
				return;
			CheckDoubleTime ();

			CheckSellPanelGuid ();

			if (GameData.data.CanShowPig && !GameCtrl.S.flag_ship) {
				FlyPig ();
			}

			if (Input.GetKeyDown (KeyCode.V)) {
				GameData.data.AddCoin (new BigInteger(10000000000000000),GameCtrl.S.FactoryCoin,true);
			}
		}




		/// <summary>
		/// Freshes the shop man color.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="param">Parameter.</param>
		private	void	FreshShopManColor(int key, params object[] param)
		{
			// param[0] "1" turns the icon white and enables the click handler; any other value
			// turns it gray.
			string b = param [0].ToString ();
			if (TitleIconBtnList.Count < 1 || TitleIconBtnList [1] == null) {
				return;
			}

			TitleIconBtnList [1].transform.GetChild( 0).GetComponent<Image> ().color = b == "1" ? Color.white : Color.gray;

		}

		/// <summary>
		/// A LastSellPanel stamp of 0 means idle; otherwise after 2 s the target is half the next
		/// sell tier's revenueRate. If it is met in the juice factory with no WelcomePanel, the
		/// sell button gets a listener that marks the tip done, the guide opens and the stamp is
		/// zeroed; otherwise the stamp is rearmed for another 2 s.
		/// </summary>
		private	void	CheckSellPanelGuid()
		{
			//超过2s按键未弹出的话，就说明达到了UI显示条件，弹出提示
			if (GameCtrl.S.GetTimeChecker () [TimeCheck.LastSellPanel] != 0
				&& Time.time - GameCtrl.S.GetTimeChecker () [TimeCheck.LastSellPanel] > 2 && !GameData.data.Tips_SellPanel)
			{
				BigInteger Cur = GameCtrl.S.GetRewardPerMin ();
				BigInteger Target = new BigInteger();

				// The sell count is kept as a coin string; count 0 reads TDSellTable row 1.
				Target = new BigInteger( TDSellTable.GetData (int.Parse(GameData.data.GetCoin (GameCtrl.S.FactorySellCount))+1).revenueRate) / new BigInteger("2");

				WelcomePanel panel = UIMgr.S.FindPanel (UIID.WelcomePanel) as WelcomePanel;


				if (Cur >= Target && panel == null
					&& GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE) {
					SetEvent (delegate {
						if(!GameData.data.Tips_SellPanel && Cur >= Target && panel == null)
						{
							GameData.data.SetTips_SellPanel_Ture();
							GameCtrl.S.GetTimeChecker () [TimeCheck.LastSellPanel] = Time.time;
						}
					}, 2);
					//新手教程打开售卖指引
					UIMgr.S.OpenTopPanel (UIID.SellPointPanel);
					GameCtrl.S.GetTimeChecker () [TimeCheck.LastSellPanel] = 0;
				} else {
					GameCtrl.S.GetTimeChecker () [TimeCheck.LastSellPanel] = Time.time;
				}
			}
		}
			
		private	void	OpenPigPanel()
		{
			if (GameCtrl.S.flag_ship) {
				// Under flag_ship, the pig resets with a 30 s delay and pays out
				// GetRewardPerSecond * 200. The normal path below then runs as well and replaces
				// LastFlyPigTimes.
				PigData.FlyPF.StopUpdatef ();
				Pig.GetComponent<RectTransform> ().localPosition = PigData.PigStartPos;
				Pig.GetComponent<Animator> ().Play ("Empty", 0);
				PigData.LastFlyPigTimes = Time.time + 30;
				EventSystem.S.Send (EventID.OnAddCoinsEffect, GameCtrl.S.FactoryCoin, GameCtrl.S.GetRewardPerSecond () * 100 * 2);
			}


			// Counts the tap in both statistics stores.
			GameData.data.statisticsData.AddFly_ClickCount ();
			SingleStatisticsDataMgr.S.AddFlyPig_ClickCount ();

			//飞行猪
			PigData.FlyPF.StopUpdatef ();
			Pig.GetComponent<RectTransform> ().localPosition = PigData.PigStartPos;
			Pig.GetComponent<Animator> ().Play ("Empty", 0);
			// FlyPig measures elapsed time from this stamp against PigFlyCD again, so with a 20 s
			// cooldown no new pig passes the time check for 40 s unless FreshPigEvent resets the
			// stamp.
			PigData.LastFlyPigTimes = Time.time + PigData.PigFlyCD;
			UIMgr.S.OpenTopPanel (UIID.PigCoinPanel);

		}

		private	void	FreshPigEvent(int key, object[] param)
		{
			// A true param[0] means the pig was tapped and shortens the cooldown; false lengthens
			// it.
			if(Convert.ToBoolean( param[0] ))
			{
				AddPigTapCount();
			}
			else
			{
				AddPigNoTapCount();
			}
			Pig.GetComponent<Animator>().Play("Empty", 0);
			PigData.LastFlyPigTimes = Time.time;
			PigData.FlyPF = null;
			if (Pig.gameObject.activeInHierarchy) {
				Pig.gameObject.SetActive (false);
			}

		}

		private	void	FlyPig()
		{
			// The first pig waits PigFlyFirstCD and later ones PigFlyCD; both need factory 0 at
			// level 5 or more and no flight already running.
			if (PigData.IsPigFirstTimes == false) {
				if (Time.time - PigData.LastFlyPigTimes > PigData.PigFlyFirstCD
					&& GameCtrl.S.FactoryList [0].CurLevel >= 5
					&& PigData.FlyPF == null)
				{
					ShowPig ();
				}
			} else {
				if (Time.time - PigData.LastFlyPigTimes > PigData.PigFlyCD
					&& GameCtrl.S.FactoryList [0].CurLevel >= 5
					&& PigData.FlyPF == null) {
					ShowPig ();
				}
			}
		}

		private	void	ShowPig()
		{
			PigData.IsPigFirstTimes = true;
			AudioMgr.S.PlaySound ("s_PigShow");
			GameData.data.statisticsData.AddFlyPig_AppearCount ();
			// The update callback scrubs the "Fly" animation with progress a; completion means the
			// pig was not tapped, so the cooldown grows.
			PigData.FlyPF = new ProcessFunction (0f, 0f, 1f, PigData.PigFlyDur, delegate(float a) {
				if(!Pig.gameObject.activeInHierarchy){
					Pig.gameObject.SetActive(true);
				}
				Pig.GetComponent<Animator>().Play("Fly", 0, a);
			},delegate {
				AddPigNoTapCount();

				Pig.GetComponent<Animator>().Play("Empty", 0);
				PigData.LastFlyPigTimes = Time.time;
				PigData.FlyPF = null;

				if(Pig.gameObject.activeInHierarchy){
					Pig.gameObject.SetActive(false);
				}
			});
		}

		private	void	AddPigNoTapCount()
		{
			PigData.NoTapPigTimes++;
			// The cooldown grows 5 s per missed pig, capped at 30, e.g. 28 becomes 30.
			PigData.PigFlyCD += 5;
			PigData.PigFlyCD = Mathf.Min (30, PigData.PigFlyCD);
		}

		private	void	AddPigTapCount()
		{
			// The cooldown shrinks 5 s per tap, floored at 15, e.g. 18 becomes 15.
			PigData.PigFlyCD -= 5;
			PigData.PigFlyCD = Mathf.Max (15, PigData.PigFlyCD);
		}

		private	void	CheckDoubleTime()
		{
			// Saves at most once per second, truncated to whole seconds, and only while the
			// battery panel is closed.
			if(!IsOpenBatteryPanel && Time.time - LastSaveTime > 1 && DoubleTime > 0)
			{
				int DoubleInt = (int)(DoubleTime);
				GameData.data.SetDoubleTime(DoubleInt);
				LastSaveTime = Time.time;
			}
				
			if (DoubleTime > 0) {
				this.BelowButtonList[3].transform.GetChild(2).gameObject.SetActive (true);
				this.BelowButtonList[3].transform.GetChild(3).gameObject.SetActive (true);
				// The battery fill is the remaining share of ConstValue.MaxDoubleTime.
				img_Battery.fillAmount = 1f * DoubleTime / (ConstValue.MaxDoubleTime);
				DoubleTime -= Time.deltaTime;
				if(DoubleTime <= 0)
				{
					DoubleTime = 0;
					this.TitelTextList[3].text = "00:00:00";
				}
				else
				{
					// E.g. 3725.4 s gives hour 1, minute 2, second 5, shown as "01:02:05".
					int hour = (int) (DoubleTime / 3600);
					int minute = (int)( (DoubleTime - hour * 3600)/60);
					int second = (int)( DoubleTime - hour * 3600 - minute * 60);
					this.TitelTextList[3].text = string.Format ("{0:D2}:{1:D2}:{2:D2}", hour,minute,second);
				}

			}
			else
			{
				// With no buff, child 3 stays shown and child 2 is hidden.
				if (!this.BelowButtonList[3].transform.GetChild(3).gameObject.activeInHierarchy) {
					this.BelowButtonList[3].transform.GetChild(3).gameObject.SetActive (true);
				}
				if (this.BelowButtonList[3].transform.GetChild(2).gameObject.activeInHierarchy) {
					this.BelowButtonList[3].transform.GetChild(2).gameObject.SetActive (false);
				}
			}
		}

		private	void	SetSound()
		{
			// The two flags flip separately; they stay in step because OnUIInit switches both on.
			AudioMgr.S.isMusicEnable = !AudioMgr.S.isMusicEnable;
			AudioMgr.S.isSoundEnable = !AudioMgr.S.isSoundEnable;
			string soundSpiteName = AudioMgr.S.isMusicEnable ? "titleicon_6" : "titleicon_7";
			TitleIconBtnList[3].transform.GetChild( 0).GetComponent<Image>().sprite = m_ResLoader.FindSprite("TitleIconSpritesData", soundSpiteName);
		}

		public	void	OnShowVipIcon()
		{
			this.TitleIconBtnList[0].gameObject.SetActive(UnityExtensions.InAppPurchase_Enable ());
		}

		public	void	OnVIPIconRedPoint()
		{
			TitleIconBtnList[0].transform.GetChild(1).gameObject.SetActive(false);
		}

		public	void	OnWheelRedPoint()
		{
			TitleIconBtnList[2].transform.GetChild(1).gameObject.SetActive(false);
		}

		public	void	ShowChangeIcon(int id)
		{
			// Stored for the shop man icon's click handler, which scrolls to this id.
			GameCtrl.S.CurShopManID = id;
			TitleIconBtnList[1].transform.GetChild(1).gameObject.SetActive(true);
		}

		public	void	CloseChangeIcon()
		{
			TitleIconBtnList[1].transform.GetChild(1).gameObject.SetActive(false);
		}

		public	void	SetScrollVer(float precent, Action act = null)
		{
			// Clamps to [0.001, 0.999] and inverts, since vertical normalized position 1 is the
			// top; e.g. 0.42 scrolls to 0.58.
			precent =Mathf.Min (0.999f, precent); 
			precent = Mathf.Max (0.001f, precent);

			m_ScrollRect.DoScrollVertical (1 - precent, 0.25f).OnComplete (delegate {
				
				if(act != null)
				{
					// The callback runs 0.3 s after the 0.25 s tween finishes.
					this.CallWithDelay(act, 0.3f);
				}
			});
		}

		/// <summary>
		/// 检查售卖按钮是否满足红点的条件
		/// </summary>
		/// <param name="a">a.</param>
		private void CheckSellRedPoint(int a)
		{
			if (isSellRedPoint)
				return;

			BigInteger Cur = GameCtrl.S.GetRewardPerMin ();
			BigInteger Target = new BigInteger(TDSellTable.GetData (int.Parse(GameData.data.GetCoin (GameCtrl.S.FactorySellCount))+1).revenueRate);
			if (Cur >= Target && BelowButtonList.Count > 2 && BelowButtonList [2].transform.gameObject != null) 
			{
				
				this.BelowButtonList [2].transform.GetChild(1).gameObject.SetActive (true);
				isSellRedPoint = true;
			}

		}

		public	void	SetIsSellRedPoint()
		{
			// Re-arms CheckSellRedPoint so the dot can be shown again.
			isSellRedPoint = false;
		}

		public	void	ShowCoffeeFive2Eight()
		{
			// Scrolls to 0.42, then opens the guide panel with argument 0.
			SetScrollVer (0.42f, delegate {

			UIMgr.S.OpenTopPanel(UIID.OffeeWordsGuidPanel, null, 0);
			});
		}

		public	RectTransform	GetMapBtnRec()
		{
			// This is the title button that opens ChangePanel.
			return TitelButtonList [3].GetComponent<RectTransform>();
		}

		public	void	CheckAchievementRedPoint()
		{
			// Hides the achievement red dot only if it is currently active.
			if(this.BelowButtonList [1].transform.GetChild (1).gameObject.activeSelf)
			{
				this.BelowButtonList [1].transform.GetChild (1).gameObject.SetActive (false);
			}
		}

		#region action
		protected override void OnClose ()
		{
			base.OnClose ();
			Log.e ("ContineTapPF.StopUpdatef");
			if(ContineTapPF != null)
			{
				ContineTapPF.StopUpdate();
				ContineTapPF = null;
			}
				
		}
		#endregion 
	}
}
