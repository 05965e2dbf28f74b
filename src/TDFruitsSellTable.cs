/*
 * Loads the FruitsSell table from bytes into TDFruitsSell rows, indexed by ID in a static
 * dictionary and listed in read order. m_MetaData pairs Parse with the name "FruitsSell". Every
 * Parse or Reload discards the previous rows before reading, and each row passes through ReadRow
 * and then OnAddRow.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDFruitsSellTable
    {
        public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "FruitsSell");


        private static Dictionary<int, TDFruitsSell> m_DataCache = new Dictionary<int, TDFruitsSell>();
        private static List<TDFruitsSell> m_DataList = new List<TDFruitsSell>();
        private static DTableOnParse OnParse;

        /// <summary>
        /// The header map is computed once and reused for every row. Since clearing happens first,
        /// a reparse never mixes old and new rows.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            var dataR = new DataStreamReader(fileData);


            int rowCount = dataR.GetRowCount();

            int[] filedIndex = dataR.GetFieldIndex(TDFruitsSell.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++) 
			{
				var temp = new TDFruitsSell();
                temp.ReadRow(dataR,filedIndex);
                OnAddRow(temp);
                temp.Reset();

				CompleteRowAdd(temp);
			}
         
            Log.i(string.Format("Parse Success {0}", "TDFruitsSell"));
        }

        /// <summary>
        /// When an ID repeats, the row already stored is kept; the newer one is only logged. This
        /// keeps the dictionary and list holding identical sets.
        /// </summary>
        private static void OnAddRow(TDFruitsSell memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e("Invaild,  " + "TDFruitsSellTable" + " Id already exists " + key);
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        private static void CompleteRowAdd(TDFruitsSell tdData)
        {
        }


        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count { get { return m_DataCache.Count; } }

        /// <summary>
        /// Exposes the internal list itself; edits by callers change the table, and Parse refills
        /// this same object.
        /// </summary>
        public static List<TDFruitsSell> dataList { get { return m_DataList; } }

        /// <summary>
        /// Logs a warning and returns null for an ID that was never loaded.
        /// </summary>
        public static TDFruitsSell GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in {1}", key, "TDFruitsSell"));

            return null;
        }
    }
}
