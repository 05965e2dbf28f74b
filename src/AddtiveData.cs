/*
 * Keeps one additive record for each entry of TDFruitsTable, following the same pattern as the
 * coffee additives: an unlock flag, a fixed addValue of 2, and cost strings copied from the table.
 * The stored list and a lazily built id lookup share the same objects, and each record gets the
 * shared dirty recorder. InitAddtiveData fills in missing records as locked, ResetAddtiveData
 * replaces everything with locked records, and UnlockAdditive unlocks an existing record or
 * creates one already unlocked from the fruits table.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class AddtiveData : DataDirtyHandler
    {
        /// <summary>
        /// New records must go into both the list and the dictionary; each creation path below does
        /// so.
        /// </summary>
        public List<AddtiveBaseData> AddtivePanelDataLists;
        Dictionary<int, AddtiveBaseData> Dict_AddtivePanelData;
        public AddtiveData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        /// <summary>
        /// 初始化添加剂数据
        /// </summary>
        public void InitAddtiveData()
        {
            // Existing ids are skipped, so earlier unlocks survive a repeated Init.
            for (int i = 0; i < TDFruitsTable.count; i++)
            {
                TDFruits data = TDFruitsTable.dataList[i];
                if (!GetAddtivePanelData().ContainsKey(data.iD))
                {
                    AddtiveBaseData item = new AddtiveBaseData
                    {
                        id = data.iD,
                        addValue = 2,
                        Cost = data.unlockCost,
                        Buy = data.addictiveCost,
                        unlock = false
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetAddtivePanelData().Add(item.id, item);
                    AddtivePanelDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 重置添加剂数据
        /// </summary>
        public void ResetAddtiveData()
        {
            // Both collections are replaced before the loop so the getter does not rebuild from
            // the old list; every fruit entry then returns to its locked default.
            AddtivePanelDataLists = new List<AddtiveBaseData>();
            Dict_AddtivePanelData = new Dictionary<int, AddtiveBaseData>();
            for (int i = 0; i < TDFruitsTable.count; i++)
            {
                TDFruits data = TDFruitsTable.dataList[i];
                if (!GetAddtivePanelData().ContainsKey(data.iD))
                {
                    AddtiveBaseData item = new AddtiveBaseData
                    {
                        id = data.iD,
                        addValue = 2,
                        Cost = data.unlockCost,
                        Buy = data.addictiveCost,
                        unlock = false
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetAddtivePanelData().Add(item.id, item);
                    AddtivePanelDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 获取添加剂数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, AddtiveBaseData> GetAddtivePanelData()
        {

            // Built once, on first use, from the list; a repeated id in the list makes
            // Dictionary.Add throw.
            if (Dict_AddtivePanelData == null)
            {
                Dict_AddtivePanelData = new Dictionary<int, AddtiveBaseData>();

                if (AddtivePanelDataLists == null)
                {
                    AddtivePanelDataLists = new List<AddtiveBaseData>();
                }
                else
                {

                    for (int i = AddtivePanelDataLists.Count - 1; i >= 0; i--)
                    {
                        // Records in the list are given the recorder here, since SetDataDirty on a
                        // record needs it.
                        AddtivePanelDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_AddtivePanelData.Add(AddtivePanelDataLists[i].id, AddtivePanelDataLists[i]);
                    }
                }
            }
            return Dict_AddtivePanelData;
        }
        /// <summary>
        /// 获取特定添加剂数据
        /// </summary>
        /// <param name="id">需指定添加剂id</param>
        /// <returns></returns>
        public AddtiveBaseData GetAddtivePanelData(int id)
        {
            // A missing id is logged as an error and returns null.
            AddtiveBaseData data = null;
            GetAddtivePanelData().TryGetValue(id, out data);
            if(data == null)
            {
                Log.e(id + "data==null");
            }
            return data;
        }

        /// <summary>
        /// 解锁添加剂
        /// </summary>
        /// <param name="id">添加剂id</param>
        public void UnlockAdditive(int id)
        {
            // The getter in the condition builds the dictionary, so the direct index on the next
            // line cannot meet a null field.
            if (GetAddtivePanelData().ContainsKey(id))
            {
                Dict_AddtivePanelData[id].UnlockAddtive();
            }
            else
            {
                //从无到有的解锁添加剂，需要新建相关数据
                AddtiveBaseData item = new AddtiveBaseData();
                // The table row is fetched by id with GetData; the record starts unlocked, unlike
                // those made in Init or Reset.
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.addValue = 2;
                TDFruits data = TDFruitsTable.GetData(id);
                item.Cost = data.unlockCost;
                item.Buy = data.addictiveCost;
                item.unlock = true;
                GetAddtivePanelData().Add(id, item);
                AddtivePanelDataLists.Add(item);
            }

            SetDataDirty();
        }
    }
    /// <summary>
    /// 添加剂基础数据
    /// </summary>
    public class AddtiveBaseData : DataDirtyHandler
    {
        public int id;
        public bool unlock;
        public int addValue;
        public string Cost;
        public string Buy;
        public void UnlockAddtive()
        {
            unlock = true;
            SetDataDirty();
        }
    }
}
