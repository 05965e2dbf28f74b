/*
 * Holds one row of the Content table: an integer ID, a language index string, a sell profit string
 * and an integer type. TDContentTable builds instances row by row, calling ReadRow with a column
 * map derived from GetFieldHeadIndex. After that the row is only read through its getters.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDContent 
    {
        private EInt m_ID = 0;
		private string m_LanguageIndex;
		private string m_SellProfit;
		private EInt m_Type = 0;
 
		public TDContent()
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
        /// 文本编号
        /// </summary>
		public string languageIndex
		{
			get { return m_LanguageIndex; }
		}

        /// <summary>
        /// 拍卖基础价
        /// </summary>
		public string sellProfit
		{
			get { return m_SellProfit; }
		}

        /// <summary>
        /// 文本类型
        /// </summary>
		public int type
		{
			get { return m_Type; }
		}

        /// <summary>
        /// Loops until MoreFieldOnRow returns -1, mapping each column c through filedIndex to a
        /// case. For example, with filedIndex {3, 0}, column 0 goes to m_Type and column 1 to m_ID.
        /// Fields not present keep 0 or null.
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
                  // 文本编号
				  case 1:
					m_LanguageIndex = dataR.ReadString();
					break;
                  // 拍卖基础价
				  case 2:
					m_SellProfit = dataR.ReadString();
					break;
                  // 文本类型
				  case 3:
					m_Type = dataR.ReadInt();
					break;
					default:
					break;
			   }
            }
        }

        /// <summary>
        /// Four entries, numbered to match ReadRow's cases 0 to 3; changing either side alone
        /// misroutes a column.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> headIndex = new Dictionary<string, int>(4);
            headIndex.Add("ID", 0);
            headIndex.Add("LanguageIndex", 1);
            headIndex.Add("SellProfit", 2);
            headIndex.Add("Type", 3);
 
            return headIndex;
        }
    }
}
