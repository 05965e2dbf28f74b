/*
 * Keeps JuicemanName rows in a static dictionary keyed by ID and a list in load order. Parse fills
 * both and is registered with TDTableMetaData when the type initializes; Reload is a direct path
 * to it.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDJuicemanNameTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"JuicemanName");
		private static Dictionary<int ,TDJuicemanName> m_DataCache=new Dictionary <int,TDJuicemanName>();
		private static List<TDJuicemanName> m_DataList=new List<TDJuicemanName>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		/// <summary>
		/// Clears both collections before reading, so after a reload only rows from the new bytes
		/// remain. The reader's row count sets how many rows are read.
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDJuicemanName.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDJuicemanName tdData=new TDJuicemanName();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDJuicemanName"));
		}
		private static void OnAddRow(TDJuicemanName memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDJuicemanNameTable Id already exists {0}",key));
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
		public static List<TDJuicemanName> dataList{get {return m_DataList;}}
		/// <summary>
		/// A miss logs a warning and returns null instead of throwing.
		/// </summary>
		public static TDJuicemanName GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDJuicemanName", key));
			return null;
		}
		private static void CompleteRowAdd(TDJuicemanName tdData)
		{
		}
	}
}
