/*
 * Holds one parsed JuiceMan row, an integer ID and two string fields, filled by ReadRow from the
 * index array built out of GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDJuiceMan
	{
		/// <summary>
		/// Left at 0 when a row has no ID value, which makes it share key 0 with any other such
		/// row.
		/// </summary>
		private EInt m_ID = (EInt)0;
		private string m_RevenueRate;
		private string m_Content;

		public TDJuiceMan()
		{
		}

		public void Reset()
		{
		}

		public int iD { get { return (int)m_ID; } }
		public string revenueRate { get { return m_RevenueRate; } }
		public string content { get { return m_Content; } }

		public void ReadRow (DataStreamReader dataR,int[] filedIndex)
		{
			int filedIndexTmp=0;
			while(true)
			{
				filedIndexTmp=dataR.MoreFieldOnRow();
				if(-1 == filedIndexTmp)
				{
					break;
				}
				// Slots other than 0 to 2 set nothing.
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_RevenueRate = dataR.ReadString();
						break;
					case 2:
						m_Content = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(3);
			indexMap.Add("ID",0);
			indexMap.Add("RevenueRate",1);
			indexMap.Add("Content",2);
			return indexMap;
		}
	}
}
