/*
 * Static lookup for fruit rows, parsed from bytes registered under the name "B_fruits". Parse
 * clears the ID dictionary and the ordered list. It then reads each row into a new TDBFruits and
 * stores it through OnAddRow, skipping repeated IDs. The other members only read those two shared
 * collections.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public static class TDBFruitsTable
    {
		private static Dictionary<int, TDBFruits> m_DataCache = new Dictionary<int,TDBFruits>();
		private static List<TDBFruits> m_DataList = new List<TDBFruits>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "B_fruits");

        private static void CompleteRowAdd(TDBFruits tdData) {
        }

        public static TDTableMetaData metaData
        {
        	get
        	{
        		return m_MetaData;
        	}
        }

		/// <summary>
		/// Reload simply calls this, so both leave the table holding only the rows of the given
		/// data. The row count and the column map are taken from the reader before the loop starts.
		/// </summary>
		public static void Parse (byte[] fileData)
		{
			m_DataCache.Clear ();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader (fileData);
			int rowCount = dataR.GetRowCount ();
			int[] filedIndex = dataR.GetFieldIndex(TDBFruits.GetFieldHeadIndex());
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
				TDBFruits tdData = new TDBFruits ();
				tdData.ReadRow (dataR, filedIndex);
				OnAddRow (tdData);
				tdData.Reset ();
                CompleteRowAdd(tdData);
            }
            Log.i(string.Format("Parse Success TDBFruits"));
        }

		/// <summary>
		/// A duplicate ID keeps the earlier row and logs an error. A row with no ID column counts
		/// as ID 0.
		/// </summary>
		static void OnAddRow(TDBFruits memberInstance) {
			int curID = memberInstance.iD;
			if (m_DataCache.ContainsKey(curID)) {
				Log.e(string.Format("Invaild,  TDBFruitsTable Id already exists {0}", curID));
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
		/// Returns the same list object each time; Parse clears it and refills it in place.
		/// </summary>
		public static List<TDBFruits> dataList
		{
			get
			{
				return m_DataList;
			}
		}
        
		/// <summary>
		/// A missing key logs a warning and yields null.
		/// </summary>
		public static TDBFruits GetData(int key)
		{
			if(m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDBFruits", key));
			return null;
		}
    }
}
