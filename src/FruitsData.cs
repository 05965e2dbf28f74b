/*
 * Keeps each fruit factory's unlock state, level and progress index in two collections holding the
 * same FruitsFactoryData objects: a list, and a dictionary keyed by id that is built from it on
 * first use. GetFruitsFactoryData() builds that dictionary, passes the shared dirty recorder to
 * each row and backs every other method here. Any row that is added must therefore go into both
 * collections. InitFruitsData adds rows only for TDFruitsTable ids that are missing,
 * ResetFruitsData rebuilds every row, and AddFactoryLv and UnlockFactory create a row for an
 * unknown id. Each change ends with SetDataDirty.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class FruitsData : DataDirtyHandler
    {
        public List<FruitsFactoryData> FruitsFactoryDataLists;
        /// <summary>
        /// Null means the lookup has not been built yet. GetFruitsFactoryData fills it from
        /// FruitsFactoryDataLists on its next call.
        /// </summary>
        private Dictionary<int, FruitsFactoryData> Dict_FruitsFactoryData;

        public FruitsData()
        {
            // Registers with the shared PlayerInfoMgr recorder. Each row created or looked up
            // later is handed m_Recorder from this object.
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Builds the lookup once. Rows read back from the list get the recorder here, because they
        /// carry none of their own. Two rows with the same id make Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, FruitsFactoryData> GetFruitsFactoryData()
        {
            if (null == Dict_FruitsFactoryData)
            {
                Dict_FruitsFactoryData = new Dictionary<int, FruitsFactoryData>();
                // A null list becomes an empty one, so later calls to FruitsFactoryDataLists.Add
                // do not fail.
                if (FruitsFactoryDataLists == null)
                {
                    FruitsFactoryDataLists = new List<FruitsFactoryData>();
                }
                else
                {
                    for (int i = FruitsFactoryDataLists.Count - 1; i >= 0; --i)
                    {
                        FruitsFactoryDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_FruitsFactoryData.Add(FruitsFactoryDataLists[i].id, FruitsFactoryDataLists[i]);
                    }
                }
            }

            return Dict_FruitsFactoryData;
        }

        /// <summary>
        /// Adds rows only for table ids not already present, so it can run on a loaded save without
        /// overwriting existing progress.
        /// </summary>
        public void InitFruitsData()
        {
            {
                for (int i = 0; i < TDFruitsTable.count; ++i)
                {
                    TDFruits data = TDFruitsTable.dataList[i];

                    if (!GetFruitsFactoryData().ContainsKey(data.iD))
                    {
                        // Each factory owns a block of 90 progress slots that starts at 90*(id-1).
                        // For example, id 3 starts at 180; if it is unlocked at level 1 it becomes
                        // 181.
                        FruitsFactoryData record = new FruitsFactoryData
                        {
                            id = data.iD,
                            lv = 0,
                            Maxlv = 90,
                            LevelIndex = 90 * (data.iD - 1),
                            unlock = false
                        };

                        // The check uses the position in the table, not the id: only the first
                        // table entry starts unlocked.
                        if (i == 0)
                        {
                            record.unlock = true;
                        }

                        // Bumps LevelIndex by one so that progress matches the starting level 1.
                        if (record.unlock)
                        {
                            record.lv = 1;
                            ++record.LevelIndex;
                        }

                        record.SetDirtyRecorder(m_Recorder);
                        GetFruitsFactoryData().Add(record.id, record);
                        FruitsFactoryDataLists.Add(record);
                    }
                }
                // The data is marked dirty even when no row was added.
                SetDataDirty();
            }
        }

        /// <summary>
        /// Replacing both collections first means GetFruitsFactoryData returns the new, empty
        /// dictionary instead of rebuilding from the old list.
        /// </summary>
        public void ResetFruitsData()
        {
            FruitsFactoryDataLists = new List<FruitsFactoryData>();
            Dict_FruitsFactoryData = new Dictionary<int, FruitsFactoryData>();
            for (int i = 0; i < TDFruitsTable.count; ++i)
            {
                TDFruits data = TDFruitsTable.dataList[i];

                if (!GetFruitsFactoryData().ContainsKey(data.iD))
                {
                    FruitsFactoryData record = new FruitsFactoryData
                    {
                        id = data.iD,
                        lv = 0,
                        Maxlv = 90,
                        LevelIndex = 90 * (data.iD - 1),
                        unlock = false
                    };

                    // Here the first factory's LevelIndex is set to 1 outright, not offset from
                    // its id as InitFruitsData does.
                    if (i == 0)
                    {
                        record.unlock = true;
                        record.lv = 1;
                        record.LevelIndex = 1;
                    }

                    record.SetDirtyRecorder(m_Recorder);
                    GetFruitsFactoryData().Add(record.id, record);
                    FruitsFactoryDataLists.Add(record);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing. Callers that read .unlock, such as
        /// GameData.GetNextAdditiveData, need the id to exist.
        /// </summary>
        public FruitsFactoryData GetFruitsFactoryData(int id)
        {
            FruitsFactoryData fruitsFactoryData = null;
            GetFruitsFactoryData().TryGetValue(id, out fruitsFactoryData);
            return fruitsFactoryData;
        }

        /// <summary>
        /// 添加对应id的工厂等级
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public int AddFactoryLv(int id)
        {
            // For a known id, returns the level after AddLv, capped at Maxlv. For an unknown id,
            // it creates an unlocked row and levels it once to lv 1, with LevelIndex (id-1)*90+1,
            // yet still returns 0.
            int lv = 0;
            if (GetFruitsFactoryData().ContainsKey(id))
            {
                // The ContainsKey call above has already built Dict_FruitsFactoryData, so the
                // field can be indexed directly.
                lv = Dict_FruitsFactoryData[id].AddLv();
            }
            else
            {
                FruitsFactoryData fruitsFactoryData = new FruitsFactoryData();
                fruitsFactoryData.SetDirtyRecorder(m_Recorder);
                fruitsFactoryData.id = id;
                fruitsFactoryData.lv = 0;
                fruitsFactoryData.Maxlv = 90;
                fruitsFactoryData.LevelIndex = (id - 1) * 90;
                fruitsFactoryData.unlock = true;
                // AddLv runs after SetDirtyRecorder, so the dirty mark it makes goes to the shared
                // recorder.
                fruitsFactoryData.AddLv();
                GetFruitsFactoryData().Add(id, fruitsFactoryData);
                FruitsFactoryDataLists.Add(fruitsFactoryData);
                lv = 0;
            }
            SetDataDirty();
            return lv;
        }

        /// <summary>
        /// 解锁工厂
        /// </summary>
        /// <param name="id"></param>
        public void UnlockFactory(int id)
        {
            // For an unknown id, this creates an unlocked row at lv 0 with LevelIndex at the start
            // of its block. Unlike AddFactoryLv, it does not level the new row.
            if (GetFruitsFactoryData().ContainsKey(id))
            {
                Dict_FruitsFactoryData[id].UnlockFactory();
            }
            else
            {
                FruitsFactoryData fruitsFactoryData = new FruitsFactoryData();
                fruitsFactoryData.SetDirtyRecorder(m_Recorder);
                fruitsFactoryData.id = id;
                fruitsFactoryData.lv = 0;
                fruitsFactoryData.Maxlv = 90;
                fruitsFactoryData.LevelIndex = (id - 1) * 90;
                fruitsFactoryData.unlock = true;
                GetFruitsFactoryData().Add(id, fruitsFactoryData);
                FruitsFactoryDataLists.Add(fruitsFactoryData);
            }
            SetDataDirty();
        }

    }

    /// <summary>
    /// 数据层：单种水果的数据（其中lv为该工厂的等级，LevelIndex为水果的开发进度值，就是这个水果总共升了多少级）
    /// </summary>
    public class FruitsFactoryData : DataDirtyHandler
    {
        /// <summary>
        /// The dictionary key. It must be unique within FruitsFactoryDataLists.
        /// </summary>
        public int id;
        public bool unlock;         //该工厂是否解锁
        public int lv;          //某个工厂的等级
        public int Maxlv;       //某个工厂的最大等级
        public int LevelIndex;  //工厂的开发进度 .

        public FruitsFactoryData()
        {
        }

        /// <summary>
        /// 添加工厂等级
        /// </summary>
		/// <returns></returns>
		public int AddLv()
        {
            // At or above Maxlv, lv is clamped and returned, LevelIndex is left unchanged and
            // nothing is marked dirty. Example: lv 89 with Maxlv 90 goes to 90 and LevelIndex
            // rises by one; the next call returns 90 and changes nothing.
            if (lv >= Maxlv)
            {
                lv = Maxlv;
                return lv;
            }
            else
            {
                ++lv;
                ++LevelIndex;
                SetDataDirty();
                return lv;
            }
        }

        /// <summary>
        /// 解锁该工厂
        /// </summary>
        public void UnlockFactory()
        {
            // Only sets the flag. lv stays where it was, so a factory unlocked this way remains at
            // 0 until AddLv is called.
            unlock = true;
            SetDataDirty();
        }

    }



}
