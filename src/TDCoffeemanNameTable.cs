/*
 * Static table of coffeeman name rows loaded from data named "CoffeemanName". Parse wipes the
 * shared ID dictionary and list and then rebuilds them from the bytes. Each row is read into a new
 * TDCoffeemanName and kept only if its ID is new. GetData, count and dataList read the result.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDCoffeemanNameTable
    {
		/// <summary>
		/// Filled only through OnAddRow, alongside m_DataList, so both hold the same rows.
		/// </summary>
		private static Dictionary<int, TDCoffeemanName> m_DataCache = new Dictionary<int,TDCoffeemanName>();
		private static List<TDCoffeemanName> m_DataList = new List<TDCoffeemanName>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "CoffeemanName");

        private static void CompleteRowAdd(TDCoffeemanName tdData) {
        }

        public static TDTableMetaData metaData
        {
        	get
        	{
        		return m_MetaData;
        	}
        }

		/// <summary>
		/// Clearing at the start means a second call, such as through Reload, replaces the old
		/// rows. Reset and CompleteRowAdd run after each row is stored and do nothing here.
		/// </summary>
		public static void Parse (byte[] fileData)
		{
			m_DataCache.Clear ();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader (fileData);
			int rowCount = dataR.GetRowCount ();
			int[] filedIndex = dataR.GetFieldIndex(TDCoffeemanName.GetFieldHeadIndex());
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
				TDCoffeemanName tdData = new TDCoffeemanName ();
				tdData.ReadRow (dataR, filedIndex);
				OnAddRow (tdData);
				tdData.Reset ();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDCoffeemanName"));
        }

		/// <summary>
		/// The earliest row for an ID stays, and a later one is logged as an error and ignored.
		/// Rows without an ID column all fall on ID 0.
		/// </summary>
		static void OnAddRow(TDCoffeemanName memberInstance) {
			int curID = memberInstance.iD;
			if (m_DataCache.ContainsKey(curID)) {
				Log.e(string.Format("Invaild,  TDCoffeemanNameTable Id already exists {0}", curID));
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
		/// Exposes the internal list directly, not a copy.
		/// </summary>
		public static List<TDCoffeemanName> dataList
		{
			get
			{
				return m_DataList;
			}
		}
        
		/// <summary>
		/// Logs a warning and returns null for an absent key, so the result needs a null check.
		/// </summary>
		public static TDCoffeemanName GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCoffeemanName", key));
			return null;
		}
    }
}
