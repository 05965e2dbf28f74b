/*
 * Keeps a level and an appearance count for each coffee machine, one record per TDCoffeeTable
 * entry, in a stored list with a lazily built id lookup over the same objects. Each record gets
 * the shared dirty recorder so its own changes mark the save. InitCoffeeManData adds missing
 * records at level 0, while ResetCoffeeManData drops all records and rebuilds them at level 0.
 * AddCoffeeManLevel and AddCoffeeManShowCount raise a value on an existing record, but for an
 * unknown id they only create a zeroed record.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class CoffeeManData : DataDirtyHandler
    {
        /// <summary>
        /// New records go into both the list and the dictionary so the two stay in step.
        /// </summary>
        public List<CoffeeManBaseData> CoffeeManDataLists;
        Dictionary<int, CoffeeManBaseData> Dict_CoffeeManData;
        public CoffeeManData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// 获取咖啡机数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, CoffeeManBaseData> GetCoffeeManData()
        {

            if (Dict_CoffeeManData == null)
            {
                Dict_CoffeeManData = new Dictionary<int, CoffeeManBaseData>();

                if (CoffeeManDataLists == null)
                {
                    CoffeeManDataLists = new List<CoffeeManBaseData>();
                }
                else
                {

                    // Records in the list get this object's recorder here, so their own
                    // SetDataDirty calls reach the save; a repeated id throws on Add.
                    for (int i = CoffeeManDataLists.Count - 1; i >= 0; i--)
                    {
                        CoffeeManDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_CoffeeManData.Add(CoffeeManDataLists[i].id, CoffeeManDataLists[i]);
                    }
                }
            }
            return Dict_CoffeeManData;
        }

        /// <summary>
        /// 初始化咖啡机数据
        /// </summary>
        public void InitCoffeeManData()
        {
            // Records already present keep their level and count; only missing ids are added.
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetCoffeeManData().ContainsKey(data.iD))
                {
                    CoffeeManBaseData item = new CoffeeManBaseData
                    {
                        id = data.iD,
                        lv = 0,
                        showcount = 0
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetCoffeeManData().Add(item.id, item);
                    CoffeeManDataLists.Add(item);
                }
            }
            SetDataDirty();
        }
        /// <summary>
        /// 咖啡机存储数据类重置
        /// </summary>
        public void ResetCoffeeManData()
        {
            // New empty collections are assigned before the loop so the getter does not rebuild
            // from the old list, and every machine then returns to level 0 with a count of 0.
            CoffeeManDataLists = new List<CoffeeManBaseData>();
            Dict_CoffeeManData = new Dictionary<int, CoffeeManBaseData>();
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetCoffeeManData().ContainsKey(data.iD))
                {
                    CoffeeManBaseData item = new CoffeeManBaseData
                    {
                        id = data.iD,
                        lv = 0,
                        showcount = 0
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetCoffeeManData().Add(item.id, item);
                    CoffeeManDataLists.Add(item);
                }
            }
            SetDataDirty();
        }
        /// <summary>
        /// 获取指定咖啡机的数据
        /// </summary>
        /// <param name="id">指定id</param>
        /// <returns></returns>
        public CoffeeManBaseData GetCoffeeManData(int id)
        {
            // Returns null for an unknown id.
            CoffeeManBaseData data = null;
            GetCoffeeManData().TryGetValue(id, out data);
            return data;
        }

        /// <summary>
        /// 咖啡机添加等级
        /// </summary>
        /// <param name="id">指定id</param>
        /// <returns></returns>
        public int AddCoffeeManLevel(int id)
        {
            int value = 0;
            if (GetCoffeeManData().ContainsKey(id))
            {
                // Returns the new level; AddLevel has no upper cap.
                value = Dict_CoffeeManData[id].AddLevel();
            }
            else
            {
                // A missing id gets a record at level 0 that is not raised, and the call returns
                // 0; a later call raises it to 1.
                CoffeeManBaseData item = new CoffeeManBaseData();
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.lv = 0;//需要升级的时候表示还没有等级且未解锁，消除则需要从1级开始
                item.showcount = 0;
                GetCoffeeManData().Add(id, item);
                CoffeeManDataLists.Add(item);
            }
            SetDataDirty();
            return value;
        }

        /// <summary>
        /// 咖啡机添加出现次数统计
        /// </summary>
        /// <param name="id">指定id</param>
        public void AddCoffeeManShowCount(int id)
        {
            if (GetCoffeeManData().ContainsKey(id))
            {
                Dict_CoffeeManData[id].AddShowCount();
            }
            else
            {
                // The first call for an unknown id creates the record with showcount 0 and does
                // not count that appearance.
                CoffeeManBaseData item = new CoffeeManBaseData();
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.lv = 0;
                item.showcount = 0;
                GetCoffeeManData().Add(id, item);
                CoffeeManDataLists.Add(item);
            }
            SetDataDirty();
        }
    }
    /// <summary>
    /// 咖啡机基础数据
    /// </summary>
    public class CoffeeManBaseData : DataDirtyHandler
    {
        public int id;
        public int lv;
        public int showcount;

        public int AddLevel()
        {
            lv++;
            SetDataDirty();
            return lv;
        }
        /// <summary>
        /// Sets the level back to 0 and marks the save dirty.
        /// </summary>
        public void ResetLevel()
        {
            lv = 0;
            SetDataDirty();
        }

        public void AddShowCount()
        {
            showcount++;
            SetDataDirty();
        }
    }
}
