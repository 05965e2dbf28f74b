/*
 * Holds one row of a coffee man table: an integer ID and the unparsed strings RevenueRate and
 * Content, filled by ReadRow through the column map.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDCoffeeMan
    {
        private EInt          m_ID = 0;
        private string        m_RevenueRate;
        private string        m_Content;

        public TDCoffeeMan()
        {
        }

        public void Reset()
        {
        }

        public int iD => m_ID;

        public string revenueRate => m_RevenueRate;

        public string content => m_Content;


        /// <summary>
        /// Reads fields until MoreFieldOnRow yields -1. Only case 0 calls ReadInt, and a number
        /// with no case reads nothing here.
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
                    m_Content = dataR.ReadString();
                    break;
                }
            }
        }

        /// <summary>
        /// The numbers must match ReadRow's cases. A fresh 3-entry dictionary is built per call.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHeadIndex = new Dictionary<string, int>(3);
            fieldHeadIndex.Add("ID", 0);
            fieldHeadIndex.Add("RevenueRate", 1);
            fieldHeadIndex.Add("Content", 2);
            return fieldHeadIndex;
        }
    }
}
