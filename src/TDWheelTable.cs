/*
 * Loads the Wheel table into a static dictionary keyed by ID and a list in file order. Parse
 * clears both, reads every row into a new TDWheel and adds it through OnAddRow. GetData then looks
 * rows up by ID.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// Static Wheel cache keyed by ID. The list holds the same instances in file order.
	/// </summary>
	public static class TDWheelTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"Wheel");
		private static Dictionary<int ,TDWheel> m_DataCache=new Dictionary <int,TDWheel>();
		private static List<TDWheel> m_DataList=new List<TDWheel>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes Reload replace the table's rows rather than add to them.
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDWheel.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDWheel tdData=new TDWheel();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDWheel"));
		}
		private static void OnAddRow(TDWheel memberInstance)
		{
			int key=memberInstance.id;
			// A duplicate ID is logged and its row is left out of both the dictionary and the
			// list. The first row with that ID wins, so count can be lower than the file's row
			// count.
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDWheelTable Id already exists {0}",key));
			}
			else
			{
				m_DataCache.Add(key,memberInstance);
				m_DataList.Add(memberInstance);
			}
		}
		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}
		public static int count{get {return m_DataCache.Count;}}
		public static List<TDWheel> dataList{get {return m_DataList;}}
		public static TDWheel GetData(int key)
		{
			// A missing ID logs a warning and returns null, so callers must check the result.
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDWheel", key));
			return null;
		}
		private static void CompleteRowAdd(TDWheel tdData)
		{
		}
	}
}
