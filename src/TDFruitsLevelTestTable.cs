/*
 * Loads the FruitsLevelTest table into TDFruitsLevelTest rows, stored in a static dictionary keyed
 * by ID and a static list in row order. m_MetaData pairs Parse with the name "FruitsLevelTest".
 * Parse rebuilds both collections, and Reload does nothing beyond calling Parse.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDFruitsLevelTestTable
    {
        public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "FruitsLevelTest");


        private static Dictionary<int, TDFruitsLevelTest> m_DataCache = new Dictionary<int, TDFruitsLevelTest>();
        private static List<TDFruitsLevelTest> m_DataList = new List<TDFruitsLevelTest>();
        private static DTableOnParse OnParse;

        /// <summary>
        /// Resolves the header map once, then reads rowCount rows. Each row is stored by OnAddRow
        /// before Reset and CompleteRowAdd run on it. The earlier Clear calls drop whatever a
        /// previous parse left.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            var dataR = new DataStreamReader(fileData);


            int rowCount = dataR.GetRowCount();

            int[] filedIndex = dataR.GetFieldIndex(TDFruitsLevelTest.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++) 
			{
				var temp = new TDFruitsLevelTest();
                temp.ReadRow(dataR,filedIndex);
                OnAddRow(temp);
                temp.Reset();

				CompleteRowAdd(temp);
			}
         
            Log.i(string.Format("Parse Success {0}", "TDFruitsLevelTest"));
        }

        /// <summary>
        /// Keys on the row's ID. A duplicate logs an error and the row is skipped, so the earliest
        /// occurrence stays in both collections.
        /// </summary>
        private static void OnAddRow(TDFruitsLevelTest memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e("Invaild,  " + "TDFruitsLevelTestTable" + " Id already exists " + key);
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        private static void CompleteRowAdd(TDFruitsLevelTest tdData)
        {
        }


        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        /// <summary>
        /// Equal to dataList.Count, since rows enter the dictionary and list together.
        /// </summary>
        public static int count { get { return m_DataCache.Count; } }

        public static List<TDFruitsLevelTest> dataList { get { return m_DataList; } }

        /// <summary>
        /// Missing IDs produce a warning and a null result instead of an exception.
        /// </summary>
        public static TDFruitsLevelTest GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in {1}", key, "TDFruitsLevelTest"));

            return null;
        }
    }
}
