/*
 * Holds three session helpers. Counters report each new value to analytics. A timer shows an
 * interstitial whenever its countdown elapses in scaled time. A weighted draw over the Wheel table
 * records each win in the saved wheel data and prices coin slots by the current income.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Counters of this session, each reported to analytics as it rises.
    /// </summary>
    public class SingleStatisticsDataMgr : TMonoSingleton<SingleStatisticsDataMgr>
    {
        private int m_FlyPigClickCount;
        private int m_FlyPigCostCoinsCount;
        private int m_FlyPigWatchAdCount;
        private int m_RandomChangeDoubleRewardCount;
        private int m_RandomChangeFinishCount;

        /// <summary>
        /// The pre-increment makes the first report of each counter carry 1. The counts live only
        /// in instance fields, so each new instance starts from zero.
        /// </summary>
        public void AddFlyPig_ClickCount() { Report("Session_FlyPig_Click", ++m_FlyPigClickCount); }
        public void AddFlyPig_CostCoinsCount() { Report("Session_FlyPig_CostCoins", ++m_FlyPigCostCoinsCount); }
        public void AddFlyPig_WatchAdCount() { Report("Session_FlyPig_WatchAd", ++m_FlyPigWatchAdCount); }
        public void AddRandomChange_DoubleRewardCount() { Report("Session_RandomChange_DoubleReward", ++m_RandomChangeDoubleRewardCount); }
        public void AddRandomChange_FinishCount() { Report("Session_RandomChange_Finish", ++m_RandomChangeFinishCount); }

        private void Report(string name, int count)
        {
            DataAnalysisMgr.S.CustomEvent(name, count.ToString());
        }
    }

    /// <summary>
    /// Shows an interstitial video each time its countdown ends; a reward video restarts it.
    /// </summary>
    public class PlayInterVideo : TMonoSingleton<PlayInterVideo>
    {
        public float InterVideoCD = 180f;
        private float m_StartTime;

        public override void OnSingletonInit()
        {
            m_StartTime = Time.time;
        }

        public void RestartADTimeDown()
        {
            m_StartTime = Time.time;
        }

        void Update()
        {
            // Time.time is scaled time, so a paused or slowed game stretches the countdown.
            if (Time.time - m_StartTime < InterVideoCD)
            {
                return;
            }
            // Resetting before Show makes the next countdown start at the moment this ad is
            // requested.
            m_StartTime = Time.time;
            AdDisplayer.Builder().SetPlacementID("InterVideo").Show("Interstitial");
        }
    }

    /// <summary>
    /// Draws the wheel's slot by the Wheel table's weights and labels its amount.
    /// </summary>
    public class WheelMgr : TMonoSingleton<WheelMgr>
    {
        public int GetRandomRewardId()
        {
            int total = 0;
            foreach (TDWheel data in TDWheelTable.dataList)
            {
                total += data.weight;
            }
            int draw = RandomHelper.Range(0, total);
            foreach (TDWheel data in TDWheelTable.dataList)
            {
                // Subtracts each slot's weight until the draw goes negative. With weights 5, 3 and
                // 2 (total 10), a draw of 6 leaves 1 after the first slot and -2 after the second,
                // so the second slot wins.
                draw -= data.weight;
                if (draw < 0)
                {
                    DataClassHandler<GameData>.data.wheelData.GetWheelWeightData(data.id);
                    DataClassHandler<GameData>.data.wheelData.AddWheelDataCount(data.id);
                    DataClassHandler<GameData>.data.wheelData.AddTotalWheelCount();
                    return data.id;
                }
            }
            // Reached when the table is empty.
            return 0;
        }

        /// <summary>
        /// A coin slot pays its amount times the income per second, as WheelObjBase shows it.
        /// </summary>
        public string GetRewardAmountStr(int id)
        {
            TDWheel data = TDWheelTable.GetData(id);
            BigInteger amount = new BigInteger(data.amount);
            if (data.rewardType == Define.CURRENCY_COIN)
            {
                // Coin amounts scale with income: an amount of 60 at 5 per second gives the label
                // 300. Other reward types show the table amount as it is.
                amount = amount * GameCtrl.S.GetRewardPerSecond();
            }
            return amount.ToString();
        }
    }
}
