/*
 * Loads SelfLanguage rows into a static dictionary keyed by the UIid string and a list in file
 * order. Parse is held by TDTableMetaData and called by Reload, and it clears both collections
 * before reading.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDSelfLanguageTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"SelfLanguage");
		private static Dictionary<string ,TDSelfLanguage> m_DataCache=new Dictionary <string,TDSelfLanguage>();
		private static List<TDSelfLanguage> m_DataList=new List<TDSelfLanguage>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDSelfLanguage.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDSelfLanguage tdData=new TDSelfLanguage();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDSelfLanguage"));
		}
		/// <summary>
		/// Keys compare as exact strings under the default comparer, so "Title" and "title" are
		/// separate entries. A null UIid would make ContainsKey throw ArgumentNullException, so
		/// each row needs a UIid.
		/// </summary>
		private static void OnAddRow(TDSelfLanguage memberInstance)
		{
			string key=memberInstance.uIid;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDSelfLanguageTable Id already exists {0}",key));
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
		public static List<TDSelfLanguage> dataList{get {return m_DataList;}}
		/// <summary>
		/// Takes a string key; a missing key logs a warning and returns null.
		/// </summary>
		public static TDSelfLanguage GetData(string key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDSelfLanguage", key));
			return null;
		}
		private static void CompleteRowAdd(TDSelfLanguage tdData)
		{
		}
	}
}
