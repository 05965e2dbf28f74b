/*
 * Keeps every parsed fruit level row in two static collections: a dictionary keyed by ID for
 * lookups and a list in file order for iteration. Parse can be reached directly, through Reload,
 * or through the delegate stored in metaData. It empties both collections and refills them row by
 * row, so they reflect only the last data parsed. A row whose ID repeats an earlier one is logged
 * and left out of both.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDBFruitsLevelTable
    {
        /// <summary>
        /// OnAddRow fills the cache and the list together, so they hold the same rows and count
        /// also equals the list length.
        /// </summary>
        private static Dictionary<int, TDBFruitsLevel> m_DataCache = new Dictionary<int,TDBFruitsLevel>();
        private static List<TDBFruitsLevel> m_DataList = new List<TDBFruitsLevel>();
        /// <summary>
        /// Pairs Parse with the table name "B_fruitsLevel". The two collections above are
        /// initialized first, following text order.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "B_fruitsLevel");

        private static void CompleteRowAdd(TDBFruitsLevel tdData)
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
        /// Clearing first makes a second parse replace the old rows instead of adding to them. Each
        /// row gets a new object; Reset and CompleteRowAdd run after OnAddRow and are both empty
        /// here.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDBFruitsLevel.GetFieldHeadIndex());
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                TDBFruitsLevel tdData = new TDBFruitsLevel();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDBFruitsLevel"));
        }

        /// <summary>
        /// The first row with a given ID wins, and a later duplicate is logged as an error and
        /// dropped. Rows without an ID column all get ID 0, so only the first of those is kept.
        /// </summary>
        static void OnAddRow(TDBFruitsLevel memberInstance)
        {
            int curID = memberInstance.iD;
            if (m_DataCache.ContainsKey(curID))
            {
                Log.e(string.Format("Invaild,  TDBFruitsLevelTable Id already exists {0}", curID));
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
        /// Returns the live list, not a copy, so a caller that changes it changes the table until
        /// the next Parse.
        /// </summary>
        public static List<TDBFruitsLevel> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Returns null with a warning when the key is absent, so callers must check the result.
        /// </summary>
        public static TDBFruitsLevel GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDBFruitsLevel", key));
            return null;
        }
    }
}
