/*
 * Keeps the GuideWords rows in a static dictionary keyed by ID plus a list in load order. Both are
 * filled by Parse, which TDTableMetaData receives when the type initializes and which Reload also
 * calls. Each Parse starts by clearing both collections, so a reload replaces earlier data rather
 * than merging with it.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDGuideWordsTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"GuideWords");
		private static Dictionary<int ,TDGuideWords> m_DataCache=new Dictionary <int,TDGuideWords>();
		private static List<TDGuideWords> m_DataList=new List<TDGuideWords>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDGuideWords.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDGuideWords tdData=new TDGuideWords();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDGuideWords"));
		}
		private static void OnAddRow(TDGuideWords memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDGuideWordsTable Id already exists {0}",key));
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
		/// Hands out the table's own list, not a copy, so changes made by a caller change the
		/// loaded data.
		/// </summary>
		public static List<TDGuideWords> dataList{get {return m_DataList;}}
		/// <summary>
		/// Logs a warning and returns null when no row has the key, so callers must check the
		/// result before using it.
		/// </summary>
		public static TDGuideWords GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDGuideWords", key));
			return null;
		}
		private static void CompleteRowAdd(TDGuideWords tdData)
		{
		}
	}
}
