/*
 * Holds one row of the FruitsLevel table: an integer ID and an integer interval, plus base value,
 * upgrade cost and revenue rate kept as strings. TDFruitsLevelTable constructs each instance and
 * fills it through ReadRow, using the column map that GetFieldHeadIndex feeds to the reader. Once
 * loaded, values are exposed through read-only getters.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDFruitsLevel 
    {
        private EInt m_ID = 0;
		private string m_BaseValue;
		private EInt m_Interval = 0;
		private string m_UpCost;
		private string m_RevenueRate;
 
		public TDFruitsLevel()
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
        /// 收益基础值
        /// </summary>
		public string baseValue
		{
			get { return m_BaseValue; }
		}

        /// <summary>
        /// 间隔
        /// </summary>
		public int interval
		{
			get { return m_Interval; }
		}

        /// <summary>
        /// 升级花费
        /// </summary>
		public string upCost
		{
			get { return m_UpCost; }
		}

        /// <summary>
        /// 收益率
        /// </summary>
		public string revenueRate
		{
			get { return m_RevenueRate; }
		}

        /// <summary>
        /// Stops when MoreFieldOnRow returns -1. Otherwise it maps column c through filedIndex:
        /// with filedIndex {2, 0}, column 0 is read as m_Interval by ReadInt and column 1 as m_ID.
        /// Missing columns leave 0 or null.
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
                  // 收益基础值
				  case 1:
					m_BaseValue = dataR.ReadString();
					break;
                  // 间隔
				  case 2:
					m_Interval = dataR.ReadInt();
					break;
                  // 升级花费
				  case 3:
					m_UpCost = dataR.ReadString();
					break;
                  // 收益率
				  case 4:
					m_RevenueRate = dataR.ReadString();
					break;
					default:
					break;
			   }
            }
        }

        /// <summary>
        /// Five keys numbered 0 to 4, matching ReadRow's cases; the two must change together.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> headIndex = new Dictionary<string, int>(5);
            headIndex.Add("ID", 0);
            headIndex.Add("BaseValue", 1);
            headIndex.Add("Interval", 2);
            headIndex.Add("UpCost", 3);
            headIndex.Add("RevenueRate", 4);
 
            return headIndex;
        }
    }
}
