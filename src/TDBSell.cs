/*
 * Holds one row of a sell table: an integer ID plus two string values, RevenueRate and SellProfit,
 * which are kept unparsed.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDBSell
    {
        private EInt          m_ID = 0;
        private string        m_RevenueRate;
        private string        m_SellProfit;

        public TDBSell()
        {
        }

        public void Reset()
        {
        }

        public int iD => m_ID;

        public string revenueRate => m_RevenueRate;

        public string sellProfit => m_SellProfit;


        /// <summary>
        /// Reads until MoreFieldOnRow gives -1, using filedIndex to send each column to a case.
        /// Only case 0 calls ReadInt, and a number with no case reads nothing here.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexInFile;
            while ((filedIndexInFile = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex [filedIndexInFile]) {
                case 0:
                    m_ID = dataR.ReadInt();
                    break;
                case 1:
                    m_RevenueRate = dataR.ReadString();
                    break;
                case 2:
                    m_SellProfit = dataR.ReadString();
                    break;
                }
            }
        }

        /// <summary>
        /// The names and numbers here must match the cases in ReadRow. A new dictionary is built on
        /// each call.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHeadIndex = new Dictionary<string, int>(3);
            fieldHeadIndex.Add("ID", 0);
            fieldHeadIndex.Add("RevenueRate", 1);
            fieldHeadIndex.Add("SellProfit", 2);
            return fieldHeadIndex;
        }
    }
}
