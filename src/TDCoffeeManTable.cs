/*
 * Static store of coffee man rows loaded from data named "CoffeeMan". Parse clears the ID
 * dictionary and the ordered list, then adds one TDCoffeeMan per row unless its ID was already
 * seen. GetData, count and dataList expose the result to every caller.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDCoffeeManTable
    {
		/// <summary>
		/// Static and shared, so a Parse anywhere replaces what every caller sees.
		/// </summary>
		private static Dictionary<int, TDCoffeeMan> m_DataCache = new Dictionary<int,TDCoffeeMan>();
		private static List<TDCoffeeMan> m_DataList = new List<TDCoffeeMan>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "CoffeeMan");

        private static void CompleteRowAdd(TDCoffeeMan tdData) {
        }

        public static TDTableMetaData metaData
        {
        	get
        	{
        		return m_MetaData;
        	}
        }

		/// <summary>
		/// Everything stored earlier is dropped before reading, which is what lets Reload refresh
		/// the table. The row count and column map come from the reader up front.
		/// </summary>
		public static void Parse (byte[] fileData)
		{
			m_DataCache.Clear ();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader (fileData);
			int rowCount = dataR.GetRowCount ();
			int[] filedIndex = dataR.GetFieldIndex(TDCoffeeMan.GetFieldHeadIndex());
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
				TDCoffeeMan tdData = new TDCoffeeMan ();
				tdData.ReadRow (dataR, filedIndex);
				OnAddRow (tdData);
				tdData.Reset ();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDCoffeeMan"));
        }

		/// <summary>
		/// First row per ID is kept and a later duplicate is logged and skipped. A row with no ID
		/// column has ID 0.
		/// </summary>
		static void OnAddRow(TDCoffeeMan memberInstance) {
			int curID = memberInstance.iD;
			if (m_DataCache.ContainsKey(curID)) {
				Log.e(string.Format("Invaild,  TDCoffeeManTable Id already exists {0}", curID));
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
		/// Equals the list length, since both collections receive the same rows.
		/// </summary>
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}

		public static List<TDCoffeeMan> dataList
		{
			get
			{
				return m_DataList;
			}
		}
        
		/// <summary>
		/// An unknown key gives null after a warning.
		/// </summary>
		public static TDCoffeeMan GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCoffeeMan", key));
			return null;
		}
    }
}
