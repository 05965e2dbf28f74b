/*
 * Keeps the player's coffee factories, one record for each TDCoffeeTable entry, with an unlock
 * flag, a level capped at 90, and a LevelIndex that counts levels across all factories,
 * 90*(id-1)+lv. The stored list and a lazily built id lookup hold the same objects, and each
 * record carries the shared dirty recorder. InitCoffeeData adds missing factories and
 * ResetCoffeeData rebuilds all of them, and in both the first table entry starts unlocked at level
 * 1. AddFactoryLv and UnlockFactory change an existing factory, or create an unlocked one at level
 * 0 when the id is missing.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class CoffeeData : DataDirtyHandler
    {
        /// <summary>
        /// The list and dictionary must stay in step; each creation path adds to both.
        /// </summary>
        public List<CoffeeFactoryData> CoffeeFactoryDataLists;
        Dictionary<int, CoffeeFactoryData> Dict_CoffeeFactoryData;
        public CoffeeData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// 获取工厂数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, CoffeeFactoryData> GetCoffeeFactoryData()
        {

            if (Dict_CoffeeFactoryData == null)
            {
                Dict_CoffeeFactoryData = new Dictionary<int, CoffeeFactoryData>();

                if (CoffeeFactoryDataLists == null)
                {
                    CoffeeFactoryDataLists = new List<CoffeeFactoryData>();
                }
                else
                {

                    // Each kept factory gets this object's recorder so AddLv and UnlockFactory on
                    // it reach the save; a repeated id throws on Add.
                    for (int i = CoffeeFactoryDataLists.Count - 1; i >= 0; i--)
                    {
                        CoffeeFactoryDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_CoffeeFactoryData.Add(CoffeeFactoryDataLists[i].id, CoffeeFactoryDataLists[i]);
                    }
                }
            }
            return Dict_CoffeeFactoryData;
        }

        /// <summary>
        /// 初始化工厂数据
        /// </summary>
        public void InitCoffeeData()
        {
            // Only missing ids are created, so levels already reached are kept.
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetCoffeeFactoryData().ContainsKey(data.iD))
                {
                    CoffeeFactoryData item = new CoffeeFactoryData
                    {
                        id = data.iD,
                        lv = 0,
                        Maxlv = 90,
                        LevelIndex = 90 * (data.iD - 1),
                        unlock = false
                    };
                    // The first table entry starts unlocked at level 1, which raises its
                    // LevelIndex by one to match.
                    if (i == 0)//默认解锁第一台工厂
                        item.unlock = true;
                    if (item.unlock)
                    {
                        item.lv = 1;
                        item.LevelIndex++;
                    }
                    item.SetDirtyRecorder(m_Recorder);
                    GetCoffeeFactoryData().Add(item.id, item);
                    CoffeeFactoryDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 重置工厂数据
        /// </summary>
        public void ResetCoffeeData()
        {
            //重置工厂
            CoffeeFactoryDataLists = new List<CoffeeFactoryData>();
            // Clearing both collections first makes the getter skip rebuilding from the old list,
            // so every factory is recreated from the table.
            Dict_CoffeeFactoryData = new Dictionary<int, CoffeeFactoryData>();
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetCoffeeFactoryData().ContainsKey(data.iD))
                {
                    CoffeeFactoryData item = new CoffeeFactoryData
                    {
                        id = data.iD,
                        lv = 0,
                        Maxlv = 90,
                        LevelIndex = 90 * (data.iD - 1),
                        unlock = false
                    };
                    if (i == 0)//默认解锁第一台工厂
                    {
                        item.unlock = true;
                        item.lv = 1;
                        // LevelIndex is set to 1 outright here, which equals 90*(id-1)+lv only
                        // when this first entry has id 1.
                        item.LevelIndex = 1;
                    }
                    item.SetDirtyRecorder(m_Recorder);
                    GetCoffeeFactoryData().Add(item.id, item);
                    CoffeeFactoryDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 获取特定工厂数据
        /// </summary>
        /// <param name="id">工厂ID</param>
        /// <returns></returns>
        public CoffeeFactoryData GetCoffeeFactoryData(int id)
        {
            // Returns null for an unknown factory id.
            CoffeeFactoryData data = null;
            GetCoffeeFactoryData().TryGetValue(id, out data);
            return data;
        }

        /// <summary>
        /// 工厂升级
        /// </summary>
        /// <param name="id">工厂id</param>
        /// <returns></returns>
        public int AddFactoryLv(int id)
        {
            int value = 0;
            if (GetCoffeeFactoryData().ContainsKey(id))
            {
                // Returns the new level, or Maxlv unchanged once the cap is reached.
                value = Dict_CoffeeFactoryData[id].AddLv();
            }
            else
            {
                // A missing factory is created unlocked at level 0 and then raised once, so it
                // ends at level 1 with LevelIndex (id-1)*90+1, yet this call still returns 0.
                CoffeeFactoryData item = new CoffeeFactoryData();
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.lv = 0;//需要升级的时候表示还没有等级且未解锁，消除则需要从1级开始
                item.Maxlv = 90;
                item.LevelIndex = (id - 1) * 90;
                item.unlock = true;
                item.AddLv();
                GetCoffeeFactoryData().Add(id, item);
                CoffeeFactoryDataLists.Add(item);
                value = 0;
            }
            SetDataDirty();
            return value;
        }

        /// <summary>
        /// 工厂解锁
        /// </summary>
        /// <param name="id">工厂id</param>
        public void UnlockFactory(int id)
        {
            if (GetCoffeeFactoryData().ContainsKey(id))
            {
                Dict_CoffeeFactoryData[id].UnlockFactory();
            }
            else
            {
                // Unlike AddFactoryLv, this leaves the new factory at level 0 with LevelIndex
                // (id-1)*90.
                CoffeeFactoryData item = new CoffeeFactoryData();
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.lv = 0;//表示还没有等级且未解锁，消除则需要从1级开始
                item.Maxlv = 90;
                item.LevelIndex = (id - 1) * 90;
                item.unlock = true;
                GetCoffeeFactoryData().Add(id, item);
                CoffeeFactoryDataLists.Add(item);
            }
            SetDataDirty();
        }
    }
    /// <summary>
    /// 工厂基础数据
    /// </summary>
    public class CoffeeFactoryData : DataDirtyHandler
    {
        public int id;
        public bool unlock;
        public int lv;
        public int Maxlv;
        public int LevelIndex;

        /// <summary>
        /// At or above the cap the level is clamped to Maxlv and returned without marking the save
        /// dirty; otherwise lv and LevelIndex rise together by one, so their difference stays
        /// fixed.
        /// </summary>
        public int AddLv()
        {
            if (lv >= Maxlv)
            {
                lv = Maxlv;
                return lv;
            }
            lv++;
            LevelIndex++;
            SetDataDirty();
            return lv;
        }
        public void UnlockFactory()
        {
            unlock = true;
            SetDataDirty();
        }
    }
}
