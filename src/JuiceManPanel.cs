/*
 * Shows the hire offer for one worker, passed as the first open argument, and lets the player pay
 * for it with coins or a rewarded ad. OnUIInit subscribes to the coin refresh event, opens the
 * mask panel and sets up two sprite loaders. OnPanelOpen picks a Spine figure and skin by factory
 * type and fills every label from the juice or coffee tables for the worker's next level. It then
 * hands off to First (level 0, coin only) or NoFirst (ad only, or ad plus coin, chosen by an A/B
 * flag). Either payment path hides the panel, calls Move2Pos on the worker and logs an analytics
 * event. The hide-complete hook closes the panel and the mask.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class JuiceManPanel : AbstractAnimPanel
	{

        [SerializeField]
        private Button btn_Back;
        [SerializeField]
        private Button btn_CostCoin;
        [SerializeField]
        private Button btn_WatchAD;

        [SerializeField]
        private Text Text_Profit;
        [SerializeField]
        private Text Text_Intrduction;
        BigInteger value;
        /// <summary>
        /// Assigned only in OnPanelOpen from args[0]. Every other method dereferences it, so it
        /// must be set before any button or event handler runs.
        /// </summary>
        UI_WorkerMan m_JuiceMan;
        [SerializeField]
        private GameObject Man;
        [SerializeField]
        private Spine.Unity.SkeletonGraphic Spine_Man;

        [SerializeField]
        private Text m_nametext;
        [SerializeField]
        private Text m_Fruit;
        [SerializeField]
        private Image m_FruitImg;
        [SerializeField]
        private Text m_Level;
        [SerializeField]
        private Image m_levelImg;

        bool IsFirst;

        /// <summary>
        /// Loader for the level-star sprites, while fruitLoader serves the factory icons. Both are
        /// allocated once in OnUIInit.
        /// </summary>
        ResLoader m_resloader;
        private ResLoader fruitLoader;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // Unsubscribed in OnClose and also right after a successful ad reward.
            EventSystem.S.Register(EventID.OnFreshJuiceManPanel, CheckCoin);
            // Paired with the CloseDependPanel call in OnPanelHideComplete.
            OpenDependPanel(EngineUI.MaskPanel);
            m_resloader = ResLoader.Allocate("JuiceManPanel");
            fruitLoader = ResLoader.Allocate("FactoryIcon");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Re-resolved on every open so the ad button sprite follows the current LanguageID.
            btn_WatchAD.GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "JuiceManPanel_AD_" + GameplayMgr.S.LanguageID);
        }

        /// <summary>
        /// Re-reads the current factory coin balance on each refresh event and turns the coin
        /// button white once it covers Cost. The gray state is only set by First and NoFirst.
        /// </summary>
        private void CheckCoin(int key, object[] param)
        {
            if (new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin)) >= m_JuiceMan.Cost)
                btn_CostCoin.gameObject.GetComponent<Image>().color = Color.white;
        }

        /// <summary>
        /// Does nothing when the balance is below Cost. Otherwise it deducts Cost, starts the hide
        /// animation, broadcasts OnCoinFresh so coin displays update, sends the worker to its post
        /// and logs source code 1.
        /// </summary>
        private void CostC()
        {
            if (new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin)) < m_JuiceMan.Cost)
                return;
            DataClassHandler<GameData>.data.CostCoin(m_JuiceMan.Cost, GameCtrl.S.FactoryCoin);
            Back();
            EventSystem.S.Send(EventID.OnCoinFresh);
            m_JuiceMan.Move2Pos();
            DataAnalysisMgr.S.CustomEvent("JuicemanClose", string.Format("{0},{1},{2}", m_JuiceMan.Index, m_JuiceMan.CurLevel, 1));
        }

        /// <summary>
        /// Needs the "Reward0" ad to be ready, and shows a floating message otherwise. No coins are
        /// spent on this path.
        /// </summary>
        private void WatchAD()
        {
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady == false)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
       
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    // A shown ad that does not grant its reward leaves the panel open and changes
                    // nothing.
                    if (isShowSuccess && isRewardSuccess)
                    {
                        // The mask is closed here at once, and again by OnPanelHideComplete once
                        // the hide animation ends.
                        CloseDependPanel(EngineUI.MaskPanel);
                        Back();
                        EventSystem.S.UnRegister(EventID.OnFreshJuiceManPanel, CheckCoin);
                        m_JuiceMan.Move2Pos();
                        // Source code 2 marks an ad hire, against 1 for coins and 5 for the panel
                        // opening.
                        DataAnalysisMgr.S.CustomEvent("JuicemanClose", string.Format("{0},{1},{2}", m_JuiceMan.Index, m_JuiceMan.CurLevel, 2));
                        DataAnalysisMgr.S.CustomEvent("MediaBuy_FreeHire", "0");
                    }
                })
                .SetRewardID("Reward0")
                .SetPlacementID(AdDefine.AD_TAG_JUICEMANPANEL)
                .Show("JuiceManPanel");
        }

        /// <summary>
        /// Only starts the hide animation. The panel is actually closed later, in
        /// OnPanelHideComplete.
        /// </summary>
        void Back()
        {
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            CloseDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // When args is null, m_JuiceMan keeps the worker from the previous open.
            if (args != null) m_JuiceMan = args[0] as UI_WorkerMan;
            // The child index equals FactoryType, so Man's children must be ordered by factory
            // type.
            Spine_Man = Man.transform.GetChild(GameCtrl.S.FactoryType).GetComponent<Spine.Unity.SkeletonGraphic>();
            Spine_Man.transform.gameObject.SetActive(true);
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                // The skin name is the table's juiceManID followed by the next level number. For
                // example, ID "a" with NextLevel 2 gives skin "a2".
                Spine_Man.initialSkinName = TDFruitsTable.GetData(m_JuiceMan.Index).juiceManID + m_JuiceMan.NextLevel.ToString();
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                Spine_Man.initialSkinName = TDCoffeeTable.GetData(m_JuiceMan.Index).juiceManID + m_JuiceMan.NextLevel.ToString();
            }
            // Reinitializing with overwrite makes the new initialSkinName take effect before the
            // animation is set.
            Spine_Man.Initialize(true);
            Spine_Man.AnimationState.SetAnimation(0, "cut", true);
            // A worker at level 0 gets the coin-only offer; any other level goes through the A/B
            // branch in NoFirst.
            if (m_JuiceMan.CurLevel == 0)
                First();
            else
                NoFirst();
            // If IsAutoBack is set, closing the offer also makes the worker leave.
            btn_Back.onClick.AddListener(() =>
            {
                Back();
                if(m_JuiceMan.IsAutoBack)
                {
                    m_JuiceMan.Leave();
                }
            });//返回按钮
            DataAnalysisMgr.S.CustomEvent("JuicemanClose", string.Format("{0},{1},{2}", m_JuiceMan.Index, m_JuiceMan.CurLevel, 5));

            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                // Profit is read from the worker table row for NextLevel, not for the current
                // level.
                Text_Profit.text = TDLanguageTable.Get("Profit_x") + TDJuiceManTable.GetData(m_JuiceMan.NextLevel).revenueRate;
                Text_Intrduction.text = TDLanguageTable.Get("JuiceManEmploy" + m_JuiceMan.NextLevel);
                // The key is built from Index, a literal 0 and NextLevel. For example, Index 3 and
                // NextLevel 2 give "WorkerName302".
                m_nametext.text = TDLanguageTable.Get(string.Format("WorkerName{0}0{1}", m_JuiceMan.Index, m_JuiceMan.NextLevel));
                m_FruitImg.sprite = GameExtensions.FindSprite(fruitLoader, "FactoryIconSpritesData", string.Format("FruitsIcon{0}", m_JuiceMan.Index));
                m_Fruit.text = TDLanguageTable.Get(TDFruitsTable.GetData(m_JuiceMan.Index).refer);
                // GetJuiceLevel returns a language key ("Apprentice", "Expert" or "Master"), which
                // is then localized.
                m_Level.text = TDLanguageTable.Get(GetJuiceLevel(m_JuiceMan.NextLevel));
                m_Level.color = GetTextColor(m_JuiceMan.NextLevel);
                // The star sprite name ends in the next level number, for example
                // "jucieman_levelstar2".
                m_levelImg.sprite = GameExtensions.FindSprite(m_resloader, "_JuiceManPanelSpritesData", string.Format("jucieman_levelstar{0}", m_JuiceMan.NextLevel));
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                Text_Profit.text = TDLanguageTable.Get("Profit_x") + TDCoffeeManTable.GetData(m_JuiceMan.NextLevel).revenueRate;
                Text_Intrduction.text = TDLanguageTable.Get("CoffeeManEmploy" + m_JuiceMan.NextLevel);
                m_nametext.text = TDLanguageTable.Get(string.Format("CoffeeWorkerName{0}0{1}", m_JuiceMan.Index, m_JuiceMan.NextLevel));
                m_FruitImg.sprite = GameExtensions.FindSprite(fruitLoader, "FactoryIconSpritesData", string.Format("CoffeeIcon{0}", m_JuiceMan.Index));
                m_Fruit.text = TDLanguageTable.Get(TDCoffeeTable.GetData(m_JuiceMan.Index).refer);
                m_Level.text = TDLanguageTable.Get(GetJuiceLevel(m_JuiceMan.NextLevel));
                m_Level.color = GetTextColor(m_JuiceMan.NextLevel);
                m_levelImg.sprite = GameExtensions.FindSprite(m_resloader, "_JuiceManPanelSpritesData", string.Format("jucieman_levelstar{0}", m_JuiceMan.NextLevel));
            }
        }

        /// <summary>
        /// Shows only the coin button, labelled "$" plus the formatted Cost. The button is gray
        /// when the balance falls short and white otherwise.
        /// </summary>
        void First()
        {
            IsFirst = true;
            btn_WatchAD.gameObject.SetActive(false);
            btn_CostCoin.gameObject.SetActive(true);
            btn_CostCoin.onClick.AddListener(CostC);//开销
            btn_CostCoin.transform.GetChild(0).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(m_JuiceMan.Cost);
            BigInteger CurCoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            if (CurCoin < m_JuiceMan.Cost)
                btn_CostCoin.gameObject.GetComponent<Image>().color = Color.gray;
            else
                btn_CostCoin.gameObject.GetComponent<Image>().color = Color.white;
        }

        /// <summary>
        /// When the A/B flag is true, only the ad button is shown, centred. Otherwise both buttons
        /// are shown side by side and Cost is replaced with a value from the table.
        /// </summary>
        void NoFirst()
        {
            if(GameplayMgr.S.GetABTest_hire_man_cost())//测试1：看广告无消耗
            {
                IsFirst = false;
                btn_CostCoin.gameObject.SetActive(false);
                btn_WatchAD.gameObject.SetActive(true);
                btn_WatchAD.onClick.AddListener(WatchAD);//看广告
                btn_WatchAD.GetComponent<RectTransform>().localPosition = new Vector3(0, -256.9f, 0);
            }
            else//测试2：看广告有消耗
            {
                IsFirst = false;
                btn_CostCoin.gameObject.SetActive(true);
                btn_WatchAD.gameObject.SetActive(true);
                btn_WatchAD.onClick.AddListener(WatchAD);//看广告
                btn_CostCoin.onClick.AddListener(CostC);//开销
                btn_CostCoin.GetComponent<RectTransform>().localPosition = new Vector3(163, -256.9f, 0);
                BigInteger CurCoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
                string cost = null;
                // For levels 2 and 3, Cost becomes the third ';'-separated field of the level's
                // unlock requirement B string. For example, "x;y;500" gives 500. Other levels keep
                // the Cost already on the worker.
                if (m_JuiceMan.NextLevel == 2)
                {
                    if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                    {
                        cost = TDFruitsTable.GetData(m_JuiceMan.Index).juiceMan2UnlockRequirementB.Split(';')[2];
                    }
                    else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                    {
                        cost = TDCoffeeTable.GetData(m_JuiceMan.Index).juiceMan2UnlockRequirementB.Split(';')[2];
                    }
                    m_JuiceMan.Cost = new BigInteger(cost);
                }
                else if (m_JuiceMan.NextLevel == 3)
                {
                    if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                    {
                        cost = TDFruitsTable.GetData(m_JuiceMan.Index).juiceMan3UnlockRequirementB.Split(';')[2];
                    }
                    else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                    {
                        cost = TDCoffeeTable.GetData(m_JuiceMan.Index).juiceMan3UnlockRequirementB.Split(';')[2];
                    }
                    m_JuiceMan.Cost = new BigInteger(cost);
                }
                // The label and the gray or white tint are set after the Cost override so that
                // both reflect the table value.
                btn_CostCoin.transform.GetChild(0).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(m_JuiceMan.Cost);
                if (CurCoin < m_JuiceMan.Cost)
                    btn_CostCoin.gameObject.GetComponent<Image>().color = Color.gray;
                else
                    btn_CostCoin.gameObject.GetComponent<Image>().color = Color.white;
            }
            
        }
       

        /// <summary>
        /// Ends the coin refresh subscription made in OnUIInit.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            EventSystem.S.UnRegister(EventID.OnFreshJuiceManPanel, CheckCoin);
        }

        /// <summary>
        /// Levels 1 to 3 each map to a fixed RGB color, and any other level falls back to white.
        /// </summary>
        Color GetTextColor(int level)
        {
            switch (level)
            {
                case 1:
                    return new Color(0.43137255f, 0.8666667f, 0.10980392f);
                case 2:
                    return new Color(0.39607844f, 0.4627451f, 0.95686275f);
                case 3:
                    return new Color(0.95686275f, 0.39607844f, 0.41960785f);
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// Picks name1, name2 or name3 for the worker's Index from the coffee or juice name table,
        /// depending on factory type. Any other level returns "0". The result is null when the
        /// factory type is neither coffee nor juice.
        /// </summary>
        string GetJuiceName(int level)
        {
            string name = null;
            switch (level)
            {
                case 1:
                    {
                        if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                        {
                            name = TDCoffeemanNameTable.GetData(m_JuiceMan.Index).name1;
                        }
                        else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                        {
                            name = TDJuicemanNameTable.GetData(m_JuiceMan.Index).name1;
                        }
                    }
                    return name;
                case 2:
                    {
                        if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                        {
                            name = TDCoffeemanNameTable.GetData(m_JuiceMan.Index).name2;
                        }
                        else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                        {
                            name = TDJuicemanNameTable.GetData(m_JuiceMan.Index).name2;
                        }
                    }
                    return name;
                case 3:
                    {
                        if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                        {
                            name = TDCoffeemanNameTable.GetData(m_JuiceMan.Index).name3;
                        }
                        else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                        {
                            name = TDJuicemanNameTable.GetData(m_JuiceMan.Index).name3;
                        }
                    }
                    return name;
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Maps levels 1 to 3 to language-table keys and any other level to an empty string.
        /// </summary>
        string GetJuiceLevel(int level)
        {
            switch (level)
            {
                case 1:
                    return "Apprentice";
                case 2:
                    return "Expert";
                case 3:
                    return "Master";
                default:
                    return string.Empty;
            }
        }

    }
}
