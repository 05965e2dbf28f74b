/*
 * Drives one factory's production machine on screen: it builds the juice or coffee machine prefab
 * and picks a tier of 1 to 3 from the factory level. CheckUpdate and TapGlassJuic both turn into
 * glasses through CheckGlasses, which takes a pooled glass. ShowGlass1 then fills that glass,
 * moves it along the road, and on arrival pays coins, feeds the shop character and recycles it.
 * IsJuicing and lastJuiceTime allow one automatic fill at a time, spaced by ShowGlassCD. NextLevel
 * slides the machine out and back in at the next tier, and uvmove scrolls the road texture.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Qarth;
using SydaTia.Game;
using Spine.Unity;
namespace SydaTia.Game
{
    /// <summary>
    /// Plain class owned by a UI_Factory. It reads that factory's level, type, positions and shop
    /// character, and it tracks the glasses and fruit it spawns in Dic_GlassPF and Dic_FruitPF,
    /// keyed by object name.
    /// </summary>
    public class UI_MachineBox
    {
        public UI_Factory MainFactory;
        public GameObject m_Root;
        public RectTransform m_ScaleRoot;
        public RectTransform m_RectTransform;
        public RectTransform JuicBoxRoot;
        /// <summary>
        /// Spine graphic of the machine; PlayAni drives its animation state.
        /// </summary>
        public SkeletonGraphic m_JuiceBox;
        public GameObject JuiceStream;
        public GameObject WaterRoot;
        private Vector2 JuiceSE = new Vector2(-350f, -250f);
        public UI_BoxData m_Data;
        private int Glassid;
        private string GlassTypeid;
        private int Fruitid = 0;
        private string FruitTypeid;
        private float SpeedOr = 0.5f;
        public bool IsCanUpdate;
        /// <summary>
        /// Seconds an automatic glass must wait after the previous fill finished, taken from the
        /// factory's Interval.
        /// </summary>
        private float ShowGlassCD;
        /// <summary>
        /// Road speed in units per second; ShowGlass1 divides 500 by it to get a glass's travel
        /// time.
        /// </summary>
        private float MoveSpeed = 135f;
        private float FruitDur;
        private ResLoader m_FruitPiceLoader;
        private ResLoader m_GlassLoader;
        private ResLoader m_WaterLoader;
        private ResLoader m_RoadLoader;
        /// <summary>
        /// Glasses that have reached the road, keyed PoolName_id like their object names, so Clear
        /// can stop and recycle them.
        /// </summary>
        private Dictionary<string, GlassData> Dic_GlassPF = new Dictionary<string, GlassData>();
        /// <summary>
        /// In-flight fruit keyed Fruit_id; each entry removes itself when its arc finishes.
        /// </summary>
        private Dictionary<string, FruitData> Dic_FruitPF = new Dictionary<string, FruitData>();
        private uvmove LoadMove;
        /// <summary>
        /// Machine tier from 1 to 3, derived from the factory level. It selects the glass pool, the
        /// child slots, the positions and the stream object.
        /// </summary>
        public int CurLevel = 1;
        private List<GameObject> InGroundGlass = new List<GameObject>();
        private float LastTapTime;
        /// <summary>
        /// Minimum seconds between taps that spawn a glass; taps inside this window only replay the
        /// bounce and the animation.
        /// </summary>
        private float LastTapCD = 0.5f;
        public UI_MachineBox(UI_Factory factor)
        {
            InitData(factor);
        }

        /// <summary>
        /// Resets pacing for a fresh or reused factory and builds the machine once. With flag set,
        /// it calls NextLevel(1), which restarts at tier 1 and animates up so the box ends at tier
        /// 2. Otherwise the tier comes straight from the factory level.
        /// </summary>
        public void InitData(UI_Factory factor, bool flag = false)
        {
            // Replacing Dic_GlassPF drops any entries still in it, so a later Clear reaches only
            // glasses registered after this point.
            Dic_GlassPF= new Dictionary<string, GlassData>();
            Glassid = 0;
            // Default pace: a fruit every 0.7 s, a 0.4 s fruit arc and a 0.5 s glass fill.
            m_Data = new UI_BoxData() { m_fruitCD = 0.7f, m_fruitDur = 0.4f, m_JuiceDur = 0.5f };
            MainFactory = factor;
            ShowGlassCD = MainFactory.uiFactoryData.Interval;
            FruitDur = m_Data.m_fruitDur;
            //创建机器
            if (m_Root == null)
            {
                // The machine prefab and its placement depend on the factory type. The root is
                // built only while m_Root is null, so later InitData calls reuse it and InitRes
                // runs only once.
                if (MainFactory.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    m_Root = "JuiceBox_Clone".LoadRes();
                    // The juice machine scales both its inner graphic and its root by 0.83.
                    m_Root.transform.GetChild(0).GetChild(0).transform.localScale = Vector3.one * 0.83f;
                    m_ScaleRoot = m_Root.transform.GetChild(0).GetComponent<RectTransform>();
                    m_RectTransform = m_Root.transform.GetComponent<RectTransform>();
                    m_RectTransform.SetParent(MainFactory.m_RectTransform);
                    m_RectTransform.transform.localPosition = new Vector3(-182f, 100f, 0f);
                    m_RectTransform.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_RectTransform.transform.localScale = Vector3.one * 0.83f;
                }
                else if (MainFactory.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    m_Root = "CoffeeBox_Clone".LoadRes();
                    m_ScaleRoot = m_Root.transform.GetChild(0).GetComponent<RectTransform>();
                    m_RectTransform = m_Root.transform.GetComponent<RectTransform>();
                    m_RectTransform.SetParent(MainFactory.m_RectTransform);
                    m_RectTransform.transform.localPosition = new Vector3(-163.66f, 52.1f, 0f);
                    m_RectTransform.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_RectTransform.transform.localScale = Vector3.one;

                }
                // InitRes needs m_RectTransform and m_Root, so it runs only after the prefab is
                // placed.
                InitRes();
            }
            if (flag)
            {
                NextLevel(1);
            }
            else
            {
                // Tier bands: a factory level up to 30 is tier 1, 31 to 60 is tier 2, and 61 or
                // above is tier 3. For example, level 45 gives tier 2.
                if (factor.CurLevel <= 30)
                {
                    CurLevel = 1;
                }
                else if (factor.CurLevel >= 61)
                {
                    CurLevel = 3;
                }
                else
                {
                    CurLevel = 2;
                }
                if (MainFactory.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    // WaterRoot and JuiceStream are only created for the juice machine, so this
                    // branch must stay limited to FactoryType 0.
                    JuiceStream.SetActive(false);
                    // Child CurLevel-1 of WaterRoot is the stream for this tier; the old stream is
                    // hidden first so only one shows.
                    JuiceStream = WaterRoot.transform.GetChild(CurLevel - 1).gameObject;
                }


            }
            // A locked factory leaves IsCanUpdate false, so CheckUpdate produces no automatic
            // glasses until Unlock.
            IsCanUpdate = MainFactory.IsUnLock;



        }
        /// <summary>
        /// Allocates the sprite loaders, initialises the Spine skin, wires the tap button and sets
        /// the road and glass speeds from the factory level.
        /// </summary>
        private void InitRes()
        {
            m_FruitPiceLoader = ResLoader.Allocate("FruitsPices");
            m_RoadLoader = ResLoader.Allocate("RoadAtlas");
            // The glass and water loaders are created only when the factory names an atlas.
            if (!string.IsNullOrEmpty(MainFactory.GlassCupAtlas))
            {
                m_GlassLoader = ResLoader.Allocate(MainFactory.GlassCupAtlas);
            }
            if (!string.IsNullOrEmpty(MainFactory.WaterAtlas))
            {
                m_WaterLoader = ResLoader.Allocate(MainFactory.WaterAtlas);
            }
            JuicBoxRoot = m_RectTransform.GetChild(0).GetComponent<RectTransform>();
            m_JuiceBox = m_RectTransform.GetChild(0).GetChild(0).GetComponent<SkeletonGraphic>();
            string str = MainFactory.SpineSkinID;
            // Setting initialSkinName before Initialize(true) makes the rebuilt skeleton start
            // with the factory's skin.
            m_JuiceBox.initialSkinName = MainFactory.SpineSkinID;
            m_JuiceBox.Initialize(true);
            if (MainFactory.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                // UpdateFruit runs only while lastFruitTime is above 0, and only this juice branch
                // sets it.
                lastFruitTime = Time.time;
                WaterRoot = "OutJuice".LoadRes();
                WaterRoot.transform.SetParent(JuicBoxRoot.transform.GetChild(0).transform);
                WaterRoot.transform.localScale = Vector3.one;
                WaterRoot.transform.localPosition = Vector3.one;
                // Child i of WaterRoot gets the skin's juice sprite on itself and on its first i
                // children, so child 0 sets one image and child 2 sets three.
                for (int i = 0; i < WaterRoot.transform.childCount; i++)
                {
                    WaterRoot.transform.GetChild(i).GetComponent<Image>().sprite = m_WaterLoader.FindSprite("juiceAtlasSpritesData", "j_" + str);
                    for (int j = i - 1; j >= 0; j--)
                    {
                        WaterRoot.transform.GetChild(i).GetChild(j).GetComponent<Image>().sprite = m_WaterLoader.FindSprite("juiceAtlasSpritesData", "j_" + str);
                    }
                }
                JuiceStream = WaterRoot.transform.GetChild(0).gameObject;
                LoadMove = m_Root.transform.GetChild(1).GetComponent<uvmove>();
                // Provisional road speed; both speeds are recomputed with the AB test factor at
                // the end of this method.
                LoadMove.Speed = 0.25f + MainFactory.CurLevel / 300f;
                LoadMove.transform.GetComponent<Image>().sprite = m_RoadLoader.FindSprite("RoadAtlasSpritesData", $"JuiceRoad_{MainFactory.DataIndex}");
            }
            else if (MainFactory.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                LoadMove = m_Root.transform.GetChild(1).GetComponent<uvmove>();
                LoadMove.Speed = 0.25f + MainFactory.CurLevel / 300f;
                LoadMove.transform.GetComponent<Image>().sprite = m_RoadLoader.FindSprite("RoadAtlasSpritesData", $"CoffeeRoad_{MainFactory.DataIndex}");
            }
            // Clicking the machine's first child runs TapGlassJuic. InitRes runs once per machine,
            // so the listener is added once.
            m_Root.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(TapGlassJuic);
            if (MainFactory.CurLevel <= 30)
            {
                CurLevel = 1;
            }
            else if (MainFactory.CurLevel >= 61)
            {
                CurLevel = 3;
            }
            else
            {
                CurLevel = 2;
            }
            // Places the machine box at the x offset that JuiceBoxPosX holds for its tier.
            m_Root.transform.GetChild(0).transform.localPosition = new Vector3(MainFactory.JuiceBoxPosX[CurLevel - 1], JuicBoxRoot.localPosition.y, 0);
            m_RectTransform.gameObject.SetActive(MainFactory.IsUnLock);
            // Speeds grow with the factory level and are scaled by the coffee speed test value. At
            // level 10 with a factor of 1, MoveSpeed is 135 + 24 = 159 and the road scrolls at
            // 0.25 + 10/300 ≈ 0.283.
            MoveSpeed = (135f + MainFactory.CurLevel * 2.4f) * GameplayMgr.S.GetABTest_Data_CoffeeSpeed();
            LoadMove.Speed = (0.25f + MainFactory.CurLevel / 300f) * GameplayMgr.S.GetABTest_Data_CoffeeSpeed();
        }
        /// <summary>
        /// Per-update entry for automatic production. It does nothing while IsCanUpdate is false
        /// and spawns only when the factory's worker is showing fruit.
        /// </summary>
        public void CheckUpdate()
        {

            if (!IsCanUpdate)
            {
                return;
            }
            if (MainFactory.m_PersonBox != null && MainFactory.m_WorkerMan.IsShowFruit)
            {
                UpdateJuicGlass();
            }
        }
        private ProcessFunction ScalePF;
        private ProcessFunction AnimPF;
        /// <summary>
        /// True when there is no worker or the worker's level is below 1; TapGlassJuic plays the
        /// machine animation only then, except in coffee factories.
        /// </summary>
        private bool GetJuiceManInPos()
        {
            if (MainFactory.m_WorkerMan != null)
            {
                return MainFactory.m_WorkerMan.CurLevel < 1;
            }
            return true;
        }
        /// <summary>
        /// Tap handler: it restarts a short bounce, replays the machine animation when allowed and,
        /// at most once per LastTapCD, spawns a glass directly.
        /// </summary>
        public void TapGlassJuic()
        {
            // Stopping the old bounce first keeps two scale tweens from writing m_ScaleRoot at
            // once.
            if (ScalePF != null)
            {
                ScalePF.StopUpdatef();
                ScalePF = null;
            }
            if (GetJuiceManInPos() || GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                string animStr = MainFactory.MashineName + MainFactory.GetAnimLevel().ToString();
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    // Coffee machines use the machine tier in the animation name instead of
                    // GetAnimLevel.
                    animStr = MainFactory.MashineName + CurLevel.ToString();
                }
                PlayAni(0, animStr, false);
                if (AnimPF != null)
                {
                    AnimPF.StopAddOnceUpdate();
                }
                // A follow-up ProcessFunction plays the _jz variant and re-checks the same
                // condition when it runs; the previous one is stopped first.
                AnimPF = new ProcessFunction(1, delegate ()
                {
                    if (GetJuiceManInPos() || GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                    {
                        PlayAni(0, MainFactory.MashineName + MainFactory.GetAnimLevel().ToString() + "_jz", false);
                    }
                });
            }

            ScalePF = new ProcessFunction(0, 0f, 1, 0.25f, (a) =>
            {
                // Parabolic bounce over 0.25 s: the scale is 1 at a = 0 and at a = 1, and it peaks
                // at 1.1 at a = 0.5.
                var s = -0.4f * a * a + 0.4f * a + 1f;
                m_ScaleRoot.localScale = Vector3.one * s;
            }, null);

            // Tap-spawned glasses are spaced only by LastTapCD, not by ShowGlassCD or IsJuicing,
            // so a tap can start a glass while another is still filling.
            if (Time.time - LastTapTime > LastTapCD)
            {
                AudioMgr.S.PlaySound("TapClassJuic");
                LastTapTime = Time.time;
                IsJuicing = true;
                CheckGlasses(true);
            }
        }
        /// <summary>
        /// Returns the machine to tier 1 and stops automatic production. Initialize(true) rebuilds
        /// the skeleton's animation state, which is why the idle animation is set again after it.
        /// </summary>
        public void Reset()
        {
            IsCanUpdate = false;
            CurLevel = 1;
            PlayAni(0, MainFactory.MashineName + "1_jz", false);
            m_JuiceBox.Initialize(true);
            PlayAni(0, MainFactory.MashineName + "1_jz", false);
            if (MainFactory.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                JuiceStream.gameObject.SetActive(false);
                // Points JuiceStream at the tier-1 stream after hiding the old one.
                JuiceStream = WaterRoot.transform.GetChild(CurLevel - 1).gameObject;
            }
        }
        /// <summary>
        /// Stops production, then stops the tweens of every registered glass and fruit and returns
        /// their objects to the pool.
        /// </summary>
        public void Clear()
        {
            IsCanUpdate = false;
            if (JuiceStream)
            {
                JuiceStream.gameObject.SetActive(false);
            }
            foreach (var TempData in Dic_GlassPF)
            {
                if (TempData.Value.JuicePF != null)
                {
                    TempData.Value.JuicePF.StopUpdatef();
                }
                if (TempData.Value.GlassPF != null)
                {
                    TempData.Value.GlassPF.StopUpdatef();
                }
                GameObjectPoolMgr.S.Recycle(TempData.Value.PoolName, TempData.Value.Obj);
            }
            foreach (var TempData in Dic_FruitPF)
            {
                if (TempData.Value.FruitPF != null)
                {
                    Log.e(TempData.Key);
                    TempData.Value.FruitPF.StopUpdatef();

                }
                GameObjectPoolMgr.S.Recycle(TempData.Value.PoolName, TempData.Value.Obj);
            }
        }
        /// <summary>
        /// Sets a slower pace: a fruit every 1.5 s, the glass interval back to the factory value,
        /// half-speed animations on the machine and the person, and road speeds recomputed.
        /// </summary>
        private void CheckFast()
        {
            m_Data.m_fruitCD = 1.5f;
            ShowGlassCD = MainFactory.uiFactoryData.Interval;
            m_JuiceBox.AnimationState.TimeScale = 0.5f;
            m_Data.m_JuiceDur = 0.5f;
            if (MainFactory.m_PersonBox != null)
            {
                MainFactory.m_PersonBox.AnimationState.TimeScale = 0.5f;
            }
            ChangeJuiceRoadSpeed();
        }
        /// <summary>
        /// Every animation change also forces the machine's timescale to 0.5, so its Spine
        /// animations play at half speed.
        /// </summary>
        public void PlayAni(int index, string name, bool loop)
        {
            m_JuiceBox.AnimationState.SetAnimation(index, name, loop);
            m_JuiceBox.AnimationState.TimeScale = 0.5f;
        }
        private float lastFruitTime;
        /// <summary>
        /// Spawns a fruit every m_fruitCD seconds. The id and the timer advance before pool
        /// allocation, so a failed allocation still uses up that slot.
        /// </summary>
        public void UpdateFruit()
        {
            if (lastFruitTime > 0)
            {
                if (Time.time - lastFruitTime > m_Data.m_fruitCD)
                {
                    Fruitid++;
                    lastFruitTime = Time.time;
                    GameObject tempObj = GameObjectPoolMgr.S.Allocate("Fruit");
                    if (tempObj == null)
                    {
                        return;
                    }
                    tempObj.name = "Fruit_" + Fruitid;
                    tempObj.GetComponent<RectTransform>().SetParent(MainFactory.m_Root.transform);
                    tempObj.GetComponent<Image>().sprite = m_FruitPiceLoader.FindSprite("FruitsPicesSpritesData", "FruitsPices" + MainFactory.DataIndex);
                    tempObj.transform.localScale = Vector3.one * 0.82f;
                    tempObj.SetActive(true);
                    CreatFruit(tempObj, Fruitid.ToString());
                }
            }
        }
        /// <summary>
        /// Flies the fruit along a quadratic arc over m_fruitDur seconds, then recycles it and
        /// drops its dictionary entry.
        /// </summary>
        private void CreatFruit(GameObject fruit, string ID)
        {
            string PoolName = "Fruit";
            FruitPF = new ProcessFunction(0, 0f, 1, m_Data.m_fruitDur, (a) =>
            {
                // The arc runs from (-312, -10) at a = 0 to about (-169, 51) at a = 1, and y peaks
                // near 159 at a ≈ 0.56.
                var x = 38.3f * a * a + 104.6f * a - 312f;
                var y = -548.3f * a * a + 609.3f * a - 10;
                Vector3 temppos = new Vector3(x, y, 0);
                fruit.GetComponent<RectTransform>().localPosition = temppos;
            }, () =>
            {
                GameObjectPoolMgr.S.Recycle(PoolName, fruit);
                string tempKey = "Fruit_" + ID;
                if (Dic_FruitPF.ContainsKey(tempKey))
                {
                    Dic_FruitPF.Remove(tempKey);
                }
            });
            FruitData tempData = new FruitData();
            tempData.FruitPF = FruitPF;
            tempData.Obj = fruit;
            tempData.PoolName = PoolName;
            // Uses the Fruitid field, which still equals ID here, so this key matches the Fruit_ID
            // key that the completion callback removes.
            string key = PoolName + "_" + Fruitid;
            Dic_FruitPF.Add(key, tempData);
        }
        /// <summary>
        /// Switches the machine on at tier 1: all juice streams are hidden, the tier-1 stream is
        /// selected, production is enabled and the root is shown.
        /// </summary>
        public void Unlock()
        {
            CurLevel = 1;
            PlayAni(0, MainFactory.MashineName + "1_jz", false);
            if (MainFactory.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                for (int i = 0; i < WaterRoot.transform.childCount; i++)
                {
                    WaterRoot.transform.GetChild(i).gameObject.SetActive(false);
                }
                JuiceStream = WaterRoot.transform.GetChild(0).gameObject;
            }
            IsCanUpdate = true;
            m_Root.gameObject.SetActive(IsCanUpdate);
        }
        private float lastJuiceTime;
        private bool IsJuicing;
        /// <summary>
        /// Automatic glass trigger: it waits ShowGlassCD after the last fill ended and allows only
        /// one automatic fill at a time.
        /// </summary>
        public void UpdateJuicGlass()
        {
            if (Time.time - lastJuiceTime > ShowGlassCD && !IsJuicing)
            {
                // Set before spawning; the fill's completion callback clears it and stamps
                // lastJuiceTime.
                IsJuicing = true;

                CheckGlasses(true);
            }
        }
        #region 出杯子
        #region 改变商店小人和果汁车生成速度
        /// <summary>
        /// Recomputes the glass and road speeds with the same level-based formulas that InitRes
        /// ends with.
        /// </summary>
        public void ChangeJuiceRoadSpeed()
        {
            MoveSpeed = (135f + MainFactory.CurLevel * 2.4f) * GameplayMgr.S.GetABTest_Data_CoffeeSpeed();
            LoadMove.Speed = (0.25f + MainFactory.CurLevel / 300f) * GameplayMgr.S.GetABTest_Data_CoffeeSpeed();
        }
        #endregion

        private GlassData m_Glass;
        private ProcessFunction GlassPF;
        private ProcessFunction JuicePF;
        private ProcessFunction FruitPF;
        /// <summary>
        /// The pool name is the factory's glass prefix plus the tier, so each tier draws from its
        /// own pool.
        /// </summary>
        private void CheckGlasses(bool flag = false)
        {
            // Glassid advances before allocation, so a failed allocation skips an id. In that case
            // IsJuicing, set by the caller, stays true, and no automatic glass follows until some
            // fill completes.
            Glassid++;
            GlassTypeid = GameCtrl.S.FactoryGlass + CurLevel;
            GameObject tempObj = GameObjectPoolMgr.S.Allocate(GlassTypeid);
            if (tempObj == null)
            {
                return;
            }
            // The object name PoolName_id matches the key ShowGlass1 later uses in Dic_GlassPF.
            tempObj.name = GlassTypeid + "_" + Glassid;
            tempObj.GetComponent<RectTransform>().SetParent(MainFactory.m_Root.transform);
            ShowGlass1(tempObj, GlassTypeid, Glassid);
        }
        /// <summary>
        /// Runs one glass through two stages: a fill tween of m_JuiceDur seconds, then, on its
        /// completion, a road tween that pays coins and recycles the glass at the end.
        /// </summary>
        public void ShowGlass1(GameObject Glass, string m_PoolName, int m_Glassid)
        {
            // Captures the tier at spawn, so a tier change during the glass's life does not change
            // its slot count or its payout.
            int TempCurLevel = CurLevel;
            Vector3 s_pos = new Vector3(MainFactory.GlassPosX[TempCurLevel - 1], 0, -5);
            Glass.GetComponent<RectTransform>().localPosition = s_pos;
            Glass.transform.localScale = Vector3.one * 0.82f;
            Glass.SetActive(true);
            // Travel time for 500 units, this glass's own. For example, MoveSpeed 159 gives about
            // 3.14 s.
            float Costtime = 500f / MoveSpeed;
            if (JuiceStream)
            {
                JuiceStream.gameObject.SetActive(true);
            }
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                string animStr = MainFactory.MashineName + CurLevel.ToString();
                PlayAni(0, animStr, false);
            }
            // Only juice glasses have per-slot fill images; one slot per tier is reset to empty
            // and given the tier's sprite.
            for (int i = 0; i < TempCurLevel; i++)
            {
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                {
                    Glass.transform.GetChild(i).GetComponent<Image>().sprite = m_GlassLoader.FindSprite("GlassAndJuiceSpritesData",
                    "-" + MainFactory.DataIndex + "-" + CurLevel);
                    Glass.transform.GetChild(i).GetComponent<Image>().fillAmount = 0;
                }

            }
            InGroundGlass.Add(Glass);
            var Data = new GlassData();
            Data.Obj = Glass;
            Data.PoolName = m_PoolName;
            // The fill runs every slot from 0 to 1 together over m_JuiceDur.
            JuicePF = new ProcessFunction(0, 0f, 1, m_Data.m_JuiceDur, (a) =>
            {
                for (int i = 0; i < TempCurLevel; i++)
                {
                    if (Glass != null && GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
                    {
                        Glass.transform.GetChild(i).GetComponent<Image>().fillAmount = a;
                    }
                }
            }, () =>
            {
                if (JuiceStream)
                {
                    JuiceStream.gameObject.SetActive(false);
                }
                if (MainFactory.ui_ShopMan != null)
                {
                    // When the shop character is not ready, is showing and belongs to this
                    // factory, travel time drops to 45%: 3.14 s becomes about 1.41 s.
                    if (!MainFactory.ui_ShopMan.IsReady)
                    {
                        if (MainFactory.ui_ShopMan.IsShowTime != 0)
                        {
                            if (MainFactory.ui_ShopMan.Index == MainFactory.DataIndex)
                            {
                                Costtime = Costtime * 0.45f;
                            }
                        }
                    }
                }
                // Frees the next automatic glass; ShowGlassCD is counted from here, the end of the
                // fill.
                lastJuiceTime = Time.time;
                IsJuicing = false;
                float RoadDis = 0;
                if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
                {
                    MainFactory.GetAnimString_value();
                    var Animstr = MainFactory.AnimString;
                    PlayAni(0, Animstr, true);
                }
                // Position grows by MoveSpeed each second rather than following a, so the distance
                // is MoveSpeed times Costtime. That is 500 units normally and about 225 after the
                // 45% cut, and it varies if MoveSpeed changes on the way.
                GlassPF = new ProcessFunction(0, 0f, 1, Costtime, (a) =>
                {
                    if (Glass != null)
                    {
                        RoadDis += MoveSpeed * Time.deltaTime;
                        Glass.transform.GetComponent<RectTransform>().localPosition = new Vector3(s_pos.x + RoadDis, s_pos.y, s_pos.z);
                        if (!Glass.gameObject.activeInHierarchy)
                        {
                            Glass.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        return;
                    }
                }, () =>
                {
                    // Pays only if production is still enabled on arrival, so glasses landing
                    // during a NextLevel slide or after Clear pay nothing. A tier-2 glass pays
                    // twice EveryGlassValue.
                    if (IsCanUpdate)
                    {
                        DataClassHandler<GameData>.data.AddCoin(MainFactory.EveryGlassValue() * TempCurLevel, GameCtrl.S.FactoryCoin, true);
                    }
                    // The shop character counts glasses only while it belongs to this factory and
                    // is showing.
                    if (MainFactory.ui_ShopMan != null)
                    {
                        if (MainFactory.ui_ShopMan.Index == MainFactory.DataIndex)
                        {
                            if (MainFactory.ui_ShopMan.IsShowTime != 0)
                            {
                                MainFactory.ui_ShopMan.AddGlass(TempCurLevel);
                            }
                        }
                    }
                    string key = m_PoolName + "_" + m_Glassid;
                    if (Dic_GlassPF.ContainsKey(key))
                    {
                        Dic_GlassPF.Remove(key);
                    }
                    GameObjectPoolMgr.S.Recycle(m_PoolName, Glass);
                });
                Data.GlassPF = GlassPF;
                string key2 = m_PoolName + "_" + m_Glassid;
                // The glass is registered only once filling ends, so Dic_GlassPF and Clear see
                // only glasses on the road, not ones still filling.
                Dic_GlassPF.Add(key2, Data);
            });
            Data.JuicePF = JuicePF;
        }
        #endregion
        /// <summary>
        /// Animates the machine to the next tier. A non-zero Level first overrides the current
        /// tier, and at tier 3 or above nothing happens.
        /// </summary>
        public void NextLevel(int Level = 0)
        {
            if (Level != 0)
            {
                CurLevel = Level;
            }
            if (CurLevel >= 3)
            {
                return;
            }
            // Production stops during the transition and resumes in the final callback.
            IsCanUpdate = false;
            if (JuiceStream)
            {
                JuiceStream.gameObject.SetActive(false);
            }
            float temppos2 = 0;
            if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_JUICE)
            {
                temppos2 = MainFactory.JuiceBoxPosX[CurLevel - 1];
            }
            else if (GameCtrl.S.FactoryType == Define.FACTORY_TYPE_COFFEE)
            {
                temppos2 = MainFactory.JuiceBoxPosX[CurLevel - 1];
            }
            // Slides the box right from its tier position to x = 725 over 0.5 s.
            new ProcessFunction(0, 0f, 1, 0.5f, (a) =>
            {
                JuicBoxRoot.localPosition = Vector3.Lerp(new Vector3(temppos2, JuicBoxRoot.localPosition.y, 0),
                    new Vector3(725, JuicBoxRoot.localPosition.y, 0), a);
            }, () =>
            {

                JuicBoxRoot.gameObject.SetActive(false);
                JuicBoxRoot.localPosition = new Vector3(-230f, JuicBoxRoot.localPosition.y, 0);
                JuicBoxRoot.gameObject.SetActive(true);
                // The tier increments only after the slide-out, so the positions and names below
                // use the new tier.
                CurLevel++;
                var animStr = MainFactory.GetAnimString();
                // Animation names containing an underscore are looped.
                PlayAni(0, animStr, animStr.Split('_').Length > 1);
                // The factor runs from 1 to 0, and Lerp at 1 gives -230, so the box slides in from
                // -230 to the new tier's JuiceBoxPosX.
                new ProcessFunction(0, 1f, 0, 0.5f, (a) =>
                {
                    JuicBoxRoot.localPosition = Vector3.Lerp(new Vector3(MainFactory.JuiceBoxPosX[CurLevel - 1], JuicBoxRoot.localPosition.y, 0),
                        new Vector3(-230f, JuicBoxRoot.localPosition.y, 0), a);
                }, () =>
                {
                    if (JuiceStream)
                    {
                        // Swaps to the new tier's stream object, but only when a stream already
                        // exists, as on juice machines.
                        JuiceStream = WaterRoot.transform.GetChild(CurLevel - 1).gameObject;
                    }
                    IsCanUpdate = true;
                });
            });
        }
    }
    /// <summary>
    /// Scrolls a material's texture offset every frame to animate the road image.
    /// </summary>
    public class uvmove : MonoBehaviour
    {
        public float Speed;
        public float SpeedY;
        private float offsetX;
        private float offsetY;
        Material Mat;
        /// <summary>
        /// Takes the renderer's material from a loaded UVMaterial object, which gives this
        /// component its own material instance, then destroys the object.
        /// </summary>
        void Start()
        {
            GameObject obj = "UVMaterial".LoadRes();
            Mat = obj.GetComponent<Renderer>().material;
            Destroy(obj);
        }
        void Update()
        {
            // Offsets decrease by Speed and SpeedY per second; at Speed 0.35 the offset moves 0.35
            // texture widths each second.
            offsetX -= Speed * Time.deltaTime;
            offsetY -= SpeedY * Time.deltaTime;
            Vector2 offset = new Vector2(offsetX, offsetY);
            Mat.SetTextureOffset("_MainTex", offset);
            GetComponent<Image>().material = Mat;
        }
    }
}
