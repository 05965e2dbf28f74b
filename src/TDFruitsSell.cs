/*
 * Holds one row of the FruitsSell table: an integer ID, and a revenue rate and sell profit stored
 * as raw strings. TDFruitsSellTable creates each instance and populates it with ReadRow, using the
 * column map derived from GetFieldHeadIndex. After that the row is only read through its getters.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDFruitsSell 
    {
        private EInt m_ID = 0;
		private string m_RevenueRate;
		private string m_SellProfit;
 
		public TDFruitsSell()
        { 
        }
		
		public void Reset()
        {
        }

        /// <summary>
        /// ID
        /// </summary>
		public int iD
		{
			get { return m_ID; }
		}

        /// <summary>
        /// 收益率
        /// </summary>
		public string revenueRate
		{
			get { return m_RevenueRate; }
		}

        /// <summary>
        /// 拍卖基础价
        /// </summary>
		public string sellProfit
		{
			get { return m_SellProfit; }
		}

        /// <summary>
        /// Reads columns until MoreFieldOnRow returns -1, sending column c to the case
        /// filedIndex[c]. A row lacking a column leaves that field at 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int c = 0; 
            for (; ;)
            {
               c = dataR.MoreFieldOnRow();
               if (c == -1) break;

               switch (filedIndex[c])
               {
                  // ID
				  case 0:
					m_ID = dataR.ReadInt();
					break;
                  // 收益率
				  case 1:
					m_RevenueRate = dataR.ReadString();
					break;
                  // 拍卖基础价
				  case 2:
					m_SellProfit = dataR.ReadString();
					break;
					default:
					break;
			   }
            }
        }

        /// <summary>
        /// Keys and numbers pair up with ReadRow's cases 0 to 2 and must be changed alongside them.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> headIndex = new Dictionary<string, int>(3);
            headIndex.Add("ID", 0);
            headIndex.Add("RevenueRate", 1);
            headIndex.Add("SellProfit", 2);
 
            return headIndex;
        }
    }
}
