/*
 * Static table of coffee level rows parsed from data named "CoffeeLevel". Parse rebuilds a
 * dictionary keyed by ID and a list in file order, both shared by all callers. GetData, count and
 * dataList read them, and metaData carries Parse so the table can be loaded by whatever uses that
 * metadata. Rows repeating an ID are logged and left out.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDCoffeeLevelTable
    {
        /// <summary>
        /// Kept in step with m_DataList by OnAddRow, which adds a row to both or to neither.
        /// </summary>
        private static Dictionary<int, TDCoffeeLevel> m_DataCache = new Dictionary<int,TDCoffeeLevel>();
        private static List<TDCoffeeLevel> m_DataList = new List<TDCoffeeLevel>();
        /// <summary>
        /// Holds the Parse delegate together with the name "CoffeeLevel".
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "CoffeeLevel");

        private static void CompleteRowAdd(TDCoffeeLevel tdData)
        {

        }

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// Clears both collections first, so repeated calls replace the data rather than append to
        /// it. Rows are read in order, and the empty Reset and CompleteRowAdd run after each row is
        /// stored.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDCoffeeLevel.GetFieldHeadIndex());
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                TDCoffeeLevel tdData = new TDCoffeeLevel();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDCoffeeLevel"));
        }

        /// <summary>
        /// Keeps the first row for each ID and logs later duplicates as errors. Rows missing the ID
        /// column all have ID 0.
        /// </summary>
        static void OnAddRow(TDCoffeeLevel memberInstance)
        {
            int curID = memberInstance.iD;
            if (m_DataCache.ContainsKey(curID))
            {
                Log.e(string.Format("Invaild,  TDCoffeeLevelTable Id already exists {0}", curID));
                return;
            }
            m_DataCache.Add(curID, memberInstance);
            m_DataList.Add(memberInstance);
            return;
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        /// <summary>
        /// Returns the stored list itself; changes made through it persist until the next Parse.
        /// </summary>
        public static List<TDCoffeeLevel> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null when the key is unknown.
        /// </summary>
        public static TDCoffeeLevel GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDCoffeeLevel", key));
            return null;
        }
    }
}
