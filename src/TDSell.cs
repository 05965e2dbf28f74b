/*
 * Holds one parsed Sell row, an integer ID with RevenueRate and SellProfit left as strings, filled
 * by ReadRow through the slot map from GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDSell
	{
		private EInt m_ID = (EInt)0;
		private string m_RevenueRate;
		private string m_SellProfit;

		public TDSell()
		{
		}

		public void Reset()
		{
		}

		/// <summary>
		/// Casts the stored EInt to int; the result is 0 if the row had no ID.
		/// </summary>
		public int iD { get { return (int)m_ID; } }
		public string revenueRate { get { return m_RevenueRate; } }
		public string sellProfit { get { return m_SellProfit; } }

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
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_RevenueRate = dataR.ReadString();
						break;
					case 2:
						m_SellProfit = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		/// <summary>
		/// Must match ReadRow's case labels 0 to 2; the capacity of 3 equals the number of entries.
		/// </summary>
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(3);
			indexMap.Add("ID",0);
			indexMap.Add("RevenueRate",1);
			indexMap.Add("SellProfit",2);
			return indexMap;
		}
	}
}
