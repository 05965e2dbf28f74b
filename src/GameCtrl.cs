/*
 * Runs the factory screen as a singleton. It builds one UI_Factory per table row for the active
 * type, juice or coffee, ticks each one every frame, and adds the shop man prompt, speech bubbles,
 * queued achievement pop-ups, offline welcome rewards and tutorial callbacks. InitMgr must be
 * called first: InitDefine sets FactoryType and its currency ids, InitFactory fills FactoryList,
 * and InitRes then reads FactoryList and seeds TimeChecker. Switching types runs ChangePush over
 * several frames with IsCanUpdate false, so Update leaves the half-built list alone. FactoryList,
 * TimeChecker and FactoryType are the state the methods share.
 */
using Qarth;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;

namespace SydaTia.Game
{
    /// <summary>
    /// Serializable cooldown and duration values for the fruit, juice and glass stages of one box.
    /// </summary>
    [System.Serializable]
    public class UI_BoxData
    {
        public float m_fruitCD;
        public float m_fruitDur;

        public float m_JuiceCD;
        public float m_JuiceDur;

        public float m_GlassCD;
        public float m_GlassDur;

        public UI_BoxData()
        {

        }

        /// <summary>
        /// The argument order is JuiceDur, GlassDur, GlassCD, JuiceCD, which differs from the field
        /// order; m_fruitCD and m_fruitDur keep their default of 0.
        /// </summary>
        public UI_BoxData(float JuiceDur, float GlassDur, float GlassCD, float JuiceCD)
        {
            m_JuiceCD = JuiceCD;
            m_JuiceDur = JuiceDur;
            m_GlassCD = GlassCD;
            m_GlassDur = GlassDur;
        }

    }
    public class GameCtrl : TMonoSingleton<GameCtrl>
    {
        public List<FactoryData> AllFactory = new List<FactoryData>();
        /// <summary>
        /// Holds one entry per row of the active type's table, in table order, and entry i has id i
        /// + 1; GetLevel and CheckJuiceMan take that 1-based id, while GetPersonID hands out
        /// 0-based positions.
        /// </summary>
        public List<UI_Factory> FactoryList = new List<UI_Factory>();

        public List<UI_BoxData> FactoryDataList = new List<UI_BoxData>();
        public UI_ShopTips ui_ShopMan;
        /// <summary>
        /// Gates Update; ChangePush and RestAllFactory set it false while they rebuild or reset the
        /// factories.
        /// </summary>
        public bool IsCanUpdate;
        public bool flag_ship;

        //Machine Data
        public bool IsRestore;
        /// <summary>
        /// These currency ids and the glass pool prefix below are set together by InitDefine for
        /// the active type.
        /// </summary>
        public int FactoryType;
        public int FactoryCoin;
        public int FactoryDiamond;
        public int FactoryMedal;
        public int FactorySellCount;
        public string FactoryGlass;
        //Time Data
        public int CurShopManID;
        /// <summary>
        /// Keeps the id returned by the Timer so ChangePush can cancel this post before posting a
        /// new one.
        /// </summary>
        private int Timer_CheckBubbleImg_ID;
        public float InitSpeed;


        /// <summary>
        /// FallBackShop sets this back to false.
        /// </summary>
        public bool CannotSell = false;
        /// <summary>
        /// Time.time of the last play-time save; it starts at 0, so the first save happens once
        /// Time.time passes 2.
        /// </summary>
        private float LastSaveTime;

        #region 教学引导
        //引导相关
        public function FastTapTips;
        /// <summary>
        /// Each tutorial callback is null when its step is inactive; CheckTips invokes the ones
        /// that are set.
        /// </summary>
        public function Step2;
        public function TapLevelUp;
        public function UnlockJuiceBox;
        public function ShopManTips;
        #endregion

        #region 成就相关
        /// <summary>
        /// Pending achievement texts, shown oldest first by ShowAchTips_OnebyOne.
        /// </summary>
        private List<string> AchievementList = new List<string>();
        private float LastAchTipsTime = 0f;
        public bool IsShowingAchTips = false;
        #endregion

        /// <summary>
        /// Timestamps in Time.time seconds per check; for LastShopMan, 0 means a shop man is out
        /// and a positive value is when he came back.
        /// </summary>
        private Dictionary<TimeCheck, float> TimeChecker = new Dictionary<TimeCheck, float>();
        //==========================================
        public void InitMgr()
        {
            // Juice is the starting type; InitDefine must run before InitFactory, which branches
            // on FactoryType.
            InitDefine(Define.FACTORY_TYPE_JUICE);

            IsRestore = false;

            // Clears every tutorial callback, so only the ones CheckGameTips sets afterward are
            // active.
            FastTapTips = null;
            Step2 = null;
            TapLevelUp = null;
            UnlockJuiceBox = null;
            ShopManTips = null;

            // InitFactory must run before InitRes, which reads FactoryList[1], and before the
            // panel is opened with the list.
            InitFactory();
            InitRes();
            UIMgr.S.OpenPanel(UIID.GamingPanel, FactoryList);
            // Updates begin only after the panel has been opened with the factories.
            IsCanUpdate = true;
            CheckGameTips();
            // CheckBubbleImg is posted to the Timer with 25 and -1; the id is kept for cancelling.
            Timer_CheckBubbleImg_ID = Timer.S.Post2Scale(CheckBubbleImg, 25, -1);

        }
        /// <summary>
        /// after InitFactory
        /// </summary>
        private void InitRes()
        {
            // A fresh ShopMan instance is loaded here; ChangePush calls InitRes again and loads
            // another.
            ui_ShopMan = UnityExtensions.LoadRes("ShopMan").transform.GetComponent<UI_ShopTips>();

            // A value of 1 is nonzero, so CheckShopMan's first search runs once Time.time passes
            // 11.
            TimeChecker.Add(TimeCheck.LastShopMan, 1);
            TimeChecker.Add(TimeCheck.LastSellPanel, 1);
            // Pools for both juice and coffee glasses, and the fruit pool, are registered on every
            // call, whichever type is active.
            GameObjectPoolMgr.S.AddPool("GlassAndJuice_1", ResLoader.Allocate("GlassAndJuice_1", null).LoadSync("GlassAndJuice_1") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("GlassAndJuice_2", ResLoader.Allocate("GlassAndJuice_2", null).LoadSync("GlassAndJuice_2") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("GlassAndJuice_3", ResLoader.Allocate("GlassAndJuice_3", null).LoadSync("GlassAndJuice_3") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("Fruit", ResLoader.Allocate("Fruit", null).LoadSync("Fruit") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("GlassAndCoffee_1", ResLoader.Allocate("GlassAndCoffee_1", null).LoadSync("GlassAndCoffee_1") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("GlassAndCoffee_2", ResLoader.Allocate("GlassAndCoffee_2", null).LoadSync("GlassAndCoffee_2") as GameObject, 20, 3);
            GameObjectPoolMgr.S.AddPool("GlassAndCoffee_3", ResLoader.Allocate("GlassAndCoffee_3", null).LoadSync("GlassAndCoffee_3") as GameObject, 20, 3);

            // Requires FactoryList to hold at least two entries; when the second factory is at
            // level 15 or higher, SetPigShow is called.
            if (FactoryList[1].CurLevel >= 15)
            {
                DataClassHandler<GameData>.data.SetPigShow();
            }
        }
        /// <summary>
        /// before InitRes
        /// </summary>
        private void InitFactory()
        {
            // Clearing first keeps a repeated call from appending a second set of factories.
            FactoryList.Clear();
            if (FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                for (int i = 0; i < TDFruitsTable.count; i++)
                {
                    // Ids start at 1 to match the 1-based lookups in GetLevel, CheckJuiceMan and
                    // GetUIData; ChangePush builds the same factories with true as the second
                    // argument.
                    UI_Factory f = new UI_Factory_Juice(i + 1, false);
                    FactoryList.Add(f);
                }
            }
            else if (FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                for (int i = 0; i < TDCoffeeTable.count; i++)
                {
                    UI_Factory f = new UI_Factory_Coffee(i + 1, false);
                    FactoryList.Add(f);
                }

            }
        }

        #region 引导、教学
        private void CheckGameTips()
        {
            CheckStep1();
        }

        private void CheckStep1()
        {
            // Runs only while the fast-tap flag is unset; the callback sets the flag and nulls
            // itself, so it runs once.
            if (!DataClassHandler<GameData>.data.Tips_JuicFast)
            {
                FastTapTips = delegate ()
                {
                    DataClassHandler<GameData>.data.Tips_JuicFast = true;
                    FastTapTips = null;
                };
                // Places the guide hand at offset (160, -20) on the first factory's machine box,
                // with guide id 1.
                ShowTips(FactoryList[0].m_MachineBox.m_RectTransform, new Vector3(160, -20, 0), 1);
                var t = FactoryList[0].m_MachineBox.m_RectTransform.GetChild(0);
                // Each click on the box's first child then calls CheckTips, which counts down
                // TapCount before FastTapTips runs.
                t.GetComponent<Button>().onClick.AddListener(CheckTips);
            }
        }
        #endregion
        //====================================切换机制=================
        public void ChangeFactory()
        {
            // The loading panel opens before the teardown so ChangePush can report progress to it.
            UIMgr.S.OpenPanel(UIID.LoadingPanel);
            // Saves the last time for the type being left and starts building the other type; a
            // FactoryType that is neither starts no coroutine.
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                DataClassHandler<GameData>.data.SetLastJuiceTime();
                StartCoroutine(GameCtrl.S.ChangePush(Define.FACTORY_TYPE_COFFEE));

            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                DataClassHandler<GameData>.data.SetLastCoffeeTime();
                StartCoroutine(GameCtrl.S.ChangePush(Define.FACTORY_TYPE_JUICE));
            }
            CurShopManID = -1;

            // StartCoroutine runs ChangePush up to its first yield, and InitDefine is called
            // before that yield, so FactoryType already names the new type when CheckLeaveTime
            // runs.
            new ProcessFunction(1f, CheckLeaveTime);
        }

        public void CheckLeaveTime()
        {
            // Reads the saved time string of the active type, the one being entered after a
            // switch.
            string LastTime = null;
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                LastTime = DataClassHandler<GameData>.data.lastJuiceTimeString;
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                LastTime = DataClassHandler<GameData>.data.lastCoffeeTimeString;
            }

            // A stored value of "0" skips the welcome reward, but the time is still stamped below.
            if (LastTime != "0")
            {
                DateTime now = Convert.ToDateTime(LastTime);
                // Whole seconds since the saved time, capped at 7200 on the next step.
                int sec = (int)(DateTime.Now - now).TotalSeconds;

                #region Time Area
                sec = Math.Min(sec, 7200);
                #endregion
                // Needs at least 30 seconds away; VIP doubling comes after the cap, so 3 hours
                // away gives 7200 s and 240 units, or 14400 s and 480 units with VIP.
                if (sec / 30 >= 1)
                {
                    if (DataClassHandler<GameData>.data.isBuyVIP)
                    {
                        sec *= 2;
                    }

                    UIMgr.S.OpenTopPanel(UIID.WelcomePanel, null, sec / 30);
                }
            }
            // Stamps the current time for the active type so the next return counts from now.
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                DataClassHandler<GameData>.data.SetLastJuiceTime();
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                DataClassHandler<GameData>.data.SetLastCoffeeTime();
            }
        }
        //索引唯一标识定义
        private void InitDefine(int index)
        {
            // Any index other than juice or coffee changes FactoryType but leaves the previous
            // currency ids and prefix.
            FactoryType = index;
            if (FactoryType == Define.FACTORY_TYPE_COFFEE)//咖啡定义
            {
                FactoryCoin = Define.CURRENCY_COIN_Coffee;
                FactoryDiamond = Define.CURRENCY_DIAMOND_Coffee;
                FactoryMedal = Define.CURRENCY_MEDAL_Coffee;
                FactorySellCount = Define.CURRENCY_SellCount_Coffee;
                // The prefix matches the pool names added in InitRes, which end in _1 to _3.
                FactoryGlass = "GlassAndCoffee_";
            }
            else if (FactoryType == Define.FACTORY_TYPE_JUICE)//果汁定义
            {
                FactoryCoin = Define.CURRENCY_COIN;
                FactoryDiamond = Define.CURRENCY_DIAMOND;
                FactoryMedal = Define.CURRENCY_MEDAL;
                FactorySellCount = Define.CURRENCY_SellCount;
                FactoryGlass = "GlassAndJuice_";
            }
        }

        IEnumerator ChangePush(int index)
        {
            // Stops Update from ticking factories while the list is torn down and rebuilt.
            IsCanUpdate = false;

            // Cleared because InitRes adds its keys again with Dictionary.Add, which throws on a
            // key that already exists.
            TimeChecker.Clear();
            ((GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel)).Clear();
            for (int i = 0; i < FactoryList.Count; i++)
            {
                // Each factory is cleared before the list is emptied.
                FactoryList[i].ClearFactory();
            }
            FactoryList.Clear();
            // Switches FactoryType, the currency ids and the prefix before the new factories are
            // built.
            InitDefine(index);
            EventSystem.S.Send(EventID.LoadingPanelDur, "ClearFactory", 0.1f);
            // Each yield return 0 waits one frame, so the loading panel can show each step.
            yield return 0;
            if (index == Define.FACTORY_TYPE_JUICE)
            {
                // The factories share 0.8 of the loading progress; with 4 rows, for example, each
                // step sends 0.2.
                float every = 0.8f / TDFruitsTable.count;
                for (int i = 0; i < TDFruitsTable.count; i++)
                {
                    UI_Factory f = new UI_Factory_Juice(i + 1, true);
                    FactoryList.Add(f);
                    EventSystem.S.Send(EventID.LoadingPanelDur, "InitJuieFactoryData", every);
                    yield return 0;
                }

            }
            else if (index == Define.FACTORY_TYPE_COFFEE)
            {
                float every = 0.8f / TDCoffeeTable.count;
                for (int i = 0; i < TDCoffeeTable.count; i++)
                {
                    UI_Factory f = new UI_Factory_Coffee(i + 1, true);
                    FactoryList.Add(f);
                    EventSystem.S.Send(EventID.LoadingPanelDur, "InitJCoffeeFactoryData", every);
                    yield return 0;
                }
            }

            // Runs after the rebuild because InitRes reads FactoryList[1].
            InitRes();
            ((GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel)).Init(FactoryList);
            // Cancels the old bubble post before reposting, so the new list gets its own timer.
            Timer.S.Cancel(Timer_CheckBubbleImg_ID);
            Timer_CheckBubbleImg_ID = Timer.S.Post2Scale(CheckBubbleImg, 25, -1);
            IsRestore = false;
            EventSystem.S.Send(EventID.LoadingPanelDur, "InitFactoryData", 0.99f);
            // Waits 0.35 s after reporting 0.99 before updates resume and the final value 1 is
            // sent.
            yield return new WaitForSeconds(0.35f);
            IsCanUpdate = true;
            EventSystem.S.Send(EventID.LoadingPanelDur, "FactoryFinish", 1);
            // Asks listeners to refresh coin displays for the new currency ids.
            EventSystem.S.Send(EventID.OnCoinFresh);
            yield return 0;
        }

        //===========================================================
        void Update()
        {
            // Skipped while ChangePush or RestAllFactory has updates switched off.
            if (IsCanUpdate == false)
            {
                return;
            }
            // Each frame, every factory is checked first, then the achievement queue, the shop man
            // and the play-time save.
            for (int i = 0; i < FactoryList.Count; i++)
            {
                FactoryList[i].CheckUpdate();
            }
            ShowAchTips_OnebyOne();
            CheckShopMan();
            SaveLastPlayTime();
        }

        private void SaveLastPlayTime()
        {
            // Writes the last play time at most once per 2 seconds of Time.time.
            if (Time.time-LastSaveTime>2f)
            {
                DataClassHandler<GameData>.data.SetLastPlayTime();
                LastSaveTime = Time.time;
            }
        }

        public bool CheckJuiceMan(int index, int level)
        {
            // The index is 1-based and must be at least 1; an index past the end returns false,
            // for example 5 with 4 factories.
            if (FactoryList.Count < index)
            {
                return false;
            }
            return FactoryList[index - 1].CurLevel >= level;
        }
        #region 上去告诉我的方法
        private void CheckShopMan()
        {
            // The indexer throws if InitRes has not added this key.
            float Last = TimeChecker[TimeCheck.LastShopMan];
            BigInteger maxvalue = 0;
            UI_Factory TheFactory = null;
            // Searches only while no shop man is out (value nonzero) and more than 10 s have
            // passed since the stored time.
            if (Last != 0 && Time.time - Last > 10)
            {

                for (int i = 0; i < FactoryList.Count; i++)
                {
                    // Picks the active factory above level 5, with its worker not shown, whose
                    // GetValueMin is highest; ties keep the earlier factory, and values not above
                    // 0 are never picked.
                    if (FactoryList[i].GetActive() == true && FactoryList[i].CurLevel > 5)
                    {
                        var value = FactoryList[i].uiFactoryData.GetValueMin;
                        if (value > maxvalue && FactoryList[i].m_WorkerMan.IsShow == false)
                        {
                            TheFactory = FactoryList[i];
                            maxvalue = value;
                        }
                    }
                }
            }
            if (TheFactory != null)
            {
                TheFactory.ShowShopMan(ui_ShopMan);
                // Marks the shop man as out, which stops further searches until FallBackShop
                // stores a new time.
                TimeChecker[TimeCheck.LastShopMan] = 0;
            }
        }
        #endregion

        //================================================================================
        #region 对话
        private void CheckBubbleImg(int a)
        {
            // GetPersonID builds a new list on each call, and it is called up to three times here.
            if(GetPersonID().Count <= 0)
            {
                return;
            }
            // Random.Range with int bounds excludes the upper bound, so the index covers every
            // entry of the list.
            ShowPersonBubble(GetPersonID()[UnityEngine.Random.Range(0,GetPersonID().Count)]);
        }
        public List<int> GetPersonID()
        {
            List<int> idlist = new List<int>();
            for (int i = 0; i < FactoryList.Count; i++)
            {
                // Adds 0-based positions in FactoryList for factories that have a person box.
                if (FactoryList[i].m_PersonBox != null)
                {
                    idlist.Add(i);
                }
            }
            return idlist;
        }
        private void ShowPersonBubble(int index)
        {
            // The bubble is the first child of the person box, and its text is the bubble's first
            // child.
            Transform bubbleimg = FactoryList[index].m_PersonBox.transform.GetChild(0);
            bubbleimg.gameObject.SetActive(true);
            // Random.Range(7, 16) gives a content id from 7 to 15, and that row's language index
            // selects the text.
            bubbleimg.GetChild(0).GetComponent<Text>().text = TDLanguageTable.Get(TDContentTable.GetData(UnityEngine.Random.Range(7, 16)).languageIndex);
            // Scales in over 0.2 s; the Timer callback, posted with 5, scales it back to 0 and
            // deactivates it only after that tween completes.
            bubbleimg.DOScale(1, 0.2f);
            Timer.S.Post2Scale((Int32 a) =>
            {
                bubbleimg.DOScale(0, 0.2f).OnComplete(delegate ()
                {
                    bubbleimg.gameObject.SetActive(false);
                });
            }, 5);
        }

        public void FallBackShop()
        {
            // Storing Time.time marks the shop man as back and restarts CheckShopMan's 10-second
            // wait.
            TimeChecker[TimeCheck.LastShopMan] = Time.time;
            EventSystem.S.Send(EventID.FreshShopManColor, 0);
            GameCtrl.S.CannotSell = false;

        }
        #endregion

        #region Data
        public BigInteger GetRewardPerMin()
        {
            BigInteger value = 0;
            for (int i = 0; i < FactoryList.Count; i++)
            {
                // Only factories above level 0 add to the total; GetRewardPerSecond sums
                // CheckSecondValue the same way.
                if (FactoryList[i].CurLevel > 0)
                {
                    value += FactoryList[i].CheckMinValue();
                }
            }
            return value;
        }

        public BigInteger GetRewardPerSecond()
        {
            BigInteger value = 0;
            for (int i = 0; i < FactoryList.Count; i++)
            {
                if (FactoryList[i].CurLevel > 0)
                {
                    value += FactoryList[i].CheckSecondValue();
                }
            }
            return value;
        }
        #endregion

        #region 点击放弃机器 但是不影响其他机器的展示
        //点击放弃过后 会将当前的 机器的数据全部置为0但是不会影响数据的统计结果 即放弃机器不能重置关键性的统计记录
        public void RestAllFactory()
        {
            // RestData resets the saved data of the active type only, and RestCoin gets that
            // type's coin id.
            this.IsRestore = true;
            RestData();
            DataClassHandler<GameData>.data.RestCoin(GameCtrl.S.FactoryCoin);
            // Updates stay off while every factory is reset, then resume at the end.
            IsCanUpdate = false;
            for (int i = 0; i < FactoryList.Count; i++)
            {
                FactoryList[i].RestFactory();
            }
            ui_ShopMan.Reset();
            // FallBackShop restarts the shop man wait and clears CannotSell after the reset.
            FallBackShop();
            EventSystem.S.Send(EventID.OnCoinFresh);
            ((GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel)).GetRectRoot().transform.gameObject.SetActive(false);
            ((GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel)).GetRectRoot().transform.gameObject.SetActive(true);
            IsCanUpdate = true;
        }

        public void RestData()
        {
            // Only the saved data of the active type is reset; the other type's data is left
            // alone.
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                DataClassHandler<GameData>.data.CoffeeData.ResetCoffeeData();
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                DataClassHandler<GameData>.data.FruitData.ResetFruitsData();
            }
        }
        #endregion
        /// <summary>
        /// 显示引导动画，并返回动画的Transform，便于进行删除
        /// </summary>
        public Transform ShowTips(RectTransform rect, Vector3 temp, int guideID = 0)
        {
            // A new guide hand is loaded on each call; SetParent with false keeps its local
            // values, so the offset below is measured from rect's pivot.
            Transform hand = UnityExtensions.LoadRes("GuideHand").transform;
            hand.SetParent(rect,false);
            hand.localPosition = Vector3.zero + temp;
            hand.GetComponent<MyGuide>().Init(guideID);
            return hand;
        }
        public void CheckTips()
        {
            // Nothing happens unless MyGuideMgr has a delegate set.
            if (MyGuideMgr.S.MyGuideDel != null)
            {
                // While the fast-tap step is pending, each click lowers TapCount; on the third
                // click FastTapTips runs and MyGuideDel gets 0, and the return skips the other
                // steps on every such click.
                if (FastTapTips != null)
                {
                    TapCount--;
                    if (TapCount <= 0)
                    {
                        FastTapTips();
                        MyGuideMgr.S.MyGuideDel(0);
                    }
                    return;
                }
                // Otherwise every step callback that is set runs on the same click, in this order;
                // TapLevelUp also calls MyGuideDel with 1.
                if (TapLevelUp != null)
                {
                    TapLevelUp();
                    MyGuideMgr.S.MyGuideDel(1);
                }
                if (Step2 != null)
                {
                    Step2();
                }
                if (UnlockJuiceBox != null)
                {
                    UnlockJuiceBox();
                }
                if (ShopManTips != null)
                {
                    ShopManTips();
                }
            }
        }
        public int GetLevel(int index)
        {

            // The index is 1-based, so 1 reads FactoryList[0].
            return FactoryList[index - 1].CurLevel ;
        }

        #region 成就
        public void AddAchievementTipsList(string intrduction)
        {
            // A text already waiting is dropped, but once shown and removed it can be queued
            // again.
            if (AchievementList.Contains(intrduction))
            {
                return;
            }
            AchievementList.Add(intrduction);
        }

        /// <summary>
        /// Shows one pop-up at a time, at least 2.5 s apart. Nothing here clears IsShowingAchTips, so
        /// the next pop-up waits until it is reset.
        /// </summary>
        private void ShowAchTips_OnebyOne()
        {
            if (AchievementList.Count <= 0)
            {
                return;
            }
            if (Time.time - LastAchTipsTime > 2.5f && !IsShowingAchTips)
            {
                IsShowingAchTips = true;
                UIMgr.S.OpenTopPanel(UIID.AchievementTipsPanel, null, AchievementList[0]);
                // Removing the shown text makes the list a first-in, first-out queue.
                AchievementList.RemoveAt(0);
                LastAchTipsTime = Time.time;
            }
        }
        #endregion
        #region 其他方法
        public Dictionary<TimeCheck, float> GetTimeChecker()
        {
            // Returns the dictionary itself, not a copy, so changes made by callers affect
            // CheckShopMan.
            return TimeChecker;
        }

        /// <summary>
        /// Clicks left before FastTapTips runs; only CheckTips changes it, and it starts at 3.
        /// </summary>
        private int TapCount = 3;

        /// <summary>
        /// The FactoryType parameter hides the field of the same name, so juice is used unless a
        /// caller passes a type; any other type returns data with default values.
        /// </summary>
        public UIFactoryData GetUIData(int index, int CurLevel, int FactoryType = Define.FACTORY_TYPE_JUICE)
        {
            UIFactoryData data = new UIFactoryData();

            if (FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                // Both level tables hold every factory's levels in one run, and the row is this
                // factory's levelCount × (index − 1) + CurLevel; levelCount 50, index 3 and level
                // 4 give row 104.
                int tol = TDFruitsTable.dataList[(index - 1)].levelCount * (index - 1) + CurLevel;
                TDFruitsLevel fruitlevel = TDFruitsLevelTable.GetData(tol);
                data.GetValueMin = new BigInteger(fruitlevel.revenueRate);
                data.BaseValue = new BigInteger(fruitlevel.baseValue);
                data.Intervalx1000 = fruitlevel.interval;
                data.Interval = fruitlevel.interval / 1000;
                data.UpCost = new BigInteger(fruitlevel.upCost);
            }
            else if (FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                // Coffee uses the same row formula with its own tables.
                int tol = TDCoffeeTable.dataList[(index - 1)].levelCount * (index - 1) + CurLevel;
                TDCoffeeLevel coffeelevel = TDCoffeeLevelTable.GetData(tol);
                data.GetValueMin = new BigInteger(coffeelevel.revenueRate);
                data.BaseValue = new BigInteger(coffeelevel.baseValue);
                data.Intervalx1000 = coffeelevel.interval;
                data.Interval = coffeelevel.interval / 1000;
                data.UpCost = new BigInteger(coffeelevel.upCost);
            }
            return data;
        }
        #endregion
    }
}
