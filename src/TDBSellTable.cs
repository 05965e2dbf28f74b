/*
 * Static store for sell rows registered under "B_sell". Parse empties the ID dictionary and the
 * list, then reads and stores one TDBSell per row. GetData, count and dataList serve the result.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDBSellTable
    {
		/// <summary>
		/// Both collections are static, so every caller shares one copy of the parsed rows.
		/// </summary>
		private static Dictionary<int, TDBSell> m_DataCache = new Dictionary<int,TDBSell>();
		private static List<TDBSell> m_DataList = new List<TDBSell>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "B_sell");

        private static void CompleteRowAdd(TDBSell tdData) {
        }

        public static TDTableMetaData metaData
        {
        	get
        	{
        		return m_MetaData;
        	}
        }

		/// <summary>
		/// Each call discards whatever a previous Parse stored before it reads any new row.
		/// </summary>
		public static void Parse (byte[] fileData)
		{
			m_DataCache.Clear ();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader (fileData);
			int rowCount = dataR.GetRowCount ();
			int[] filedIndex = dataR.GetFieldIndex(TDBSell.GetFieldHeadIndex());
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
				TDBSell tdData = new TDBSell ();
				tdData.ReadRow (dataR, filedIndex);
				OnAddRow (tdData);
				tdData.Reset ();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDBSell"));
        }

		/// <summary>
		/// Repeated IDs are logged and dropped, keeping the first. Rows lacking the ID column share
		/// ID 0.
		/// </summary>
		static void OnAddRow(TDBSell memberInstance) {
			int curID = memberInstance.iD;
			if (m_DataCache.ContainsKey(curID)) {
				Log.e(string.Format("Invaild,  TDBSellTable Id already exists {0}", curID));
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

		/// <summary>
		/// Counts dictionary entries. This equals the list length because OnAddRow adds to both or
		/// to neither.
		/// </summary>
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}

		public static List<TDBSell> dataList
		{
			get
			{
				return m_DataList;
			}
		}
        
		/// <summary>
		/// Returns null and logs a warning for an unknown key.
		/// </summary>
		public static TDBSell GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDBSell", key));
			return null;
		}
    }
}
