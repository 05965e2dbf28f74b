/*
 * Loads the Coffee table into static storage keyed by row ID and serves reads from it. m_MetaData
 * pairs Parse with the name "Coffee". Parse resolves the column map once from
 * TDCoffee.GetFieldHeadIndex, builds a TDCoffee per row with ReadRow, and registers it through
 * OnAddRow, which fills both the dictionary and the list.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDCoffeeTable
    {
        public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Coffee");


        private static Dictionary<int, TDCoffee> m_DataCache = new Dictionary<int, TDCoffee>();
        private static List<TDCoffee> m_DataList = new List<TDCoffee>();
        private static DTableOnParse OnParse;

        /// <summary>
        /// Both collections are emptied before reading, so the result reflects only this byte
        /// array. If reading fails partway, only the rows read so far remain.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            var dataR = new DataStreamReader(fileData);


            int rowCount = dataR.GetRowCount();

            int[] filedIndex = dataR.GetFieldIndex(TDCoffee.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++) 
			{
				var temp = new TDCoffee();
                temp.ReadRow(dataR,filedIndex);
                OnAddRow(temp);
                temp.Reset();

				CompleteRowAdd(temp);
			}
         
            Log.i(string.Format("Parse Success {0}", "TDCoffee"));
        }

        /// <summary>
        /// A repeated ID is logged as an error and skipped, so the earliest row with a given ID
        /// wins. Later rows with that ID never reach either collection.
        /// </summary>
        private static void OnAddRow(TDCoffee memberInstance)
        {
            int key = memberInstance.iD;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e("Invaild,  " + "TDCoffeeTable" + " Id already exists " + key);
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        private static void CompleteRowAdd(TDCoffee tdData)
        {
        }


        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count { get { return m_DataCache.Count; } }

        /// <summary>
        /// The list keeps row order minus skipped duplicates, and it is the same object across
        /// reloads.
        /// </summary>
        public static List<TDCoffee> dataList { get { return m_DataList; } }

        /// <summary>
        /// A missing key returns null after a warning rather than throwing.
        /// </summary>
        public static TDCoffee GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in {1}", key, "TDCoffee"));

            return null;
        }
    }
}
