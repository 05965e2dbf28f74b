/*
 * Builds and runs one juice-machine slot in the factory screen. The constructor loads the slot
 * prefab, reads the saved level and unlock state, and builds a curtain overlay. The upgrade
 * button, machine animation and hireable worker are built right away if the slot is already
 * unlocked, or later by UnlockFactory. Income figures combine the level's table values with the
 * worker's revenue rate, the additive multiplier and a medal bonus. Levelling, the grade gates at
 * levels 30 and 60, resets and teardown all refresh the same Tips labels and then send
 * OnFreshMinValue so listeners can recompute totals.
 */
using Qarth;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Juice-type factory slot: it overrides the base income calculations and UI hooks and adds
    /// unlock, level-up, grade and worker-hiring behaviour.
    /// </summary>
    public class UI_Factory_Juice : UI_Factory
    {
        /// <summary>
        /// Set the first time CheckUpCost shows the level-up guide hint on factory 1, so the hint
        /// is shown once per instance.
        /// </summary>
        bool IsDir = false;

        float LastAddTime = 0.0f;
        /// <summary>
        /// Seconds to wait before the next worker offer. Because Random.Range is used with int
        /// bounds, the value can equal minWorkerMan but is always less than maxWorkerMan.
        /// </summary>
        int NextJuiceManTime = 0;
        /// <summary>
        /// Time.time when the worker timer was last restarted. JuiceManShow measures elapsed time
        /// from this value.
        /// </summary>
        float LastJuiceManTime = 0.0f;

        /// <summary>
        /// The order of steps matters here. The prefab root and the loaders must exist before
        /// InitData, which sets a sprite on a child of the root. InitData must run before InitRes,
        /// because InitRes reads the unlock state that InitData loads.
        /// </summary>
        public UI_Factory_Juice(int index, bool flag = false)
        {
            DataIndex = index;
            FactoryType = Define.FACTORY_TYPE_JUICE;
            // Every juice slot subscribes to these events, so each handler compares the payload
            // index with DataIndex. ClearFactory unregisters them again.
            EventSystem.S.Register(EventID.OnJuiceUpGrade, OnJuiceUpGrade);
            EventSystem.S.Register(EventID.UnJuiceUpGrade, UnJuiceUpGrade);

            // The skin ID, atlas names, machine prefix, offsets and scale are stored on the
            // instance before any resources are built from it.
            SpineSkinID = TDFruitsTable.GetData(DataIndex).spineSkinID;
            IconAtlas = "FruitsIcon";
            GlassCupAtlas = "GlassAndJuice";
            WaterAtlas = "juiceAtlas";
            MashineName = "zzj_";
           
            GlassPosX = new List<float> { -90f, -90.3f, -81.8f };
            JuiceBoxPosX = new List<float> { 112f, 112f, 112f };
            ResScale = 0.83f;
            // Every later UI element is parented under this root's RectTransform.
            m_Root = UnityExtensions.LoadRes("Factry_Profab");

            m_RectTransform = m_Root.GetComponent<RectTransform>();

            m_FactoryBGLoader = ResLoader.Allocate("FactoryBG");
            m_UnlockIconLoader = ResLoader.Allocate("AdditiveIcon");
            m_FactoryIconLoader = ResLoader.Allocate("FactoryIcon");

            // Both IsUnlock and IsUnLock come from the same saved flag. IsUnLock and IsCanUpdate
            // are set in InitData.
            IsUnlock = DataClassHandler<GameData>.data.FruitData.GetFruitsFactoryData(DataIndex).unlock;
            InitData(index, false);
            InitRes();
            InitWorkerMan();
            // These refresh calls fill the cached income values and label text from the data that
            // was just loaded, so the first frame shows current figures.
            CheckMinValue();
            CheckSecondValue();
            OnUpdateUIReward();
            CheckUpCost();
            CheckCoinUnlock();
            EventSystem.S.Send(EventID.OnFreshMinValue);
        }

        void InitData(int index, bool flag = false)
        {

            // IsCanUpdate starts equal to the saved unlock flag, so a slot loaded as unlocked
            // starts updating immediately.
            IsUnLock = IsCanUpdate = DataClassHandler<GameData>.data.FruitData.GetFruitsFactoryData(DataIndex).unlock;
            CurLevel = DataClassHandler<GameData>.data.FruitData.GetFruitsFactoryData(DataIndex).lv;
            // The table list is zero-based and DataIndex is one-based, so DataIndex 1 reads
            // element 0.
            UnlockCost = new BigInteger(TDFruitsTable.dataList[DataIndex - 1].unlockCost);
            // A multiplier of 1 leaves income unchanged. It is replaced only at level 1 or above,
            // and only when the additive panel for this index is unlocked.
            addvalue = 1;

            // At level 0 the UI data is a zeroed placeholder. Every income method is guarded by
            // CurLevel > 0, so each one yields 0.
            uiFactoryData = new UIFactoryData { UpCost = 0, GetValueMin = 0 };
            if (CurLevel > 0)
            {
                uiFactoryData = GameCtrl.S.GetUIData(index, CurLevel);
                addvalue = 1;
                if (DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).unlock)
                {
                    addvalue = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).addValue;
                }
            }
            // The background sprite name is the prefix plus the index; for example, index 3 gives
            // "CJ_3".
            m_Root.transform.GetChild(0).GetComponent<Image>().sprite = m_FactoryBGLoader.FindSprite("FactoryBGSpritesData", "CJ_" + DataIndex);
            m_Root.transform.GetChild(0).GetComponent<Image>().SetNativeSize();

            m_Root.transform.localPosition = Vector3.zero;
        }

        void InitRes()
        {
            // Child layout of the overlay: child 0 is the curtain skeleton. Child 1 is the panel,
            // which holds the name text (0), cost text (1), icon (2/0) and a tip image (3).
            UnlockOBJ = UnityExtensions.LoadRes("Unlock");
            UnlockOBJ.GetComponent<RectTransform>().SetParent(m_RectTransform);
            UnlockOBJ.GetComponent<RectTransform>().localPosition = new Vector3(0, 24, 0);
            UnlockOBJ.GetComponent<RectTransform>().localScale = Vector3.one;
            UnlockOBJ.transform.GetComponent<Button>().onClick.AddListener(UnlockFactory);

            UnlockOBJ.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = TDLanguageTable.Get(TDFruitsTable.GetData(DataIndex).name);
            UnlockOBJ.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Image>().sprite = m_FactoryIconLoader.FindSprite("FactoryIconSpritesData", string.Format("FruitsIcon{0}", DataIndex));
            UnlockCost = new BigInteger(TDFruitsTable.dataList[DataIndex - 1].unlockCost);
            UnlockOBJ.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(UnlockCost);

            UnlockOBJ.transform.GetChild(1).GetChild(3).GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "Unlock_CoffeeTips_" + GameplayMgr.S.LanguageID);
            // The coffee tip appears only on the slot chosen by the A/B test data, and only until
            // Tips_ClickMap has been set.
            UnlockOBJ.transform.GetChild(1).GetChild(3).gameObject.SetActive(DataIndex == GameplayMgr.S.GetABTest_Data_UnlockCoffee() && !DataClassHandler<GameData>.data.Tips_ClickMap);

            // The overlay stays visible only while the slot is locked.
            UnlockOBJ.SetActive(!IsUnLock);

            Curtain = UnlockOBJ.transform.GetChild(0).GetComponent<SkeletonGraphic>();
            Curtain.AnimationState.SetAnimation(0, "lm_jz", false);
            Curtain.Initialize(true);

            // A locked slot stops here. CreatRes runs later, from UnlockFactory.
            if (!IsUnlock)
                return;
            CreatRes();
        }

        /// <summary>
        /// 显示金币/解锁
        /// </summary>
        public override void CheckCoinUnlock()
        {

            // Compares the factory-coin balance with the table unlock cost and swaps the panel
            // background. For example, 900 coins against a cost of 1000 picks the "false" sprite,
            // and 1000 or more picks "true".
            BigInteger NowCoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));

            Color descColor = Color.white;
            if (UnlockOBJ == null)
            {
                Log.e("UnlockOBJ");
            }

            if (m_UnlockIconLoader == null)
            {
                Log.e("m_IconLoader");
            }

            UnlockCost = new BigInteger(TDFruitsTable.dataList[DataIndex - 1].unlockCost);
            if (NowCoin < UnlockCost)
            {
                UnlockOBJ.transform.GetChild(1).GetComponent<Image>().sprite = m_UnlockIconLoader.FindSprite("AdditiveIconSpritesData", "false");
            }
            else
            {
                UnlockOBJ.transform.GetChild(1).GetComponent<Image>().sprite = m_UnlockIconLoader.FindSprite("AdditiveIconSpritesData", "true");
            }
            // The icon colour is always reset to white, whichever sprite was chosen.
            UnlockOBJ.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<Image>().color = descColor; //图标颜色
        }
        /// <summary>
        /// Per-glass income is BaseValue × revenueRate × addvalue × (10 + medals/2) / 10. The
        /// division comes after all the multiplications, so each pair of medals adds 10%. For
        /// example, BaseValue 100, rate 3, addvalue 2 and 20 medals give 100×3×2×20/10 = 1200.
        /// </summary>
        public override void EveryGlassValue_value()
        {
            everyGlassValue = 0;
            if (CurLevel > 0)
            {
                // medals/2 is integer division, so an odd medal count rounds down; 5 medals add 2.
                BigInteger addAwardValue = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryMedal)) / 2;

                BigInteger addvalueX = addvalue * addAwardValue;
                BigInteger playerValue = 1;
                // With no worker, or a worker at level 0, the rate stays 1 and the income is not
                // scaled.
                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    playerValue = new BigInteger(TDJuiceManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }
                everyGlassValue = uiFactoryData.BaseValue * playerValue * addvalueX / 10;
            }
        }

        /// <summary>
        /// Per-second base rate with no multipliers applied, using integer division. For example, a
        /// GetValueMin of 150 gives 2.
        /// </summary>
        public BigInteger CheckSecondValueNo()
        {
            BigInteger checkNoSecond = 0;
            if (CurLevel > 0)
            {
                checkNoSecond = uiFactoryData.GetValueMin / 60;
            }
            return checkNoSecond;
        }
        /// <summary>
        /// Uses the same formula as EveryGlassValue_value. It stores the result in checkShopValue.
        /// </summary>
        public override void CheckShopValue_value()
        {
            checkShopValue = 0;
            if (CurLevel > 0)
            {
                // This reads the juice medals directly, where the other income methods use
                // GameCtrl.FactoryMedal.
                BigInteger addAwardValue = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(Define.CURRENCY_MEDAL)) / 2;

                BigInteger addvalueX = addvalue * addAwardValue;
                BigInteger playerValue = 1;
                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    playerValue = new BigInteger(TDJuiceManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }
                checkShopValue = uiFactoryData.BaseValue * playerValue * addvalueX / 10;
            }
        }

        /// <summary>
        /// Multiplies the per-second figure by 60, so any rounding in the per-second step is
        /// multiplied as well.
        /// </summary>
        public override void CheckMinValue_value()
        {
            checkMinValue = CheckSecondValue() * 60;
        }

        /// <summary>
        /// Same multipliers as the per-glass value, applied to the per-minute base. The divisor 600
        /// combines the /10 of the medal bonus with /60 to convert minutes to seconds. For example,
        /// GetValueMin 600, rate 1, addvalue 1 and 0 medals give 600×1×10/600 = 10 per second.
        /// </summary>
        public override void CheckSecondValue_value()
        {
            checkSecondValue = 0;
            if (CurLevel > 0)
            {
                BigInteger addAwardValue = 10 + new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryMedal)) / 2;

                BigInteger addvalueX = addvalue * addAwardValue;
                BigInteger playerValue = 1;
                if (m_WorkerMan != null && m_WorkerMan.CurLevel >= 1)
                {
                    playerValue = new BigInteger(TDJuiceManTable.GetData(m_WorkerMan.CurLevel).revenueRate);
                }
                checkSecondValue = uiFactoryData.GetValueMin * playerValue * addvalueX / 600;
            }
        }

        public override void OnUpdateUIReward()
        {
            // Tips exists only after CreatRes, so a locked slot skips the refresh.
            if (this.Tips == null)
            {
                return;
            }

            // Reloads the multiplier first, so the per-minute label built below uses the current
            // additive value.
            if (DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).unlock)
            {
                addvalue = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).addValue;
            }

            // Tips child layout: 1 is the upgrade cost, 2 the level, 3 the per-minute income, 4
            // the grade button, 5 the max image, and 0/0 the icon.
            this.Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);
            this.Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;
            this.Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";
            EventSystem.S.Send(EventID.OnFreshMinValue);
        }
        /// <summary>
        /// One-shot guide listener. It acts only while a guide callback is set; it then records
        /// Tips_AddLevelUp and removes itself from the button.
        /// </summary>
        void Check()
        {
            if (MyGuideMgr.S.MyGuideDel != null)
            {
                MyGuideMgr.S.MyGuideDel(1);
                DataClassHandler<GameData>.data.Tips_AddLevelUp = true;
                LevelUpBtn.onClick.RemoveListener(Check);

            }
        }
        public override void CheckUpCost()
        {
            
            // Does nothing before the upgrade button has been created.
            if (!IsUnlock || Tips == null)
                return;
            BigInteger NowCoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            Color normalColor = Color.white;
            //金币转换颜色
            if (NowCoin < uiFactoryData.UpCost)
            {
                // A gray tint marks an upgrade the player cannot afford yet.
                normalColor = Color.gray;
            } else if (DataIndex == 1 && !DataClassHandler<GameData>.data.Tips_AddLevelUp && !IsDir && DataClassHandler<GameData>.data.Tips_JuicFast)
            {
                // Reached only for factory 1 when the player can afford the upgrade, the
                // fast-juice tip has been seen and the level-up tip has not. IsDir keeps this from
                // repeating on later calls.
                IsDir = true;
                GameCtrl.S.ShowTips(Tips.GetComponent<RectTransform>(), new Vector3(30f, 0f, 0f), 2);
                LevelUpBtn.onClick.AddListener(Check);
            }
            Tips.GetComponent<Image>().color = normalColor;
           
        }

        /// <summary>
        /// Builds the upgrade button under the root and wires its two buttons. This runs only once
        /// the slot is unlocked.
        /// </summary>
        void CreatRes()
        {
            Tips = UnityExtensions.LoadRes("Coffee_Tips");


            LevelUpBtn = Tips.GetComponent<Button>();
            LevelUpBtn.onClick.AddListener(LevelUp);
            Tips.GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite("LanguagePanelSpritesData", "GamingPanel_Upgrade_" +
                GameplayMgr.S.LanguageID);
            Tips.GetComponent<RectTransform>().SetParent(m_RectTransform);
            Tips.GetComponent<RectTransform>().localPosition = new Vector3(197f, -107f, 0f);
            Tips.GetComponent<RectTransform>().localScale = Vector3.one;
            Tips.transform.GetChild(4).gameObject.GetComponent<Button>().onClick.AddListener(OpenUpgradeJuicePanel);
            Tips.transform.GetChild(4).GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite
                ("LanguagePanelSpritesData", "GamingPanel_Grade_" + GameplayMgr.S.LanguageID);

            Tips.transform.GetChild(5).GetComponent<Image>().sprite = GameplayMgr.S.m_LanguageLoader.FindSprite
                ("LanguagePanelSpritesData", "GamingPanel_Max_" + GameplayMgr.S.LanguageID);

            // Levels 30 and 60 are grade gates: the level-up button is disabled and the grade
            // button is shown. Level 90 is the cap: the cost is hidden and the max image is shown
            // instead.
            if (CurLevel == 30 || CurLevel == 60)
            {
                Tips.GetComponent<Button>().enabled = false;
                Tips.transform.GetChild(4).gameObject.SetActive(true);
            }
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
            Tips.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = m_FactoryIconLoader.FindSprite("FactoryIconSpritesData", IconAtlas + DataIndex.ToString());
            CheckLevelDur();
            // The machine box is created once and reused by later calls.
            if (m_MachineBox == null)
            {
                m_MachineBox = new UI_MachineBox(this);
            }

            // InitWorkerMan does nothing if a worker already exists.
            InitWorkerMan();
            m_MachineBox.CurLevel = GetAnimLevel();
            string AniStr = GetAnimString();
            // The loop flag is true whenever the animation name contains an underscore.
            m_MachineBox.PlayAni(0, AniStr, AniStr.Split('_').Length > 1);
        }

        /// <summary>
        /// 初始化员工
        /// </summary>
        void InitWorkerMan()
        {
            // Returns early for locked slots or an existing worker. This lets the constructor,
            // CreatRes and LevelUp all call it.
            if (!IsUnlock || m_WorkerMan != null)
            {
                return;
            }

            JuiceManBaseData JuiceMandata = DataClassHandler<GameData>.data.JuiceManData.GetJuiceManData(DataIndex);
            //JuiceMan
            GameObject Juiceman = UnityExtensions.LoadRes("JuiceMan");
            m_WorkerMan = Juiceman.GetComponent<UI_WorkerMan>();

            m_WorkerMan.m_WorkerMan = Juiceman.transform.GetChild(0).GetComponent<SkeletonGraphic>();
            m_WorkerMan.name = DataIndex.ToString();
            m_WorkerMan.m_Rect.SetParent(m_RectTransform);

            // Moving the worker to the last sibling makes it draw on top of the other elements
            // under the root.
            m_WorkerMan.transform.SetSiblingIndex(m_WorkerMan.transform.parent.childCount - 1);
            m_WorkerMan.Factory = this;
            m_WorkerMan.ResetPos();

            m_WorkerMan.CurLevel = JuiceMandata.lv;
            // NextLevel is capped at 3: a worker at level 1 gets 2, and one at level 2 or 3 gets
            // 3.
            m_WorkerMan.NextLevel = Mathf.Min(3, JuiceMandata.lv + 1);
            m_WorkerMan.Index = JuiceMandata.id;
            m_WorkerMan.IsShow = false;

            // The figure holding fruit exists only for a hired worker. Its skin name is juiceManID
            // followed by the worker level.
            if (m_WorkerMan.CurLevel > 0)
            {
                m_WorkerMan.IsShowFruit = true;
                //初始化持有水果
                m_PersonBox = UnityExtensions.LoadRes("PersonJuiceMan").GetComponent<SkeletonGraphic>();
                m_PersonBox.initialSkinName = TDFruitsTable.GetData(DataIndex).juiceManID + m_WorkerMan.CurLevel.ToString();
                m_PersonBox.Initialize(true);
                PlayAni(0, "cut", true);
                m_PersonBox.GetComponent<RectTransform>().SetParent(m_RectTransform);
                m_PersonBox.GetComponent<RectTransform>().localScale = Vector3.one * ResScale;
                m_PersonBox.GetComponent<RectTransform>().localPosition = new Vector3(-225, -45, 0);
                m_PersonBox.timeScale = 0.5f;
            }

            // Requirement strings are split on ';' into [0] target machine index, [1] level and
            // [2] cost. On every slot except the first, hiring is offered here as soon as the
            // slot's level reaches field [1]. For example, "2;10;5000" offers hiring at level 10
            // for 5000.
            if (DataIndex != 1 && !m_WorkerMan.IsShow && m_WorkerMan.CurLevel == 0 && (CurLevel >= int.Parse(TDFruitsTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[1])))
            {

                m_WorkerMan.Cost = new BigInteger(TDFruitsTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[2]);
                m_WorkerMan.Init(this, false);
            }
            // Starts the worker timer that JuiceManShow checks.
            NextJuiceManTime = UnityEngine.Random.Range(minWorkerMan, maxWorkerMan);
            LastJuiceManTime = Time.time;
        }

        /// <summary>
        /// Chooses the machine animation by level band: 30 or below gives stage 1, 31 to 60 gives
        /// stage 2, and above 60 gives stage 3. "_jz" is appended while no worker is hired; for
        /// example, level 45 with no worker gives "zzj_2_jz".
        /// </summary>
        public override void GetAnimString_value()
        {
            int Level = 0;
            if (CurLevel <= 30)
            {
                Level = 1;
            }
            else if (CurLevel > 60)
            {
                Level = 3;
            }
            else
            {
                Level = 2;
            }
            AnimString = "zzj_" + Level + (m_WorkerMan == null || m_WorkerMan.CurLevel <= 0 ? "_jz" : "");

        }

        void LevelUp()
        {
            DataAnalysisMgr.S.CustomEvent("MediaBuy_JuicerExpand", "0");

            BigInteger NowCoin = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
            // The cost is recomputed from the current level before the check. If the player cannot
            // afford it, the method returns without any feedback.
            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel);
            if (NowCoin < uiFactoryData.UpCost)
            {
                return;
            }
            AudioMgr.S.PlaySound("s_LeveUp_01");
            DataClassHandler<GameData>.data.CostCoin(uiFactoryData.UpCost, Define.CURRENCY_COIN);
            // AddFactoryLv persists the increase and returns the new level, which is then used to
            // look up the next level's data.
            CurLevel = DataClassHandler<GameData>.data.FruitData.AddFactoryLv(DataIndex); //加等级
            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel);
            int addvalue = 1; //当前加倍

            if (DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).unlock)
            {
                addvalue = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).addValue;
            }

            m_MachineBox.ChangeJuiceRoadSpeed();//改变流动速度

            Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);
            Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;
            Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";

            CheckLevelDur();

            // At a gate level, a flag_ship build or a VIP purchase sends the upgrade event at
            // once. This instance's OnJuiceUpGrade then adds another level (30 becomes 31), and
            // the return skips the effects below. Without either, the button stays locked until
            // the grade panel is used.
            if (CurLevel == 30 || CurLevel == 60)
            {
                if (GameCtrl.S.flag_ship)
                {
                    EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);
                    return;
                }
                else if (DataClassHandler<GameData>.data.isBuyVIP)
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

            // Once the level meets field [1] of the first requirement, a worker is created if
            // needed. It is offered for hire unless the shop figure is currently showing for this
            // slot.
            if (CurLevel >= int.Parse(TDFruitsTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[1]))
            {
                if (m_WorkerMan == null)
                {
                    InitWorkerMan();
                }
                if (!m_WorkerMan.IsShow && m_WorkerMan.CurLevel == 0 && GameCtrl.S.ui_ShopMan.IsShowTime != DataIndex)
                {
                    m_WorkerMan.Cost = new BigInteger(TDFruitsTable.GetData(DataIndex).juiceMan1UnlockRequirement.Split(';')[2]);
                    m_WorkerMan.Init(this, false);
                }
            }

            // IsShowedVIP makes the VIP icon appear only once, when slot 3 reaches level 15.
            if (!IsShowedVIP && DataIndex == 3 && CurLevel >= 15)
            {
                IsShowedVIP = true;
                UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().OnShowVipIcon();
            }

            if (!DataClassHandler<GameData>.data.CanShowPig && DataIndex == 2 && CurLevel >= 15)
            {
                DataClassHandler<GameData>.data.SetPigShow();
            }

            // The battle guide is shown only when the welcome panel is not open. Its callback sets
            // Tips_BattlePanel, so the guide is not triggered again.
            if (!DataClassHandler<GameData>.data.Tips_BattlePanel && DataIndex == 2 && CurLevel >= 8)
            {
                WelcomePanel welcomePanel = UIMgr.S.FindPanel(UIID.WelcomePanel) as WelcomePanel;
                if (welcomePanel == null)
                {
                    GamingPanel gamePanel = UIMgr.S.FindPanel(UIID.GamingPanel) as GamingPanel;
                    if (gamePanel != null)
                    {
                        GuideShowControl.S.ShowGuideByButton(gamePanel.GetBattleRect(3), 5);
                        gamePanel.SetEvent((delegate () { if (!DataClassHandler<GameData>.data.Tips_BattlePanel) { DataClassHandler<GameData>.data.Tips_BattlePanel = true; }; }), 3);
                    }
                }
            }
			EventSystem.S.Send(EventID.OnFreshMinValue);
		}

        void OnJuiceUpGrade(int key, params object[] param)
        {
            // param[0] carries the target slot index, and only the matching slot acts on it.
            if (DataIndex == int.Parse(param[0].ToString()))
            {
                // Moves the machine to its next stage, persists one extra level and reopens the
                // level-up button that the gate had disabled.
                m_MachineBox.NextLevel(0);
                Timer.S.Post2Scale(PlayHOHOEffect, 1f);
                DataClassHandler<GameData>.data.statisticsData.AddFactory_UpGrade();
                CurLevel = DataClassHandler<GameData>.data.FruitData.AddFactoryLv(DataIndex); //加等级
                uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel);
                int addvalue = 1; //当前加倍
                if (DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).unlock)
                {
                    addvalue = DataClassHandler<GameData>.data.AddtiveData.GetAddtivePanelData(DataIndex).addValue;
                }

                m_MachineBox.ChangeJuiceRoadSpeed();//改变流动速度

                Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);
                Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;
                Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";
                CheckLevelDur();
                // Hides the grade button and re-enables level-up.
                Tips.transform.GetChild(4).gameObject.SetActive(false);
                Tips.GetComponent<Button>().enabled = true;
				EventSystem.S.Send(EventID.OnFreshMinValue);
			}
        }

        void UnJuiceUpGrade(int key, params object[] param)
        {
            // Shows the grade button again on the matching slot.
            if (DataIndex == int.Parse(param[0].ToString()))
            {
                Tips.transform.GetChild(4).gameObject.SetActive(true);
            }
        }

        void OpenUpgradeJuicePanel()
        {
            AudioMgr.S.PlaySound("s_Button");
            // A flag_ship build skips the panel and applies the grade upgrade directly.
            if (GameCtrl.S.flag_ship)
            {
                EventSystem.S.Send(EventID.OnJuiceUpGrade, DataIndex);
                return;
            }

            // Works out the grade step from the level: (30+1)/30 gives 1 and (60+1)/30 gives 2.
            int maxLevel = (CurLevel + 1) / 30;
            UIMgr.S.OpenTopPanel(UIID.UpgradeJuiceBoxPanel, null, maxLevel, DataIndex);
        }
        //重置
        public override void RestFactory()
        {
            // Reloads the saved state first, because everything below decides what to show from
            // the refreshed IsUnLock, CurLevel and uiFactoryData.
            InitData(DataIndex, false);
            CheckSecondValue();
            if (m_MachineBox != null)
            {
                m_MachineBox.InitData(this, false);
                m_MachineBox.Reset();
            }
            UnlockOBJ.SetActive(!IsUnLock);
            // Closes the curtain again, and the overlay is then moved to the top so it covers the
            // slot while it is locked.
            Curtain.AnimationState.SetAnimation(0, "lm_jz", false);
            UnlockOBJ.transform.GetChild(1).gameObject.SetActive(!IsUnLock);
            UnlockOBJ.gameObject.transform.SetSiblingIndex(m_RectTransform.childCount - 1);
            CheckCoinUnlock();
            CheckUpCost();
            if (IsUnlock)
            {
                // Undoes any gate or max-level state left on the upgrade button.
                Tips.GetComponent<Button>().enabled = true;
                Tips.GetComponent<Image>().enabled = true;
                Tips.transform.GetChild(1).gameObject.SetActive(true);
                Tips.transform.GetChild(4).gameObject.SetActive(false);
                Tips.transform.GetChild(5).gameObject.SetActive(false);
                Tips.transform.GetChild(1).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(uiFactoryData.UpCost);
                Tips.transform.GetChild(2).GetComponent<Text>().text = "lv." + CurLevel;
                Tips.transform.GetChild(3).GetComponent<Text>().text = "$" + StringHelper.FormatBigMoney(CheckMinValue()) + "/m";
                CheckLevelDur();
                // The worker and the fruit figure are destroyed here, so InitWorkerMan can build
                // them fresh later.
                if (m_WorkerMan != null)
                {
                    m_WorkerMan.Reset(this);
                    UnityEngine.Object.Destroy(m_WorkerMan.m_Rect.gameObject);
                    m_WorkerMan = null;
                }
                if (m_PersonBox != null)
                {
                    UnityEngine.Object.Destroy(m_PersonBox.transform.gameObject);
                    m_PersonBox = null;
                }
                // If the reloaded save shows the slot as locked, the upgrade button and machine
                // box are destroyed. IsUnlock is cleared so UnlockFactory can run again and
                // rebuild them through CreatRes.
                if (!IsUnLock)
                {
                    UnityEngine.Object.Destroy(Tips);
                    Tips = null;
                    if (m_MachineBox != null)
                    {
                        m_MachineBox.Reset();
                        m_MachineBox.m_Root.SetActive(IsUnLock);
                        UnityEngine.Object.Destroy(m_MachineBox.m_Root);
                        m_MachineBox = null;
                    }
                    IsUnlock = false;
                }
            }
            // Restarts the worker timer and refreshes the reward labels.
            FallBackWorkerMan();
            DataClassHandler<GameData>.data.AddtiveData.ResetAddtiveData();
        }

        void PlayAni(int index, string name, bool loop)
        {
            // Requires m_PersonBox, which exists only when a hired worker was present at
            // InitWorkerMan.
            m_PersonBox.AnimationState.SetAnimation(index, name, loop);
        }

        public void UnlockFactory()
        {
            // Returns if the slot is already unlocked, so repeated clicks have no effect.
            if (IsUnlock)
                return;

            // Affordability is checked against the Count of the factory coin's data, compared with
            // the table unlock cost.
            BigInteger CountCoin = new BigInteger(DataClassHandler<GameData>.data.CoinData.GetAllTypeCoinData(GameCtrl.S.FactoryCoin).Count);
            UnlockCost = new BigInteger(TDFruitsTable.dataList[DataIndex - 1].unlockCost);
            if (CountCoin < UnlockCost)
            {
                //金币不够
                return;
            }

            //解锁果汁机
            IsUnlock = true;

            if (DataIndex >= 2)
            {
                //果树解锁
                DataAnalysisMgr.S.CustomEvent(string.Format("UnlockFruitLevel_{0}_{1}", DataIndex, DataIndex - 1), GameCtrl.S.GetLevel(DataIndex - 1).ToString());
            }

            if (DataIndex >= 7)
            {
                string str = string.Format("MediaBuy_UnlockFruit_{0}", DataIndex);
                DataAnalysisMgr.S.CustomEvent(str, "0");
            }

            DataAnalysisMgr.S.CustomEvent("MediaBuy_UnlockFruit", "0");
            AudioMgr.S.PlaySound("s_UnlockJuiceBox");
            PlayHOHOEffect(0);
            DataClassHandler<GameData>.data.AchievementData.AddAchievementCount(3);
            // Spends the coins and persists the unlock. The level increase returned by
            // AddFactoryLv sets CurLevel for the UI data lookup.
            DataClassHandler<GameData>.data.CostCoin(UnlockCost, Define.CURRENCY_COIN);
            DataClassHandler<GameData>.data.FruitData.UnlockFactory(DataIndex);
            CurLevel = DataClassHandler<GameData>.data.FruitData.AddFactoryLv(DataIndex); //加等级
            Curtain.AnimationState.SetAnimation(0, "lm_open", false);
            UnlockOBJ.transform.GetChild(1).gameObject.SetActive(false);
            uiFactoryData = GameCtrl.S.GetUIData(DataIndex, CurLevel);
            // CreatRes builds the upgrade button and m_MachineBox, so it must run before
            // m_MachineBox.Unlock.
            CreatRes();
            // The overlay is moved back to the top so the opening curtain plays over the newly
            // built elements.
            UnlockOBJ.transform.SetSiblingIndex(UnlockOBJ.transform.parent.childCount - 1);
            m_MachineBox.Unlock();


            PlayMoneyEffect(UnlockOBJ.transform);
            EventSystem.S.Send(EventID.OnFreshMinValue);
            // IsCanUpdate stays false until this callback runs, so CheckUpdate leaves the machine
            // idle while the curtain opens. The overlay is hidden here as well.
            new ProcessFunction(1f, () =>
            {
                if (DataIndex == 5 || DataIndex == 9 || DataIndex == 12 && UnityExtensions.RatePanel_Enable())
                {
                    if (!DataClassHandler<GameData>.data.IsFinishStarGuide)
                    {
                        UIMgr.S.OpenTopPanel(UIID.StarGuidePanel, null);
                    }

                }

                // The coffee prompt is shown for slot 4 only until Tips_OffeeFive2Eight is set.
                if (DataIndex == 4 && !DataClassHandler<GameData>.data.Tips_OffeeFive2Eight)
                    UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().ShowCoffeeFive2Eight();

                if (DataIndex == GameplayMgr.S.GetABTest_Data_UnlockCoffee() && !DataClassHandler<GameData>.data.Tips_ClickMap)
                {
                    UIMgr.S.OpenTopPanel(UIID.OffeeWordsGuidPanel, null, 1);
                    DataClassHandler<GameData>.data.SetUnlockCoffee();
                }

                UnlockOBJ.SetActive(false);
                IsCanUpdate = true;
            });
        }
        /// <summary>
        /// 更新加成
        /// </summary>
        public override void CheckUpdate()
        {
            // Per-tick driver. It does nothing until the slot is unlocked and the unlock callback
            // has set IsCanUpdate.
            if (IsCanUpdate && IsUnlock)
            {
                m_MachineBox.CheckUpdate();
                if (m_WorkerMan != null)
                {
                    JuiceManShow();
                }
            }
        }

        public void JuiceManShow()
        {
            //出现厨师
            if (Time.time - LastJuiceManTime > NextJuiceManTime && m_WorkerMan.CurLevel >= 0 &&
                m_WorkerMan.CurLevel < 3 && !m_WorkerMan.IsShow)
            {
                if (GameCtrl.S.ui_ShopMan.IsShowTime == DataIndex)
                {
                    return;
                }
                // Each worker level reads its own requirement column; level 0 uses requirement 1.
                string condition = null;
                if (m_WorkerMan.CurLevel == 0)
                {
                    condition = TDFruitsTable.GetData(DataIndex).juiceMan1UnlockRequirement;
                }
                else if (m_WorkerMan.CurLevel == 1)
                {
                    condition = TDFruitsTable.GetData(DataIndex).juiceMan2UnlockRequirement;
                }
                else if (m_WorkerMan.CurLevel == 2)
                {
                    condition = TDFruitsTable.GetData(DataIndex).juiceMan3UnlockRequirement;
                }
                // Fields are parsed as target machine index, target level and hire cost. GameCtrl
                // decides whether that target has been met.
                m_WorkerMan.TargetMachineIndex = int.Parse(condition.Split(';')[0]);
                m_WorkerMan.TargetMachineLevel = int.Parse(condition.Split(';')[1]);
                m_WorkerMan.Cost = new BigInteger(condition.Split(';')[2]);
                if (GameCtrl.S.CheckJuiceMan(m_WorkerMan.TargetMachineIndex, m_WorkerMan.TargetMachineLevel))
                {
                    m_WorkerMan.Init(this, true);
                }
            }
        }

        public override void FallBackWorkerMan()
        {
            // Restarts the random wait that JuiceManShow compares against.
            LastJuiceManTime = Time.time;
            NextJuiceManTime = UnityEngine.Random.Range(minWorkerMan, maxWorkerMan);

            OnUpdateUIReward();
        }

        public override void ShowShopMan(UI_ShopTips shopMan)
        {
            ui_ShopMan = shopMan;
            // Attaches the shop figure to this slot's root, using this slot's index and an offset
            // of -40.
            ui_ShopMan.Init(m_Root, DataIndex, -40);

        }

        public override void ClearFactory()
        {
            // The base cleanup runs first. Updates then stop and the event handlers are removed
            // before the objects are destroyed.
            base.ClearFactory();
            IsCanUpdate = false;
            EventSystem.S.UnRegister(EventID.OnJuiceUpGrade, OnJuiceUpGrade);
            EventSystem.S.UnRegister(EventID.UnJuiceUpGrade, UnJuiceUpGrade);

            if (m_MachineBox != null)
            {
                m_MachineBox.Clear();
            }

            if (m_Root != null)
            {
                // Destroying the root also destroys every object parented under it, including the
                // overlay and the upgrade button.
                UnityEngine.Object.Destroy(m_Root);
            }
        }

    }
}
