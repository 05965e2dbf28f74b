/*
 * Loads the FruitsTest data into two static collections, a dictionary keyed by row ID and a list
 * in file order, and serves lookups from them. Parse is passed to the TDTableMetaData constructor
 * and is also reached through Reload. It empties both collections, then builds, keys and finishes
 * each row in turn.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDFruitsTestTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"FruitsTest");
		private static Dictionary<int ,TDFruitsTest> m_DataCache=new Dictionary <int,TDFruitsTest>();
		private static List<TDFruitsTest> m_DataList=new List<TDFruitsTest>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDFruitsTest.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDFruitsTest tdData=new TDFruitsTest();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDFruitsTest"));
		}
		/// <summary>
		/// A repeated ID is logged as an error and the later row is dropped, so the first row with
		/// an ID wins and count equals dataList.Count.
		/// </summary>
		private static void OnAddRow(TDFruitsTest memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDFruitsTestTable Id already exists {0}",key));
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
		public static List<TDFruitsTest> dataList{get {return m_DataList;}}
		public static TDFruitsTest GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDFruitsTest", key));
			return null;
		}
		private static void CompleteRowAdd(TDFruitsTest tdData)
		{
		}
	}
}
