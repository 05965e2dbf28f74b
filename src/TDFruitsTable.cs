/*
 * Parses the Fruits table bytes into TDFruits rows, held in a static dictionary keyed by ID for
 * lookups and a static list for ordered iteration. m_MetaData pairs Parse with the name "Fruits".
 * The column map comes once from TDFruits.GetFieldHeadIndex, each row is filled by ReadRow, and
 * OnAddRow decides whether it is stored.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDFruitsTable
    {
        public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Fruits");


        private static Dictionary<int, TDFruits> m_DataCache = new Dictionary<int, TDFruits>();
        private static List<TDFruits> m_DataList = new List<TDFruits>();
        private static DTableOnParse OnParse;

        /// <summary>
        /// Clearing comes first, so the collections reflect only this byte array. A failure partway
        /// leaves just the rows read before it.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            var dataR = new DataStreamReader(fileData);


            int rowCount = dataR.GetRowCount();

            int[] filedIndex = dataR.GetFieldIndex(TDFruits.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++) 
			{
				var temp = new TDFruits();
                temp.ReadRow(dataR,filedIndex);
                OnAddRow(temp);
                temp.Reset();

				CompleteRowAdd(temp);
			}
         
            Log.i(string.Format("Parse Success {0}", "TDFruits"));
        }

        /// <summary>
        /// A duplicate ID is reported and dropped; the first row with that ID stays. Both
        /// collections get each accepted row, so they never disagree.
        /// </summary>
        private static void OnAddRow(TDFruits memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e("Invaild,  " + "TDFruitsTable" + " Id already exists " + key);
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        private static void CompleteRowAdd(TDFruits tdData)
        {
        }


        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count { get { return m_DataCache.Count; } }

        /// <summary>
        /// The same list object is kept for the class's lifetime and refilled on each parse.
        /// </summary>
        public static List<TDFruits> dataList { get { return m_DataList; } }

        /// <summary>
        /// Returns null after a warning if the ID is absent, so callers must handle null.
        /// </summary>
        public static TDFruits GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in {1}", key, "TDFruits"));

            return null;
        }
    }
}
