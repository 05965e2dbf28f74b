/*
 * Loads JuiceMan rows into a static ID-keyed dictionary and a list in file order. Parse is
 * registered with TDTableMetaData and is also reached through Reload. For each row, Parse reads
 * it, keys it, then runs the empty Reset and CompleteRowAdd hooks in that order.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDJuiceManTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"JuiceMan");
		private static Dictionary<int ,TDJuiceMan> m_DataCache=new Dictionary <int,TDJuiceMan>();
		private static List<TDJuiceMan> m_DataList=new List<TDJuiceMan>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDJuiceMan.GetFieldHeadIndex());
			for(int row=0;row<rowCount;row++)
			{
				TDJuiceMan tdData=new TDJuiceMan();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDJuiceMan"));
		}
		/// <summary>
		/// The key is read before Reset runs, so it comes straight from the parsed data. A second
		/// row with the same ID is only logged and never stored.
		/// </summary>
		private static void OnAddRow(TDJuiceMan memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDJuiceManTable Id already exists {0}",key));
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
		/// <summary>
		/// Counts the dictionary, which holds the same rows as dataList because both are added
		/// together.
		/// </summary>
		public static int count{get {return m_DataCache.Count;}}
		public static List<TDJuiceMan> dataList{get {return m_DataList;}}
		public static TDJuiceMan GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDJuiceMan", key));
			return null;
		}
		private static void CompleteRowAdd(TDJuiceMan tdData)
		{
		}
	}
}
