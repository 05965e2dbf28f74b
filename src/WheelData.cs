/*
 * Keeps saved wheel statistics: three running totals, the last spin time string and a count per
 * reward id in WheelWeightData entries. Each change calls SetDataDirty. Both list methods replace
 * a null list with an empty one before use. An entry for an id is created only by
 * GetWheelWeightData.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class WheelData : DataDirtyHandler
    {
        public int totalWheelCount;
        public int totalMaxCoinCount;
        public int totalMaxScoreCount;

        public List<WheelWeightData> lstWheelWeightData;
        public string lastSpinTimeString;

        public WheelData()
        {
            totalWheelCount = 0;
            totalMaxCoinCount = 0;
            totalMaxScoreCount = 0;
            // The last spin time string starts as "-1" and changes only through
            // SetlastSpinTimeString.
            lastSpinTimeString = "-1";
            SetDataDirty();
        }

        public void SetlastSpinTimeString(string time)
        {
            lastSpinTimeString = time;
            SetDataDirty();
        }

        public void AddTotalWheelCount()
        {
            totalWheelCount++;
            SetDataDirty();
        }

        public void AddTotalMaxCoinCount()
        {
            totalMaxCoinCount++;
            SetDataDirty();
        }

        public void AddTotalMaxScoreCount()
        {
            totalMaxScoreCount++;
            SetDataDirty();
        }

        public void AddWheelDataCount(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }

            // Raises only an entry that already exists; an unknown id is ignored without marking
            // data dirty, so GetWheelWeightData must create the entry first.
            for (int i = 0; i < lstWheelWeightData.Count; i++)
            {
                if (lstWheelWeightData[i].id == id)
                {
                    lstWheelWeightData[i].rewardCount++;
                    SetDataDirty();
                    return;
                }
            }
        }

        public WheelWeightData GetWheelWeightData(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }

            WheelWeightData data = null;
            // Returns the first entry with the id, or adds one with count 0, so repeated calls for
            // one id reuse the same entry.
            for (int i = 0; i < lstWheelWeightData.Count; i++)
            {
                if (lstWheelWeightData[i].id == id)
                {
                    data = lstWheelWeightData[i];
                    break;
                }
            }

            if (data == null)
            {
                data = new WheelWeightData();
                data.id = id;
                data.rewardCount = 0;
                lstWheelWeightData.Add(data);
                SetDataDirty();
            }

            return data;
        }
    }

    /// <summary>
    /// Pairs a reward id with its count, which AddWheelDataCount raises.
    /// </summary>
    public class WheelWeightData : DataDirtyHandler
    {
        public int id;
        public int rewardCount;
    }
}
