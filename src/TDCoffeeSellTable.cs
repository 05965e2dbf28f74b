/*
 * Loads the CoffeeSell table from raw bytes into a static ID-keyed dictionary and a list kept in
 * row order, and serves lookups from them. m_MetaData pairs Parse with the name "CoffeeSell".
 * Parse and Reload both rebuild both collections from scratch, and each row passes through
 * TDCoffeeSell.ReadRow and then OnAddRow.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDCoffeeSellTable
    {
        public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "CoffeeSell");


        private static Dictionary<int, TDCoffeeSell> m_DataCache = new Dictionary<int, TDCoffeeSell>();
        private static List<TDCoffeeSell> m_DataList = new List<TDCoffeeSell>();
        private static DTableOnParse OnParse;

        /// <summary>
        /// Clearing first makes a reparse replace the old rows rather than merge with them. The
        /// header map is resolved once and reused for every row.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            var dataR = new DataStreamReader(fileData);


            int rowCount = dataR.GetRowCount();

            int[] filedIndex = dataR.GetFieldIndex(TDCoffeeSell.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++) 
			{
				var temp = new TDCoffeeSell();
                temp.ReadRow(dataR,filedIndex);
                OnAddRow(temp);
                temp.Reset();

				CompleteRowAdd(temp);
			}
         
            Log.i(string.Format("Parse Success {0}", "TDCoffeeSell"));
        }

        /// <summary>
        /// On a duplicate ID the first row read is kept, and the later one is logged and dropped.
        /// Because of this, the dictionary and the list hold the same rows and count matches the
        /// list length.
        /// </summary>
        private static void OnAddRow(TDCoffeeSell memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e("Invaild,  " + "TDCoffeeSellTable" + " Id already exists " + key);
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        private static void CompleteRowAdd(TDCoffeeSell tdData)
        {
        }


        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count { get { return m_DataCache.Count; } }

        /// <summary>
        /// Returns the live list, not a copy. Parse clears and refills this same instance, so a
        /// reference held across Reload sees the new rows.
        /// </summary>
        public static List<TDCoffeeSell> dataList { get { return m_DataList; } }

        /// <summary>
        /// An unknown key logs a warning and yields null, so callers must check the result.
        /// </summary>
        public static TDCoffeeSell GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in {1}", key, "TDCoffeeSell"));

            return null;
        }
    }
}
