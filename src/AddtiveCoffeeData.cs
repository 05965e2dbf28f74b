/*
 * Keeps one additive record for each entry of TDCoffeeTable, each with an unlock flag, a fixed
 * addValue of 2, and the unlockCost and addictiveCost strings copied from the table. The stored
 * list and a lazily built id lookup hold the same objects, and each record gets the shared dirty
 * recorder so its changes reach the save. InitAddtiveCoffeeData adds any missing records as
 * locked, while ResetAddtiveCoffeeData throws all records away and rebuilds them locked.
 * UnlockCoffeeAdditive unlocks an existing record, or creates one already unlocked from the table
 * when the id is missing.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class AddtiveCoffeeData : DataDirtyHandler
    {
        /// <summary>
        /// The list is the kept form and the dictionary a lookup over the same objects; each
        /// creation path below adds a new record to both.
        /// </summary>
        public List<AddtiveCoffeeBaseData> AddtiveCoffeePanelDataLists;
        Dictionary<int, AddtiveCoffeeBaseData> Dict_AddtiveCoffeePanelData;
        public AddtiveCoffeeData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }
        /// <summary>
        /// 初始化添加剂数据
        /// </summary>
        public void InitAddtiveCoffeeData()
        {
            // Records already present keep their unlock state, so this can run again on an
            // existing save without undoing unlocks.
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetAddtiveCoffeePanelData().ContainsKey(data.iD))
                {
                    AddtiveCoffeeBaseData item = new AddtiveCoffeeBaseData
                    {
                        id = data.iD,
                        addValue = 2,
                        Cost = data.unlockCost,
                        Buy = data.addictiveCost,
                        unlock = false
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetAddtiveCoffeePanelData().Add(item.id, item);
                    AddtiveCoffeePanelDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 重置添加剂数据
        /// </summary>
        public void ResetAddtiveCoffeeData()
        {
            // Setting both fields to new empty collections first means the getter below does not
            // rebuild from the old list, and every table entry is then recreated locked; the
            // ContainsKey check now only skips ids repeated within the table.
            AddtiveCoffeePanelDataLists = new List<AddtiveCoffeeBaseData>();
            Dict_AddtiveCoffeePanelData = new Dictionary<int, AddtiveCoffeeBaseData>();
            for (int i = 0; i < TDCoffeeTable.count; i++)
            {
                TDCoffee data = TDCoffeeTable.dataList[i];
                if (!GetAddtiveCoffeePanelData().ContainsKey(data.iD))
                {
                    AddtiveCoffeeBaseData item = new AddtiveCoffeeBaseData
                    {
                        id = data.iD,
                        addValue = 2,
                        Cost = data.unlockCost,
                        Buy = data.addictiveCost,
                        unlock = false
                    };
                    item.SetDirtyRecorder(m_Recorder);
                    GetAddtiveCoffeePanelData().Add(item.id, item);
                    AddtiveCoffeePanelDataLists.Add(item);
                }
            }
            SetDataDirty();
        }

        /// <summary>
        /// 获取添加剂数据
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, AddtiveCoffeeBaseData> GetAddtiveCoffeePanelData()
        {

            // Built once from whatever the list holds; duplicate ids in the list make
            // Dictionary.Add throw.
            if (Dict_AddtiveCoffeePanelData == null)
            {
                Dict_AddtiveCoffeePanelData = new Dictionary<int, AddtiveCoffeeBaseData>();

                if (AddtiveCoffeePanelDataLists == null)
                {
                    AddtiveCoffeePanelDataLists = new List<AddtiveCoffeeBaseData>();
                }
                else
                {

                    for (int i = AddtiveCoffeePanelDataLists.Count - 1; i >= 0; i--)
                    {
                        // Kept records are given this object's recorder so their own UnlockAddtive
                        // calls mark the save dirty.
                        AddtiveCoffeePanelDataLists[i].SetDirtyRecorder(m_Recorder);
                        Dict_AddtiveCoffeePanelData.Add(AddtiveCoffeePanelDataLists[i].id, AddtiveCoffeePanelDataLists[i]);
                    }
                }
            }
            return Dict_AddtiveCoffeePanelData;
        }
        /// <summary>
        /// 获取特定添加剂数据
        /// </summary>
        /// <param name="id">需指定添加剂id</param>
        /// <returns></returns>
        public AddtiveCoffeeBaseData GetAddtiveCoffeePanelData(int id)
        {
            // On a missing id this logs an error and returns null, so callers must check the
            // result.
            AddtiveCoffeeBaseData data = null;
            GetAddtiveCoffeePanelData().TryGetValue(id, out data);
            if (data == null)
            {
                Log.e(id + "data==null");
            }
            return data;
        }

        /// <summary>
        /// 解锁添加剂
        /// </summary>
        /// <param name="id">添加剂id</param>
        public void UnlockCoffeeAdditive(int id)
        {
            // Calling the getter in the condition also builds the dictionary, which makes the
            // direct Dict_AddtiveCoffeePanelData index below safe.
            if (GetAddtiveCoffeePanelData().ContainsKey(id))
            {
                Dict_AddtiveCoffeePanelData[id].UnlockAddtive();
            }
            else
            {
                //从无到有的解锁添加剂，需要新建相关数据
                AddtiveCoffeeBaseData item = new AddtiveCoffeeBaseData();
                // The record is built by hand with the same defaults as in Init, except that
                // unlock starts true; the table values are read by this id through GetData.
                item.SetDirtyRecorder(m_Recorder);
                item.id = id;
                item.addValue = 2;
                TDCoffee data = TDCoffeeTable.GetData(id);
                item.Cost = data.unlockCost;
                item.Buy = data.addictiveCost;
                item.unlock = true;
                GetAddtiveCoffeePanelData().Add(id, item);
                AddtiveCoffeePanelDataLists.Add(item);
            }

            SetDataDirty();
        }
    }
    /// <summary>
    /// 添加剂基础数据
    /// </summary>
    public class AddtiveCoffeeBaseData : DataDirtyHandler
    {
        public int id;
        public bool unlock;
        public int addValue;
        public string Cost;
        public string Buy;
        /// <summary>
        /// Sets the flag and marks the save through the recorder that the owner assigned.
        /// </summary>
        public void UnlockAddtive()
        {
            unlock = true;
            SetDataDirty();
        }
    }
}
