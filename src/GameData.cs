/*
 * Holds the player's persisted state: purchase, tip and guide flags, time strings, a double-coin
 * timer, and one sub-object per game system. The static data property returns the instance owned
 * by DataClassHandler<GameData>. InitWithEmptyData builds a fresh save. OnDataLoadFinish runs
 * after loading and creates only the sub-objects that the loaded data left null. Coin methods go
 * through CoinData by type and send EventID.OnCoinFresh. Every setter ends with SetDataDirty.
 */
using UnityEngine;
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// 游戏存储数据的类，就是玩家的进度都存到这个类里啦（存的是Property，存的是属性，不是静态数据）
    /// </summary>
    public class GameData : IDataClass
    {
        /// <summary>
        /// Other code, including GetNextAdditiveData in this class, reaches the live instance
        /// through this accessor rather than through this.
        /// </summary>
        public static GameData data { get { return DataClassHandler<GameData>.data; } }
        public bool isBuyNoAD = false;
        public bool isBuyVIP = false;
        public JuiceManData JuiceManData;
        public CoffeeData CoffeeData;
        public FruitsData FruitData;
        public AddtiveData AddtiveData;
        public AddtiveCoffeeData AddtiveCoffeeData;
        public CoinData CoinData;
        public AchievementData AchievementData;
        public PigADSData PigAdsData;
        public WheelData wheelData;
        public MyGuideData myGuideData;
        public StatisticsData statisticsData;
        public CoffeeManData CoffeeManData;
        public bool CanShowPig = false;
        /// <summary>
        /// Remaining double-coin time. AddCoin doubles factory income only while this is above
        /// zero, and AddDoubleTime caps it at ConstValue.MaxDoubleTime.
        /// </summary>
        public int DoubleCoinDurTime = 0;
        /// <summary>
        /// Filled from DateTime.Now.ToString(), so the text follows the current culture's format.
        /// "0" is written when no time has been recorded yet.
        /// </summary>
        public string lastPlayTimeString = null;
        public string lastCoffeeTimeString = null;
        public string lastJuiceTimeString = null;
        public bool Tips_JuicFast = false;
        public bool Tips_AddLevelUp = false;
        public bool Tips_UnlockNewJuiceBox = false;
        public bool Tips_ShopMan = false;
        public bool Tips_BattlePanel = false;
        public bool Tips_SellPanel = false;
        public bool Tips_OffeeFive2Eight = false;
        public bool Tips_ClickMap = false;

        //新手引导
        public bool IsFinishStarGuide = false;
        /// <summary>
        /// Set to 4 on a new save, the same number of steps the MyGuideData constructor seeds (ids
        /// 0 to 3).
        /// </summary>
        public int MyGuideToTalStep;
        public bool IsFirstRandomChange;

        /// <summary>
        /// Sixteen flags, reached by a 1-based index through SetJuiceBox and GetJuiceBox.
        /// </summary>
        public List<bool> JuiceUpGradeData;//果汁体验室升级  是否完成
        public bool IsUnlockCoffee = false;//解锁的咖啡机  是否完成

        public GameData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Builds the default save. Each sub-object is constructed and then given its init call.
        /// wheelData and myGuideData are only constructed; the MyGuideData constructor seeds its
        /// steps itself.
        /// </summary>
        public override void InitWithEmptyData()
        {
            //juice数据
            isBuyNoAD = false;
            isBuyVIP = false;
            CanShowPig = false;
            DoubleCoinDurTime = 0;
            // "0" rather than null, so readers such as GetLastPlayTimeStr see a placeholder
            // instead of nothing.
            lastJuiceTimeString = "0";
            lastCoffeeTimeString = "0";
            lastPlayTimeString = "0";




            Tips_SellPanel = false;
            Tips_BattlePanel = false;
            Tips_JuicFast = false;
            Tips_AddLevelUp = false;
            Tips_UnlockNewJuiceBox = false;
            Tips_ShopMan = false;
            Tips_OffeeFive2Eight = false;
            Tips_ClickMap = false;

            IsFinishStarGuide = false;

            // Starts true. SetIsFirstRandomChange turns it off once, and nothing in this class
            // turns it back on.
            IsFirstRandomChange = true;

            IsUnlockCoffee = false;
            // Sixteen false flags; OnDataLoadFinish and GetJuiceBox build the same default list.
            JuiceUpGradeData = new List<bool>()
            {
            false,false,
            false,false,
            false,false,
            false,false,
            false,false,
            false,false,
            false,false,
            false,false
            };



            PigAdsData = new PigADSData();
            PigAdsData.InitData();
            CoinData = new CoinData();
            CoinData.InitCoinData();
            CoffeeData = new CoffeeData();
            CoffeeData.InitCoffeeData();
            FruitData = new FruitsData();
            FruitData.InitFruitsData();



            JuiceManData = new JuiceManData();
            JuiceManData.InitJuiceManData();

            CoffeeManData = new CoffeeManData();
            CoffeeManData.InitCoffeeManData();

            AddtiveData = new AddtiveData();
            AddtiveData.InitAddtiveData();

            AddtiveCoffeeData = new AddtiveCoffeeData();
            AddtiveCoffeeData.InitAddtiveCoffeeData();

            AchievementData = new AchievementData();
            AchievementData.InitAchievementData();

            wheelData = new WheelData();


            MyGuideToTalStep = 4;
            myGuideData = new MyGuideData();

            statisticsData = new StatisticsData();
            statisticsData.Init();
            // After marking dirty, a one-off analytics event is sent. It belongs to the empty-save
            // path only, so loading an existing save does not send it.
            SetDataDirty();

            //首次登录
            DataAnalysisMgr.S.CustomEvent("OnlyOnce_InLifetime", "0");

        }

        /// <summary>
        /// Fills in only the members left null by the loaded data, leaving loaded sub-objects and
        /// their values untouched. Those rebuild their lookups lazily on first access. The closing
        /// SetDataDirty makes any patched-in defaults part of the next save.
        /// </summary>
        public override void OnDataLoadFinish()
        {
            //读档与初始化时都要考虑的数据【如果增加多个新玩家数据，需要逐个添加，不能用else if】
            if (JuiceUpGradeData == null)
            {
                JuiceUpGradeData = new List<bool>()
                {
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false
                };
            }
            if (FruitData == null)
            {
                FruitData = new FruitsData();
                FruitData.InitFruitsData();
            }
            if (CoffeeData == null)
            {
                CoffeeData = new CoffeeData();
                CoffeeData.InitCoffeeData();
            }
            if (JuiceManData == null)
            {
                JuiceManData = new JuiceManData();
                JuiceManData.InitJuiceManData();
            }

            if (CoffeeManData == null)
            {
                CoffeeManData = new CoffeeManData();
                CoffeeManData.InitCoffeeManData();
            }
            if (AddtiveData == null)
            {
                AddtiveData = new AddtiveData();
                AddtiveData.InitAddtiveData();
            }
            if (AddtiveCoffeeData == null)
            {
                AddtiveCoffeeData = new AddtiveCoffeeData();
                AddtiveCoffeeData.InitAddtiveCoffeeData();
            }
            if (CoinData == null)
            {
                CoinData = new CoinData();
                CoinData.InitCoinData();
            }
            if (AchievementData == null)
            {
                AchievementData = new AchievementData();
                AchievementData.InitAchievementData();
            }
            if(PigAdsData == null)
            {
                PigAdsData = new PigADSData();
                PigAdsData.InitData();
            }
            if (wheelData == null)
            {
                wheelData = new WheelData();
            }
            if (myGuideData == null)
            {
                myGuideData = new MyGuideData();
            }

            if (statisticsData == null)
            {
                statisticsData = new StatisticsData();
                statisticsData.Init();
            }
            SetDataDirty();
        }

        public void SetLastPlayTime()
        {
            // Local time, formatted with the current culture.
            lastPlayTimeString = System.DateTime.Now.ToString();
            SetDataDirty();
        }

        public void SetLastCoffeeTime()
        {
            lastCoffeeTimeString = System.DateTime.Now.ToString();
            SetDataDirty();
        }
        public void SetLastJuiceTime()
        {
            lastJuiceTimeString = System.DateTime.Now.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// Repairs a null or empty value to "0" in the field itself, but does not mark the data
        /// dirty.
        /// </summary>
        public string GetLastPlayTimeStr()
        {
            string times = this.lastPlayTimeString;
            if (string.IsNullOrEmpty(times))
            {
                times = lastPlayTimeString = "0";
            }
            return times;

        }

        /// <summary>
        /// Returns PigADSData's multiplier, which AddTimes sets to 2, 3 or 5 depending on how many
        /// views have been counted.
        /// </summary>
        public int GetPigAdsValue()
        {
            return PigAdsData.Value;
        }

        public void SetTips_UnlockNewJuiceBox_Ture()
        {
            Tips_UnlockNewJuiceBox = true;
            SetDataDirty();
        }

        public void SetPigShow()
        {
            CanShowPig = true;
            SetDataDirty();
        }
        /// <summary>
        /// index is 1-based: index 1 sets JuiceUpGradeData[0], so the valid range for the default
        /// list is 1 to 16.
        /// </summary>
        public void SetJuiceBox(int index)
        {
            JuiceUpGradeData[index - 1] = true;
            SetDataDirty();
        }
        public bool GetJuiceBox(int index)
        {
            // Only an empty list is rebuilt here; OnDataLoadFinish replaces a null one. The index
            // is 1-based, as in SetJuiceBox.
            if (JuiceUpGradeData.Count <= 0)
            {
                JuiceUpGradeData = new List<bool>()
                {
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false,
                false,false
                };
            }
            return JuiceUpGradeData[index - 1];
        }
        public void SetTips_SellPanel_Ture()
        {
            Tips_SellPanel = true;
            SetDataDirty();
        }
        public void SetTips_ShopMan_Ture()
        {
            Tips_ShopMan = true;
            SetDataDirty();
        }
        ///// 下面两个是教学残留 /////
        public void SetTips_ClickMap_Ture()
        {
            Tips_ClickMap = true;
            SetDataDirty();
        }

        public void SetTips_OffeeFive2Eight_Ture()
        {
            Tips_OffeeFive2Eight = true;
            SetDataDirty();
        }

        public void RestADSValueData()
        {
            PigAdsData.InitData();
            SetDataDirty();
        }
        public void AddAdsValueTimes()
        {
            PigAdsData.AddTimes();
            SetDataDirty();
        }
        public int GetDoubleTime()
        {
            return DoubleCoinDurTime;
        }
        public void SetDoubleTime(int value)
        {
            DoubleCoinDurTime = value;
            SetDataDirty();
        }
        /// <summary>
        /// Adds to the timer and clamps it at the cap. For example, 50 left plus 30 gives 80,
        /// unless the cap is lower, in which case the cap is stored and returned.
        /// </summary>
        public int AddDoubleTime(int value)
        {
            DoubleCoinDurTime += value;
            if (DoubleCoinDurTime >= ConstValue.MaxDoubleTime)
            {
                DoubleCoinDurTime = (int)ConstValue.MaxDoubleTime;
            }

            SetDataDirty();
            return DoubleCoinDurTime;
        }
        /// <summary>
        /// Does nothing while GameCtrl.S.IsRestore is set. Otherwise it doubles A only when time
        /// remains, type equals GameCtrl.S.FactoryCoin and flag is true; for example, 150 factory
        /// coins during double time adds 300. Other coin types are never doubled.
        /// </summary>
        public void AddCoin(BigInteger A, int type, bool flag = true)
        {


            if (GameCtrl.S.IsRestore)
            {
                return;
            }

            //如果双倍收益，则 当前产线的金币*2
            if (DoubleCoinDurTime > 0 && type == GameCtrl.S.FactoryCoin && flag)
            {
                A = A * 2;
            }
            // The per-type coin entry does the adding. OnCoinFresh then tells listeners to refresh
            // their displays.
            var m = this.CoinData.GetAllTypeCoinData(type);
            m.Add(A);

            EventSystem.S.Send(EventID.OnCoinFresh);
            SetDataDirty();
        }

        /// <summary>
        /// Returns true when the player's factory coins reach the price of the next additive panel
        /// to buy. Type 0 checks fruit factories against AddtiveData; type 1 checks coffee
        /// factories against AddtiveCoffeeData. Any other type scans the fruit count without
        /// matching and returns false.
        /// </summary>
        public bool GetNextAdditiveData(int type)
        {
            bool enough = false;

            BigInteger price = new BigInteger(0);
            // The count is an exclusive bound on the id loop below. With 10 factories, ids 1 to 9
            // are examined.
            int maxCount = this.FruitData.GetFruitsFactoryData().Count;

            if (type == 1)
            {
                maxCount = this.CoffeeData.GetCoffeeFactoryData().Count;
            }

            // Factory ids start at 1, and it stops at the first unlocked factory whose additive
            // panel is still locked.
            for (int i = 1; i < maxCount; i++)//第一个不用
            {
                bool unlockCondition = false;

                // A missing id returns null here, so factory ids must run without gaps from 1 up
                // to the count minus one.
                if (type == 0 && this.FruitData.GetFruitsFactoryData(i).unlock)
                {
                    unlockCondition = true;
                }
                else if (type == 1 && this.CoffeeData.GetCoffeeFactoryData(i).unlock)
                {
                    unlockCondition = true;
                }

                if (unlockCondition)
                {

                    if (type == 0 && !this.AddtiveData.GetAddtivePanelData(i).unlock)
                    {
                        price = new BigInteger(this.AddtiveData.GetAddtivePanelData(i).Buy);
                        // The price is always compared with GameCtrl.S.FactoryCoin, whatever the
                        // panel type. The balance is rebuilt into a BigInteger from the string
                        // that GetCoin returns.
                        BigInteger temp = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
                        // Holding exactly the price is enough, as for the purchase itself.
                        if (temp >= price)
                        {
                            enough = true;
                        }
                        // Leaves after the first candidate whether or not it is affordable, so a
                        // later, cheaper panel never makes the result true.
                        break;
                    }
                    else if (type == 1 && !this.AddtiveCoffeeData.GetAddtiveCoffeePanelData(i).unlock)
                    {
                        price = new BigInteger(this.AddtiveCoffeeData.GetAddtiveCoffeePanelData(i).Buy);
                        BigInteger temp = new BigInteger(DataClassHandler<GameData>.data.GetCoin(GameCtrl.S.FactoryCoin));
                        if (temp >= price)
                        {
                            enough = true;
                        }
                        break;
                    }
                }
            }
            return enough;
        }

        /// <summary>
        /// Clears the chosen coin type through Rest and then notifies listeners, the same way
        /// AddCoin and CostCoin do.
        /// </summary>
        public void RestCoin(int type)
        {
            var m = this.CoinData.GetAllTypeCoinData(type);
            m.Rest();

            EventSystem.S.Send(EventID.OnCoinFresh);
            SetDataDirty();

        }
        /// <summary>
        /// Subtracts without first comparing A with the balance. Callers compare beforehand, as
        /// GetNextAdditiveData does.
        /// </summary>
        public void CostCoin(BigInteger A, int type)
        {
            var m = this.CoinData.GetAllTypeCoinData(type);
            m.Subtract(A);

            EventSystem.S.Send(EventID.OnCoinFresh);
            SetDataDirty();
        }

        /// <summary>
        /// The balance comes back as a string, so large counts stay exact. GetNextAdditiveData
        /// converts it back to a BigInteger.
        /// </summary>
        public string GetCoin(int type)
        {
            var m = this.CoinData.GetAllTypeCoinData(type);
            return m.Count;
        }

        public void SetIsBuyNoAD()
        {
            isBuyNoAD = true;
            SetDataDirty();
        }
        public void SetIsVIP()
        {
            isBuyVIP = true;
            SetDataDirty();
        }

        public void SetIsEvaluationStar()
        {
            IsFinishStarGuide = true;
            SetDataDirty();
        }
        /// <summary>
        /// Turns off the first-random-change flag that InitWithEmptyData sets to true.
        /// </summary>
        public void SetIsFirstRandomChange()
        {
            IsFirstRandomChange = false;
            SetDataDirty();
        }
        public void SetUnlockCoffee()
        {
            IsUnlockCoffee = true;
            SetDataDirty();
        }
    }
}
