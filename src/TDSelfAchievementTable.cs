/*
 * Loads SelfAchievement rows into a static dictionary keyed by ID and a list kept in file order.
 * Both are rebuilt from scratch by Parse, which TDTableMetaData holds and Reload calls.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDSelfAchievementTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"SelfAchievement");
		private static Dictionary<int ,TDSelfAchievement> m_DataCache=new Dictionary <int,TDSelfAchievement>();
		private static List<TDSelfAchievement> m_DataList=new List<TDSelfAchievement>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDSelfAchievement.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDSelfAchievement tdData=new TDSelfAchievement();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDSelfAchievement"));
		}
		/// <summary>
		/// Example: rows with IDs 1, 2, 2 give count 2. GetData(2) returns the first row with ID 2,
		/// while the later one is logged and discarded.
		/// </summary>
		private static void OnAddRow(TDSelfAchievement memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDSelfAchievementTable Id already exists {0}",key));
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
		/// <summary>
		/// The order follows the rows as they were accepted, skipping duplicates. It is the same
		/// list object that the table clears on the next Parse.
		/// </summary>
		public static List<TDSelfAchievement> dataList{get {return m_DataList;}}
		public static TDSelfAchievement GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDSelfAchievement", key));
			return null;
		}
		private static void CompleteRowAdd(TDSelfAchievement tdData)
		{
		}
	}
}
