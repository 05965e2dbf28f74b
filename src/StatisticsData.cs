/*
 * Counts player actions and reports them as analytics events through DataAnalysisMgr. Each Add
 * method increments its counter, marks dirty and then sends events, several of them only at
 * milestones. Ratio events divide one counter by another and round up to one decimal, so they
 * depend on the partner counter also being kept up to date.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 数据统计-start-心流检测
    /// ---------------------------
    /// 1、提供支持上传的数据统计功能类接口
    /// </summary>
    public class StatisticsData : DataDirtyHandler
    {
        public int FlyPig_AppearCount;//精灵飞猪出现次数
        public int FlyPig_ClickCount;//精灵飞猪加速次数
        public int FlyPig_WatchADCount;//精灵飞猪加速次数（免费加速）
        public int RandomChange_FinshCount;//随机换果次数
        public int RandomChange_DoubleRewardCount;//随机换果翻倍领取次数 
        public int Wheel_WatchADSpinCount;//转盘广告领取次数
        public int Wheel_CostCoinsSpinCount;//转盘消耗金币次数
        public int Factory_UpGrade;//水果工厂升级次数
        public int SellShopCount;//废弃店（原黑市）购买次数
        public int Battery_ADCount;//电池购买次数
        public int JuiceManADCount;//果汁机看视频次数

        public StatisticsData() { }

        /// <summary>
        /// Zeroes every counter and marks the data dirty.
        /// </summary>
        public void Init()
        {
            FlyPig_AppearCount = 0;
            FlyPig_ClickCount = 0;
            FlyPig_WatchADCount = 0;
            RandomChange_FinshCount = 0;
            RandomChange_DoubleRewardCount = 0;
            Wheel_WatchADSpinCount = 0;
            Wheel_CostCoinsSpinCount = 0;
            Factory_UpGrade = 0;
            SellShopCount = 0;
            Battery_ADCount = 0;
            JuiceManADCount = 0;
            SetDataDirty();
        }

        public void AddFlyPig_AppearCount()
        {
            FlyPig_AppearCount++;
            SetDataDirty();
            //精灵飞猪出现次数，第10次开始每隔10次进行一次事件上报，终止次数为50次
            if (FlyPig_AppearCount % 10 == 0 && FlyPig_AppearCount <= 50)
            {
                // Clicks over appearances, rounded up to tenths. For example, 7 clicks in 20
                // appearances gives ceil(3.5)/10 = 0.4. The divisor is at least 10 here.
                float value = Mathf.Ceil((float)FlyPig_ClickCount / FlyPig_AppearCount * 10.0f) / 10.0f;
                DataAnalysisMgr.S.CustomEvent(string.Format("PigClickRate_{0}", FlyPig_AppearCount), value.ToString());
            }
        }

        public void AddFly_ClickCount()
        {
            FlyPig_ClickCount++;
            SetDataDirty();
            //精灵飞猪点击总次数，第10次开始每隔10次进行一次事件上报，终止次数为50次
            if (FlyPig_ClickCount % 10 == 0 && FlyPig_ClickCount <= 50)
            {
                // AD watches over clicks, rounded up the same way. For example, 11 watches over 20
                // clicks gives ceil(5.5)/10 = 0.6.
                float value = Mathf.Ceil((float)FlyPig_WatchADCount / FlyPig_ClickCount * 10.0f) / 10.0f;
                DataAnalysisMgr.S.CustomEvent(string.Format("PigFreeOpenRate_{0}", FlyPig_ClickCount), value.ToString());
                // Fires only at exactly 20 clicks with a rate from 0.5 to 0.9. The rate times ten
                // is appended after "_20_0".
                if (FlyPig_ClickCount == 20 && (value >= 0.5f && value <= 0.9f))
                {
                    DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_PigFreeOpenRate_20_0{0}", value * 10f), "0");
                }
            }
        }

        public void AddFly_WatchADCount()
        {
            FlyPig_WatchADCount++;
            SetDataDirty();

            //飞猪免费加速次数，第10次开始每隔10次进行一次事件上报，终止次数为50次
            if (FlyPig_WatchADCount % 10 == 0 && FlyPig_WatchADCount <= 50)
            {
                // Fires at 10, 20, 30, 40 and 50 watches, while the plain event after it is sent
                // on every watch.
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_PigFreeOpenCount_{0}", FlyPig_WatchADCount), "0");
            }
            DataAnalysisMgr.S.CustomEvent("MediaBuy_PigFreeOpen", "0");
        }

        public void AddRandomChange_FinshCount()
        {
            RandomChange_FinshCount++;
            SetDataDirty();

            //随机换果完成总次数，第10次开始每隔10次进行一次事件上报，终止次数为50次
            if (RandomChange_FinshCount % 10 == 0 && RandomChange_FinshCount <= 50)
            {
                // Doubled rewards over completions, rounded up to tenths. For example, 3 of 10
                // gives 0.3. The event name after it follows the same 20-count rule as the pig
                // events.
                float value = Mathf.Ceil((float)RandomChange_DoubleRewardCount / RandomChange_FinshCount * 10.0f) / 10.0f;
                DataAnalysisMgr.S.CustomEvent(string.Format("RandomTaskDoubleRate_{0}", RandomChange_FinshCount), value.ToString());

                if (RandomChange_FinshCount == 20 && (value >= 0.5f && value <= 0.9f))
                {
                    DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_RandomTaskDoubleRate_20_0{0}", value * 10f), "0");
                }
            }
        }

        public void AddRandomChange_DoubleRewardCount()
        {
            RandomChange_DoubleRewardCount++;
            SetDataDirty();
            //随机换果翻倍领取次数
            DataAnalysisMgr.S.CustomEvent("MediaBuy_RandomTaskDouble", "0");
        }

        public void AddWheel_WatchADSpinCount()
        {
            Wheel_WatchADSpinCount++;
            SetDataDirty();
            //傻瓜转盘观看广告次数
            DataAnalysisMgr.S.CustomEvent("WheelCountFree", Wheel_WatchADSpinCount.ToString());
            // The running total is sent on every spin, along with an unconditional media event.
            DataAnalysisMgr.S.CustomEvent("MediaBuy_FreeWheel", "0");

            // Each of the first five ad spins gets its own numbered event; later spins send only
            // the two events above.
            if (Wheel_WatchADSpinCount <= 5)
            {
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_VideoWheelCount_{0}", Wheel_WatchADSpinCount), "0");
            }
        }
        public void AddWheel_CostCoinsSpinCount()
        {
            // Unlike the ad spins, coin spins report only the running total.
            Wheel_CostCoinsSpinCount++;
            SetDataDirty();
            //傻瓜转盘消耗金币次数
            DataAnalysisMgr.S.CustomEvent("WheelCountPay", Wheel_CostCoinsSpinCount.ToString());
        }

        public void AddFactory_UpGrade()
        {
            Factory_UpGrade++;
            SetDataDirty();
            // Every upgrade reports the running total; extra events fire at 10, 20, 30, 40 and 50.
            DataAnalysisMgr.S.CustomEvent("UpgradeCount", Factory_UpGrade.ToString());

            if (Factory_UpGrade % 10 == 0 && Factory_UpGrade <= 50)
            {
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_JuicerUpgrade_{0}", Factory_UpGrade), "0");
            }
        }

        public void AddSellShopCount()
        {
            SellShopCount++;
            SetDataDirty();
            //废弃商店购买次数
            DataAnalysisMgr.S.CustomEvent("SellShopCount", SellShopCount.ToString());
            // The first five purchases also send numbered events; the unnumbered event after this
            // block fires on every purchase.
            if (SellShopCount <= 5)
            {
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_SellShopCount_{0}", SellShopCount), "0");
            }
            DataAnalysisMgr.S.CustomEvent("MediaBuy_SellShop", "0");
        }

        public void AddBattery_ADCount()
        {
            Battery_ADCount++;
            SetDataDirty();
            // Battery ads are reported under the DoubleRevenueRateCount name, with the running
            // total as the value.
            DataAnalysisMgr.S.CustomEvent("DoubleRevenueRateCount", Battery_ADCount.ToString());

            if (Battery_ADCount <= 5)
            {
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_VideoDoubleCount_{0}", Battery_ADCount), "0");
            }
            DataAnalysisMgr.S.CustomEvent("MediaBuy_FreeRevenueDouble", "0");
        }

        public void AddJuiceManADCount()
        {
            JuiceManADCount++;
            SetDataDirty();

            //每5次上报一次
            if (JuiceManADCount % 5 == 0 && JuiceManADCount <= 25)
            {
                // Runs at 5, 10, 15, 20 and 25 ad views. The number is joined straight onto the
                // prefix, with no separator.
                DataAnalysisMgr.S.CustomEvent(string.Format("MediaBuy_FreeHireCount{0}", JuiceManADCount), "0");
            }
        }
    }
}
