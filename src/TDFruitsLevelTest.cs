/*
 * Holds one row of the FruitsLevelTest table, with the same five columns, header names and field
 * types as TDFruitsLevel. TDFruitsLevelTestTable creates instances and fills them through ReadRow,
 * using the column map built from GetFieldHeadIndex. Values are exposed through read-only getters.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDFruitsLevelTest 
    {
        private EInt m_ID = 0;
		private string m_BaseValue;
		private EInt m_Interval = 0;
		private string m_UpCost;
		private string m_RevenueRate;
 
		public TDFruitsLevelTest()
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

		public string baseValue
		{
			get { return m_BaseValue; }
		}

		public int interval
		{
			get { return m_Interval; }
		}

		public string upCost
		{
			get { return m_UpCost; }
		}

		public string revenueRate
		{
			get { return m_RevenueRate; }
		}

        /// <summary>
        /// Loops until MoreFieldOnRow returns -1. For each column c, filedIndex[c] selects which of
        /// the five fields to fill; fields with no column keep 0 or null.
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
				  case 1:
					m_BaseValue = dataR.ReadString();
					break;
				  case 2:
					m_Interval = dataR.ReadInt();
					break;
				  case 3:
					m_UpCost = dataR.ReadString();
					break;
				  case 4:
					m_RevenueRate = dataR.ReadString();
					break;
					default:
					break;
			   }
            }
        }

        /// <summary>
        /// The numbers must match ReadRow's cases 0 to 4; a mismatch sends a column to the wrong
        /// field.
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
