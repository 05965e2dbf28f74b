/*
 * Keeps Sell rows in a static ID-keyed dictionary and a list in load order. Both are filled by
 * Parse, which is passed to the TDTableMetaData constructor and also run by Reload.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public static class TDSellTable
	{
		private static TDTableMetaData m_MetaData=new TDTableMetaData(Parse,"Sell");
		private static Dictionary<int ,TDSell> m_DataCache=new Dictionary <int,TDSell>();
		private static List<TDSell> m_DataList=new List<TDSell>();
		public static TDTableMetaData metaData{get{return m_MetaData;}}
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader=new DataStreamReader(fileData);
			int rowCount=dataReader.GetRowCount();
			int[] index=dataReader.GetFieldIndex(TDSell.GetFieldHeadIndex());
			// Each pass builds a new TDSell, so no row object is reused between rows. The reader's
			// position carries over from one ReadRow call to the next.
			for(int row=0;row<rowCount;row++)
			{
				TDSell tdData=new TDSell();
				tdData.ReadRow(dataReader,index);
				OnAddRow(tdData);
				tdData.Reset();
				CompleteRowAdd(tdData);
			}
			Log.i(string.Format("Parse Success TDSell"));
		}
		private static void OnAddRow(TDSell memberInstance)
		{
			int key=memberInstance.iD;
			if(m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDSellTable Id already exists {0}",key));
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
		public static List<TDSell> dataList{get {return m_DataList;}}
		/// <summary>
		/// Returns null with a warning when the key is missing.
		/// </summary>
		public static TDSell GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDSell", key));
			return null;
		}
		private static void CompleteRowAdd(TDSell tdData)
		{
		}
	}
}
