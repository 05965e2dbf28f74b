/*
 * Runs one coffee production panel, from its locked overlay through levelling to the worker who
 * boosts income. The constructor reads the saved unlock flag and level, builds the unlock overlay
 * and, only for an unlocked panel, the level-up tips, machine box and worker. The level can rise
 * through coin-paid LevelUp, through the OnJuiceUpGrade event at the level 30 and 60 gates, or
 * through UnlockFactory. Each of these rewrites the same Tips texts and sends OnFreshMinValue.
 * Income is derived from table base values, the medal coin count, the additive multiplier and the
 * worker's revenue rate. CheckUpdate drives the machine box and the worker timer each tick, and
 * ClearFactory unregisters the handlers and destroys the root.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Qarth;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UI_Factory_Coffee : UI_Factory
    {
        private float LastAddTime = 0;

        /// <summary>
        /// Whole seconds to wait before offering the next worker. It is drawn with the int overload
        /// of Random.Range, so maxWorkerMan itself is never picked.
        /// </summary>
        private int NextWorkerManTime = 0;
        /// <summary>
        /// Time.time when the current worker wait started. JuiceManShow compares the elapsed time
        /// with NextWorkerManTime.
        /// </summary>
        private float LastJuiceManTime = 0;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="index">饮品索引</param>
        public UI_Factory_Coffee(int index, bool flag = false)
        {
            // DataIndex must be set first because every table and save lookup below uses it;
            // TDCoffeeTable.dataList is read with DataIndex - 1, so the index is 1-based.
            DataIndex = index;       // TD表的Index
            FactoryType = Define.FACTORY_TYPE_COFFEE;

            //监听果汁机升级
            EventSystem.S.Register(EventID.OnJuiceUpGrade, OnJuiceUpGrade);

            //监听果汁机升级按钮被点击
            EventSystem.S.Register(EventID.UnJuiceUpGrade, UnJuiceUpGrade);

            SpineSkinID = TDCoffeeTable.GetData(DataIndex).spineSkinID;

            IconAtlas = "CoffeeIcon";
            GlassCupAtlas = "GlassAndJuice";
            MashineName = "cafe_";
            // Three X offsets in each list. ResScale is applied later to the worker and person
            // spine objects.
            GlassPosX = new List<float>() { -94.3f, -94.1f, -75f };
            JuiceBoxPosX = new List<float>() { 67, 67, 87 };
            WaterAtlas = null;
            ResScale = 0.83f;

            // The root and its RectTransform must exist before InitRes, CreatRes and
            // InitWorkerMan, because they all parent their objects to m_RectTransform.
            m_Root = UnityExtensions.LoadRes("Factry_Profab");
            m_RectTransform = m_Root.GetComponent<RectTransform>();
            m_FactoryBGLoader = ResLoader.Allocate("FactoryBG");
            m_UnlockIconLoader = ResLoader.Allocate("AdditiveIcon");
            m_FactoryIconLoader = ResLoader.Allocate("FactoryIcon");

            // IsUnlock (the field used for runtime checks) and IsUnLock (set in InitData together
            // with IsCanUpdate) both start from the same saved flag.
            IsUnlock = DataClassHandler<GameData>.data.CoffeeData.GetCoffeeFactoryData(DataIndex).unlock;

            // For an unlocked panel, InitRes already calls CreatRes and through it InitWorkerMan,
            // so the InitWorkerMan call after it returns early on the non-null worker. For a
            // locked panel it returns early on IsUnlock.
            InitData(index);
            InitRes();
            InitWorkerMan();

            // Values are computed before OnUpdateUIReward, which returns early while Tips is null,
            // as on any locked panel.
            CheckMinValue();
            CheckSecondValue();
            OnUpdateUIReward();
            CheckUpCost();
            CheckCoinUnlock();

            EventSystem.S.Send(EventID.OnFreshMinValue);
        }


        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData(int index, bool flag = false)
        {
            //获取主界面数据
            IsUnLock = IsCanUpdate = DataClassHandler<GameData>.data.CoffeeData.GetCoffeeFactoryData(DataIndex).unlock;

#region         //取当前面板保存的等级
                
            // A saved level of 0 leaves the zero default below in place, so every income formula
            // in this class yields 0 until the first level is bought.
            CurLevel = DataClassHandler<GameData>.data.CoffeeData.GetCoffeeFactoryData(DataIndex).lv;

            // Example: DataIndex 3 reads dataList[2].
            UnlockCost = new BigInteger(TDCoffeeTable.dataList[DataIndex - 1].unlockCost);

            // The additive multiplier defaults to 1. It is replaced by the additive panel's
            // addValue only when that panel is unlocked and the level is above 0.
            addvalue = 1;

            uiFactoryData = new UIFactoryData() { UpCost = 0, GetValueMin = 0 };
            if (CurLevel > 0)
            {
                uiFactoryData = GameCtrl.S.GetUIData(index, CurLevel, Panel_Type.Coffee);
                addvalue = 1;
                if (DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(DataIndex).unlock)
                {
                    addvalue = DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(DataIndex).addValue;
                }
            }

#endregion

            // The background sprite is picked by name, e.g. "Coffee_4" for panel 4. SetNativeSize
            // then resizes the image to that sprite.
            m_Root.transform.GetChild(0).GetComponent<Image>().sprite = GameExtensions.FindSprite(m_FactoryBGLoader, "FactoryBGSpritesData", "Coffee_" + DataIndex);

            m_Root.transform.GetChild(0).GetComponent<Image>().SetNativeSize();

            m_Root.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 初始化资源
        /// </summary>
        private void InitRes()
        {
            // The overlay is built even for unlocked panels, because UnlockFactory plays its
            // curtain and RestFactory shows it again. Child 0 is the curtain, and child 1 holds
            // the name text, the cost text, the icon and the extra tip image.
            UnlockOBJ = UnityExtensions.LoadRes("Unlock");
            UnlockOBJ.GetComponent<RectTransform>().SetParent(m_RectTransform);
            UnlockOBJ.GetComponent<RectTransform>().localPosition = new Vector3(0, 24, 0);
            UnlockOBJ.GetComponent<RectTransform>().localScale = Vector3.one;
            UnlockOBJ.transform.GetComponent<Button>().onClick.AddListener(UnlockFactory);
            UnlockOBJ.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = TDLanguageTable.Get(TDCoffeeTable.GetData(DataIndex).name);

            UnlockOBJ.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Image>().sprite = GameExtensions.FindSprite(m_FactoryIconLoader, "FactoryIconSpritesData", string.Format("CoffeeIcon{0}", DataIndex));
            UnlockOBJ.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(UnlockCost);
            UnlockOBJ.transform.GetChild(1).GetChild(4).GetComponent<Image>().sprite = GameExtensions.FindSprite(GameplayMgr.S.m_LanguageLoader, "LanguagePanelSpritesData", "Unlock_BeerTips_" + GameplayMgr.S.LanguageID);
            // The extra tip image under child 4 is shown only on panel 8.
            UnlockOBJ.transform.GetChild(1).GetChild(4).gameObject.SetActive(DataIndex == 8);
            UnlockOBJ.SetActive(!IsUnLock);

            // The curtain starts on the closed "lm_jz" clip without looping; UnlockFactory later
            // switches it to "lm_open".
            Curtain = UnlockOBJ.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>();
            Curtain.AnimationState.SetAnimation(0, "lm_jz", false);
            Curtain.Initialize(true);

            // A locked panel stops here, so it has no Tips, machine box or worker until
            // UnlockFactory calls CreatRes.
            if (!IsUnlock)
            {
                return;
            }
            CreatRes();

        }

        /// <summary>
        /// 创建资源
        /// </summary>
        private void CreatRes()
        {
            // Tips children: 0/0 is the icon, 1 the upgrade cost, 2 the level, 3 the per-minute
            // income, 4 the machine-upgrade button and 5 the marker shown at level 90.
            Tips = UnityExtensions.LoadRes("Coffee_Tips");
            LevelUpBtn = Tips.GetComponent<Button>();
            LevelUpBtn.onClick.AddListener(LevelUp);
            Tips.GetComponent<RectTransform>().SetParent(m_RectTransform);
            Tips.GetComponent<RectTransform>().localPosition = new Vector3(197, -107f, 0);
            Tips.GetComponent<RectTransform>().localScale = Vector3.one;
            Tips.transform.GetChild(4).gameObject.GetComponent<Button>().onClick.AddListener(OpenUpgradeJuicePanel);

            // Levels 30 and 60 are gates: the level-up button stays disabled and the
            // machine-upgrade button is shown until OnJuiceUpGrade reverses this.
            if (CurLevel == 30 || CurLevel == 60)
            {
                Tips.GetComponent<Button>().enabled = false;
                Tips.transform.GetChild(4).gameObject.SetActive(true);
            }

            // At level 90 the background, cost and button are turned off and child 5 is shown
            // instead.
            if (CurLevel == 90)
            {
                Tips.GetComponent<Image>().enabled = false;
                Tips.transform.GetChild(1).gameObject.SetActive(false);
                Tips.GetComponent<Button>().enabled = false;
                Tips.transform.GetChild(5).gameObject.SetActive(true);
            }

            Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);

            Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;

            Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

            Tips.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = GameExtensions.FindSprite(m_FactoryIconLoader, "FactoryIconSpritesData", IconAtlas + DataIndex.ToString());

            CheckLevelDur();

            //创建果汁机
            if (m_MachineBox == null)
                m_MachineBox = new UI_MachineBox(this);

            // InitWorkerMan returns early unless IsUnlock is true, which is why UnlockFactory sets
            // IsUnlock before calling CreatRes.
            InitWorkerMan();

            m_MachineBox.CurLevel = GetAnimLevel();

            string animString = GetAnimString();

            // The last argument is true when the clip name contains an underscore; for example
            // "cafe_2_jz" splits into three parts.
            m_MachineBox.PlayAni(0, animString, animString.Split('_').Length > 1);

        }

        /// <summary>
        /// 初始化员工
        /// </summary>
        private void InitWorkerMan()
        {
            //创建员工
            if (!IsUnlock || m_WorkerMan != null)
                return;

            // The guard above makes repeated calls harmless: only an unlocked panel without a
            // worker gets past it.
            CoffeeManBaseData cData = DataClassHandler<GameData>.data.CoffeeManData.GetCoffeeManData(DataIndex);

            GameObject ob = UnityExtensions.LoadRes("CoffeeMan");
            m_WorkerMan = ob.GetComponent<UI_WorkerMan>();

            m_WorkerMan.m_WorkerMan = ob.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>();
            m_WorkerMan.name = DataIndex.ToString();
            m_WorkerMan.m_Rect.SetParent(m_RectTransform);
            // Moving the worker to the last sibling draws it above everything else already under
            // the panel.
            m_WorkerMan.transform.SetSiblingIndex(m_WorkerMan.transform.parent.childCount - 1);
            m_WorkerMan.Factory = this;

            m_WorkerMan.ResetPos();

            m_WorkerMan.CurLevel = cData.lv;
            // NextLevel is capped at 3: a saved level of 1 gives 2, and a saved level of 3 stays
            // 3.
            m_WorkerMan.NextLevel = Mathf.Min(3, cData.lv + 1);
            m_WorkerMan.Index = cData.id;
            m_WorkerMan.IsShow = false;

            m_WorkerMan.m_Rect.localScale = Vector3.one * ResScale;

            // A hired worker (level above 0) also gets a person spine with skin juiceManID
            // followed by the level. m_PersonBox must be assigned before PlayAni, which uses it.
            if (m_WorkerMan.CurLevel > 0)
            {
                m_WorkerMan.IsShowFruit = true;

                ob = UnityExtensions.LoadRes("PersonCoffeeMan");
                m_PersonBox = ob.GetComponent<Spine.Unity.SkeletonGraphic>();
                m_PersonBox.initialSkinName = TDCoffeeTable.GetData(DataIndex).juiceManID + (m_WorkerMan.CurLevel).ToString();
                m_PersonBox.Initialize(true);

                PlayAni(0, "cut", true);
                m_PersonBox.GetComponent<RectTransform>().SetParent(m_RectTransform);
                m_PersonBox.GetComponent<RectTransform>().localScale = Vector3.one * ResScale;
                m_PersonBox.GetComponent<RectTransform>().localPosition = new Vector3(-197f, -45f, 0);
                m_PersonBox.timeScale = 0.5f;
            }


            // Requirement strings are semicolon-separated: field 0 is the target machine index,
            // field 1 the required panel level and field 2 the cost. int.Parse throws when a field
            // is not numeric. Apart from panel 1, the first worker is offered at once if the panel
            // already meets field 1.
            if(DataIndex != 1 && !m_WorkerMan.IsShow && m_WorkerMan.CurLevel == 0 && CurLevel >= int.Parse(TDCoffeeTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[1]))
            {
                m_WorkerMan.Cost = new BigInteger(TDCoffeeTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[2]);
                m_WorkerMan.Init(this);
            }

            // Starts the first wait; JuiceManShow offers a worker only after it expires.
            NextWorkerManTime = UnityEngine.Random.Range(minWorkerMan, maxWorkerMan);
            LastJuiceManTime = Time.time;
        }


        /// <summary>
        /// 获取spine动画参数
        /// </summary>
        public override void GetAnimString_value()
        {
            // Stages by level: 1 up to 30, 2 from 31 to 60, and 3 above 60. For example, level 45
            // gives stage 2.
            int stage = 0;
            if (CurLevel <= 30)
            {
                stage = 1;
            }
            else if (CurLevel > 60)
            {
                stage = 3;
            }
            else
            {
                stage = 2;
            }
            // Without a hired worker the name is "cafe_<stage>_jz"; with one it is
            // "cafe_z_<stage>". At level 45 these are "cafe_2_jz" and "cafe_z_2".
            if (m_WorkerMan == null || m_WorkerMan.CurLevel <= 0)
            {
                AnimString = "cafe_" + stage + ((m_WorkerMan == null || m_WorkerMan.CurLevel <= 0) ? "_jz" : "");
            }
            else
            {
                AnimString = "cafe_z_" + stage;
            }
        }

        /// <summary>
        /// 升级
        /// </summary>
        private void LevelUp()
        {
            BigInteger curcoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));

            // The cost is read fresh for the current level, and the method returns silently when
            // the factory coins fall short.
            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel, Panel_Type.Coffee);

            if (curcoin < uiFactoryData.UpCost)
                return;

            AudioMgr.S.PlaySound("s_LeveUp_01");

            DataClassHandler<GameData>.data.CostCoin(uiFactoryData.UpCost, GameCtrl.S.FactoryCoin);

            // AddFactoryLv returns the new level. The UI data is then re-read so the Tips show the
            // next level's cost and income.
            CurLevel = DataClassHandler<GameData>.data.CoffeeData.AddFactoryLv(DataIndex);

            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel, Panel_Type.Coffee);

            m_MachineBox.ChangeJuiceRoadSpeed();

            Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);

            Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;

            Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

            CheckLevelDur();

            // Reaching 30 or 60 normally locks the button behind the machine upgrade. With
            // flag_ship or VIP the upgrade event is sent at once; its handler raises the level
            // again (e.g. 30 to 31), and the return skips the money effect and the worker check.
            if(CurLevel == 30 || CurLevel == 60)
            {
                if(GameCtrl.S.flag_ship)
                {
                    EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);
                    return;
                }

                if (DataClassHandler<GameData>.data.isBuyVIP)
                {
                    EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);

                    return;
                }

                Tips.GetComponent<Button>().enabled = false;
                Tips.transform.GetChild(4).gameObject.SetActive(true);
            }

            PlayMoneyEffect(LevelUpBtn.transform);

            if (CurLevel == 90)
            {
                Tips.GetComponent<Image>().enabled = false;
                Tips.transform.GetChild(1).gameObject.SetActive(false);
                Tips.GetComponent<Button>().enabled = false;
                Tips.transform.GetChild(5).gameObject.SetActive(true);

                PlayHOHOEffect(0);
            }

            // Once the level meets requirement field 1, the worker is created if missing. It is
            // offered unless the shop man is currently showing on this panel.
            if(CurLevel >= int.Parse(TDCoffeeTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[1]))
            {
                if(m_WorkerMan == null)
                {
                    InitWorkerMan();
                }

                if(!m_WorkerMan.IsShow && m_WorkerMan.CurLevel == 0 && GameCtrl.S.ui_ShopMan.IsShowTime != DataIndex)
                {
                    m_WorkerMan.Cost = new BigInteger(TDCoffeeTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[2]);
                    m_WorkerMan.Init(this);
                }
            }
            EventSystem.S.Send(EventID.OnFreshMinValue);
        }

        /// <summary>
        /// 果汁机升级
        /// </summary>
        private void OnJuiceUpGrade(int key, params object[] param)
        {
            // Every coffee panel registers this handler, and param[0] carries the panel index, so
            // only the matching panel acts.
            if(DataIndex == int.Parse(param[0].ToString()))
            {
                m_MachineBox.NextLevel(0);

                Timer.S.Post2Scale(PlayHOHOEffect, 1);

                DataClassHandler<GameData>.data.statisticsData.AddFactory_UpGrade();

                // The gate level is passed here by one more level, e.g. 60 to 61, so LevelUp no
                // longer hits the gate.
                CurLevel = DataClassHandler<GameData>.data.CoffeeData.AddFactoryLv(DataIndex);

                uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel, Panel_Type.Coffee);

                m_MachineBox.ChangeJuiceRoadSpeed();

                Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);

                Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;

                Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

                CheckLevelDur();

                // Reverses the gate set in LevelUp or CreatRes: hides the machine-upgrade button
                // and re-enables level-up.
                Tips.transform.GetChild(4).gameObject.SetActive(false);
                Tips.GetComponent<Button>().enabled = true;

                EventSystem.S.Send(EventID.OnFreshMinValue);
            }
        }

        /// <summary>
        /// 果汁机未升级
        /// </summary>
        private void UnJuiceUpGrade(int key, params object[] param)
        {
            // Shows the machine-upgrade button again for the matching panel only; level-up stays
            // disabled.
            if (DataIndex == int.Parse(param[0].ToString()))
            {
                Tips.transform.GetChild(4).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 开启果汁机升级面板
        /// </summary>
        private void OpenUpgradeJuicePanel()
        {
            AudioMgr.S.PlaySound("s_Button");

            // With flag_ship the upgrade panel is skipped and the upgrade is applied directly.
            if (GameCtrl.S.flag_ship)
            {
                EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);
                return;
            }
            // Integer division: level 30 gives 1 and level 60 gives 2.
            int NeedMedalLevel = (CurLevel + 1) / 30;

            UIMgr.S.OpenTopPanel(UIID.UpgradeJuiceBoxPanel, null, NeedMedalLevel, DataIndex);
        }

        /// <summary>
        /// 重制工厂
        /// </summary>
        public override void RestFactory()
        {
            // Re-reads saved level, unlock state and UI data, then rebuilds the machine box from
            // them.
            InitData(DataIndex);
            CheckSecondValue();
            if (m_MachineBox != null)
            {
                m_MachineBox.InitData(this);
                m_MachineBox.Reset();
            }
            // The overlay returns to its closed curtain and is moved to the top of the panel's
            // children.
            UnlockOBJ.SetActive(!IsUnLock);
            Curtain.AnimationState.SetAnimation(0, "lm_jz", false);
            UnlockOBJ.transform.GetChild(1).gameObject.SetActive(!IsUnLock);
            UnlockOBJ.gameObject.transform.SetSiblingIndex(m_RectTransform.childCount - 1);
            CheckCoinUnlock();
            CheckUpCost();
            // IsUnlock still holds the pre-reset state, while IsUnLock was just re-read by
            // InitData. A panel that was open gets its Tips restored and its worker and person
            // objects destroyed.
            if (IsUnlock)
            {
                Tips.GetComponent<Button>().enabled = true;
                Tips.GetComponent<Image>().enabled = true;
                Tips.transform.GetChild(1).gameObject.SetActive(true);
                Tips.transform.GetChild(4).gameObject.SetActive(false);
                Tips.transform.GetChild(5).gameObject.SetActive(false);

                Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);

                Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;

                Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

                CheckLevelDur();
                if (m_WorkerMan != null)
                {
                    m_WorkerMan.Reset(this);
                    GameObject.Destroy(m_WorkerMan.m_Rect.gameObject);
                    m_WorkerMan = null;
                }

                if (m_PersonBox != null)
                {
                    GameObject.Destroy(m_PersonBox.transform.gameObject);
                    m_PersonBox = null;
                }

                // If the save now says locked, Tips and the machine box are destroyed as well, and
                // IsUnlock is cleared so CreatRes runs again on the next unlock.
                if (!IsUnLock)
                {
                    GameObject.Destroy(Tips);
                    Tips = null;
                    if (m_MachineBox != null)
                    {
                        m_MachineBox.Reset();
                        m_MachineBox.m_Root.SetActive(IsUnLock);
                        GameObject.Destroy(m_MachineBox.m_Root);
                        m_MachineBox = null;
                    }

                    IsUnlock = false;
                }           
               
            }
            // Restarts the worker wait and refreshes the texts, then resets the additive coffee
            // data.
            FallBackWorkerMan();
            DataClassHandler<GameData>.data.AddtiveCoffeeData.ResetAddtiveCoffeeData();
        }

        /// <summary>
        /// 对员工播放动画
        /// </summary>
        private void PlayAni(int index, string name, bool loop)
        {
            // Requires m_PersonBox, which exists only after a hired worker was set up in
            // InitWorkerMan.
            m_PersonBox.AnimationState.SetAnimation(index, name, loop);
        }

        /// <summary>
        /// 解锁工厂
        /// </summary>
        public void UnlockFactory()
        {
            if(DataIndex == 13)
            {
                Log.e("IsUnlock  :" + IsUnlock);
            }
            // Already unlocked panels ignore the click, so a repeated tap cannot charge twice.
            if (IsUnlock)
                return;

            // The Count of the factory coin data is compared with UnlockCost, which is re-read
            // from the table here.
            BigInteger all = new BigInteger(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryCoin).Count);

            UnlockCost = new BigInteger(TDCoffeeTable.dataList[DataIndex - 1].unlockCost);
            if (DataIndex == 13)
            {
                Log.e("all  :" + all + "UnlockCost : " + UnlockCost);
            }
            if (all < UnlockCost)
            {
                return;
            }

            if (DataIndex >= 2)
            {
                // The event name offsets both indices by 16, e.g. panel 3 sends
                // "UnlockFruitLevel_19_18" with panel 2's level as its value.
                DataAnalysisMgr.S.CustomEvent(string.Format("UnlockFruitLevel_{0}_{1}", DataIndex + 16, DataIndex - 1 + 16), GameCtrl.S.GetLevel(DataIndex - 1).ToString());
            }

            AudioMgr.S.PlaySound("s_UnlockJuiceBox");
            PlayHOHOEffect(0);

            // Must come before CreatRes, whose InitWorkerMan call returns early while IsUnlock is
            // false.
            IsUnlock = true;

            if (DataIndex == 13)
            {
                Log.e("op");
            }

            DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(3);

            DataClassHandler<GameData>.data.CostCoin(UnlockCost, GameCtrl.S.FactoryCoin);

            DataClassHandler<GameData>.data.CoffeeData.UnlockFactory(DataIndex);

            // Persisting the unlock first and then calling AddFactoryLv gives the first level,
            // which drives the UI data read below.
            CurLevel = DataClassHandler<GameData>.data.CoffeeData.AddFactoryLv(DataIndex);

            Curtain.AnimationState.SetAnimation(0, "lm_open", false);
            UnlockOBJ.transform.GetChild(1).gameObject.SetActive(false);

            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel, Panel_Type.Coffee);

            CreatRes();

            // Moved to the top so the opening curtain draws over the newly created Tips and
            // machine box.
            UnlockOBJ.transform.SetSiblingIndex(UnlockOBJ.transform.parent.childCount - 1);
            m_MachineBox.Unlock();

            PlayMoneyEffect(UnlockOBJ.transform);

            // IsCanUpdate keeps the false value InitData gave a locked panel until the delayed
            // callback runs.
            EventSystem.S.Send(EventID.OnFreshMinValue);
            // As on the juice line, updates resume a second after the unlock.
            new ProcessFunction(1f, () => { IsCanUpdate = true; });
        }

        /// <summary>
        /// Ticks only when updates are allowed and the panel is unlocked, since the machine box
        /// exists only then.
        /// </summary>
        public override void CheckUpdate()
        {
            if (IsCanUpdate && IsUnlock)
            {
                m_MachineBox.CheckUpdate();

                if (m_WorkerMan != null)
                {
                    JuiceManShow();
                }
            }
        }

        /// <summary>
        /// 检查金币是否购买
        /// </summary>
        public override void CheckCoinUnlock()
        {
            // Switches the overlay panel between the "true" and "false" sprites depending on
            // whether factory coins cover UnlockCost.
            BigInteger curcoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            Color TextColor = Color.white;

            // The null checks only log and do not return, so a missing overlay still fails on the
            // first access below.
            if (UnlockOBJ == null)
            {
                Log.e("UnlockOBJ");
            }

            if (m_UnlockIconLoader == null)
            {
                Log.e("m_IconLoader");
            }

            if (curcoin < UnlockCost)
            {
                UnlockOBJ.transform.GetChild(1).GetComponent<Image>().sprite = GameExtensions.FindSprite(m_UnlockIconLoader, "AdditiveIconSpritesData", "false");
            }
            else
            {
                UnlockOBJ.transform.GetChild(1).GetComponent<Image>().sprite = GameExtensions.FindSprite(m_UnlockIconLoader, "AdditiveIconSpritesData", "true");
            }

            // TextColor is never changed from white, so the icon colour is reset on every call.
            UnlockOBJ.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Image>().color = TextColor;
        }

        public void JuiceManShow()
        {
            // Acts only after the wait expires and while the worker is below level 3 and not
            // already shown. The timer is not restarted here; FallBackWorkerMan does that.
            if (Time.time - LastJuiceManTime > NextWorkerManTime)
            {
                if (m_WorkerMan.CurLevel >= 0 && m_WorkerMan.CurLevel < 3 && !m_WorkerMan.IsShow)
                {
                    if (GameCtrl.S.ui_ShopMan.IsShowTime == DataIndex)
                    {
                        return;
                    }

                    string CostData = null;

                    // The requirement row follows the worker level: 0 reads juiceMan1, 1 reads
                    // juiceMan2 and 2 reads juiceMan3.
                    if(m_WorkerMan.CurLevel == 0)
                    {
                        CostData = TDCoffeeTable.GetData(DataIndex).juiceMan1UnlockRequirement;
                    }
                    else if(m_WorkerMan.CurLevel == 1)
                    {
                        CostData = TDCoffeeTable.GetData(DataIndex).juiceMan2UnlockRequirement;
                    }
                    else if (m_WorkerMan.CurLevel == 2)
                    {
                        CostData = TDCoffeeTable.GetData(DataIndex).juiceMan3UnlockRequirement;
                    }

                    // For example, "2;40;5000" gives target machine 2, level 40 and cost 5000.
                    m_WorkerMan.TargetMachineIndex = int.Parse(CostData.Split(';')[0]);
                    m_WorkerMan.TargetMachineLevel = int.Parse(CostData.Split(';')[1]);
                    m_WorkerMan.Cost = new BigInteger(CostData.Split(';')[2]);

                    // The worker is offered only when GameCtrl confirms the target machine has
                    // reached the target level.
                    if (GameCtrl.S.CheckJuiceMan(m_WorkerMan.TargetMachineIndex, m_WorkerMan.TargetMachineLevel))
                    {
                        m_WorkerMan.Init(this, true);
                    }
                }
            }
        }

        /// <summary>
        /// 检查升级金币是否购买
        /// </summary>
        public override void CheckUpCost()
        {
            if (!IsUnlock)
            {
                return;
            }
            if (Tips == null)
            {
                return;
            }
            BigInteger curcoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            Color UpgradeColor = Color.white;

            // The button turns gray when factory coins are below the cost of the next level.
            if (curcoin < uiFactoryData.UpCost)
            {
                UpgradeColor = Color.gray;
            }
            Tips.GetComponent<Image>().color = UpgradeColor;
        }

        public override void EveryGlassValue_value()
        {
            // Value = BaseValue × rate × addvalue × (10 + medals / 2) / 10 in integer math. For
            // example, 6 medals, addvalue 1, rate 1 and BaseValue 100 give 100 × 13 / 10 = 130;
            // with 0 medals the factor is 10 / 10, so BaseValue is unchanged.
            everyGlassValue = 0;

            if (CurLevel > 0)
            {
                BigInteger medal = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryMedal)) / 2;
                BigInteger medaladd = addvalue * medal;
                BigInteger MagnesValue = 1;

                // Without a hired worker the rate stays 1; a worker level indexes
                // TDCoffeeManTable.
                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    MagnesValue = new BigInteger(TDCoffeeManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }

                everyGlassValue = uiFactoryData.BaseValue * MagnesValue * medaladd / 10;
            }
        }

        public BigInteger CheckSecondValueNo()
        {
            // Per-minute base value over 60 with no multipliers applied, e.g. 600 gives 10; a
            // level of 0 gives 0.
            BigInteger value = 0;
            if (CurLevel > 0)
            {
                value = uiFactoryData.GetValueMin / 60;
            }
            return value;
        }

        /// <summary>
        /// 综合计算小店每秒获取的数值
        /// </summary>
        public override void CheckShopValue_value()
        {
            // Same formula as EveryGlassValue_value, stored in checkShopValue.
            checkShopValue = 0;

            if (CurLevel > 0)
            {
                BigInteger medal = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryMedal)) / 2;
                BigInteger medaladd = addvalue * medal;
                BigInteger MagnesValue = 1;

                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    MagnesValue = new BigInteger(TDCoffeeManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }

                checkShopValue = uiFactoryData.BaseValue * MagnesValue * medaladd / 10;
            }
        }
        public override void CheckMinValue_value()
        {
            // Multiplies the already truncated per-second value, so a per-second value of 7 gives
            // 420 and any remainder is lost.
            checkMinValue = CheckSecondValue() * 60;
        }

        /// <summary>
        /// 检查上分
        /// </summary>
        public override void CheckSecondValue_value()
        {
            // Dividing by 600 combines 60 seconds with the /10 medal scale. For example,
            // GetValueMin 1200 with 0 medals and rates of 1 gives 1200 × 10 / 600 = 20 per second.
            checkSecondValue = 0;

            if (CurLevel > 0)
            {
                BigInteger medal = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryMedal)) / 2;
                BigInteger medaladd = addvalue * medal;
                BigInteger MagnesValue = 1;

                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    MagnesValue = new BigInteger(TDCoffeeManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }

                checkSecondValue = uiFactoryData.GetValueMin * MagnesValue * medaladd / 600;
            }
        }

        /// <summary>
        /// 更新面板数据
        /// </summary>
        public override void OnUpdateUIReward()
        {
            // Locked panels have no Tips, so nothing is refreshed and no event is sent.
            if (Tips == null)
            {
                return;
            }

            // When the additive panel is locked, addvalue keeps whatever value it had before.
            if (DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(DataIndex).unlock)
            {
                addvalue = DataClassHandler<GameData>.data.AddtiveCoffeeData.GetAddtiveCoffeePanelData(DataIndex).addValue;
            }

            Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);

            Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;

            Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

            CheckLevelDur();

            EventSystem.S.Send(EventID.OnFreshMinValue);
        }

        public override void FallBackWorkerMan()
        {
            // Restarts the worker wait from now with a freshly drawn duration.
            LastJuiceManTime = Time.time;
            NextWorkerManTime = UnityEngine.Random.Range(minWorkerMan, maxWorkerMan);
            OnUpdateUIReward();
        }

        public override void ShowShopMan(UI_ShopTips shopMan)
        {
            ui_ShopMan = shopMan;

            // Passes the panel root, its index and a vertical offset of -45 to the shop tips.
            ui_ShopMan.Init(m_Root, DataIndex, -45);
        }

        /// <summary>
        /// 清除面板
        /// </summary>
        public override void ClearFactory()
        {
            // Stops updates and unregisters both handlers so upgrade events no longer reach this
            // panel. Destroying m_Root also removes everything parented to it, such as Tips, the
            // overlay and the worker.
            base.ClearFactory();
            IsCanUpdate = false;
            EventSystem.S.UnRegister(EventID.OnJuiceUpGrade, OnJuiceUpGrade);

            EventSystem.S.UnRegister(EventID.UnJuiceUpGrade, UnJuiceUpGrade);

            if (m_MachineBox != null)
            {
                m_MachineBox.Clear();
            }

            if (m_Root != null)
                GameObject.Destroy(m_Root);
        }
    }
}
