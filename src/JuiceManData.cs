/*
 * Tracks, for each fruit id in TDFruitsTable, a juice machine's level and how many ads were shown
 * for it. It keeps a list and a dictionary keyed by id that hold the same objects; the dictionary
 * is built lazily, and the shared dirty recorder is attached to each row on first lookup.
 * InitJuiceManData adds rows only for missing ids, and ResetFruitsData rebuilds every row at zero.
 * AddJuiceManLevel and AddJuiceManShowCount only register an unknown id, leaving its count at
 * zero.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// 果汁机数据类
    /// </summary>
    public class JuiceManData : DataDirtyHandler
    {
        public List<JuiceManBaseData> JuiceManDataLists;
        /// <summary>
        /// Null until the first GetJuiceManData call builds it from JuiceManDataLists.
        /// </summary>
        private Dictionary<int, JuiceManBaseData> Dict_JuiceManData;

        public JuiceManData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        /// <summary>
        /// Rows read back from the list get m_Recorder here. Duplicate ids in the list make
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, JuiceManBaseData> GetJuiceManData()
        {
            if (null == Dict_JuiceManData)
            {
                Dict_JuiceManData = new Dictionary<int, JuiceManBaseData>();
                if (JuiceManDataLists == null)
                {
                    JuiceManDataLists = new List<JuiceManBaseData>();
                }
                else
                {
                    for (int i = JuiceManDataLists.Count - 1; i >= 0; --i)
                    {
                        JuiceManDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_JuiceManData.Add(JuiceManDataLists[i].id, JuiceManDataLists[i]);
                    }
                }
            }

            return Dict_JuiceManData;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitJuiceManData()
        {
            // Every new row starts at lv 0 with showcount 0. No row has an unlock flag, unlike the
            // fruit factory rows.
            for (int i = 0; i < TDFruitsTable.count; ++i)
            {
                int force = TDFruitsTable.dataList[i].iD;
                if (!GetJuiceManData().ContainsKey(force))
                {
                    JuiceManBaseData record = new JuiceManBaseData
                    {
                        id = force,
                        lv = 0,
                        showcount = 0
                    };

                    record.SetDirtyRecorder(m_Recorder);
                    GetJuiceManData().Add(record.id, record);
                    JuiceManDataLists.Add(record);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetFruitsData()
        {
            // Both collections are replaced before the loop, so GetJuiceManData returns the new,
            // empty dictionary instead of rebuilding from the old list.
            JuiceManDataLists = new List<JuiceManBaseData>();
            Dict_JuiceManData = new Dictionary<int, JuiceManBaseData>();
            for (int i = 0; i < TDFruitsTable.count; ++i)
            {
                int force = TDFruitsTable.dataList[i].iD;
                if (!GetJuiceManData().ContainsKey(force))
                {
                    JuiceManBaseData record = new JuiceManBaseData
                    {
                        id = force,
                        lv = 0,
                        showcount = 0
                    };

                    record.SetDirtyRecorder(m_Recorder);
                    GetJuiceManData().Add(record.id, record);
                    JuiceManDataLists.Add(record);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// Returns null for an id that has no row.
        /// </summary>
        public JuiceManBaseData GetJuiceManData(int id)
        {
            JuiceManBaseData baseData = null;
            GetJuiceManData().TryGetValue(id, out baseData);
            return baseData;
        }

        /// <summary>
        /// 添加对应id果汁机等级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int AddJuiceManLevel(int id)
        {
            // For a known id, returns the new level, which has no upper bound. For an unknown id,
            // it only creates a level-0 row and returns 0, so the first call for a new id does not
            // level it.
            int lv = 0;
            if (GetJuiceManData().ContainsKey(id))
            {
                lv = Dict_JuiceManData[id].AddLevel();
            }
            else
            {
                JuiceManBaseData juiceManData = new JuiceManBaseData();
                juiceManData.SetDirtyRecorder(m_Recorder);
                juiceManData.id = id;
                juiceManData.lv = 0;
                juiceManData.showcount = 0;
                GetJuiceManData().Add(id, juiceManData);
                JuiceManDataLists.Add(juiceManData);
            }
            SetDataDirty();
            return lv;
        }
        /// <summary>
        /// For an unknown id, this creates the row with showcount 0 without counting the current
        /// call; counting starts with the next call.
        /// </summary>
        public void AddJuiceManShowCount(int id)//广告次数
        {
            if (GetJuiceManData().ContainsKey(id))
            {
                Dict_JuiceManData[id].AddShowCount();
            }
            else
            {
                JuiceManBaseData juiceManData = new JuiceManBaseData();
                juiceManData.SetDirtyRecorder(m_Recorder);
                juiceManData.id = id;
                juiceManData.lv = 0;
                juiceManData.showcount = 0;
                GetJuiceManData().Add(id, juiceManData);
                JuiceManDataLists.Add(juiceManData);
            }
            SetDataDirty();
        }
    }

    /// <summary>
    /// 数据层：果汁机数据
    /// </summary>
    public class JuiceManBaseData : DataDirtyHandler
    {
        public int id;
        public int lv;//果汁机等级
        public int showcount;//果汁机广告次数
        public JuiceManBaseData()
        {
        }

        /// <summary>
        /// Increments without any cap, unlike FruitsFactoryData.AddLv.
        /// </summary>
        public int AddLevel()
        {
            lv++;
            SetDataDirty();
            return lv;
        }

        /// <summary>
        /// Sets the level back to 0 and leaves showcount as it is.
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
