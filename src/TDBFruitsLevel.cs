/*
 * Holds one row of a fruit level table: an integer ID and Interval plus three string values. It is
 * filled by ReadRow through the column map built from GetFieldHeadIndex and read back through the
 * properties.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDBFruitsLevel
    {
        /// <summary>
        /// ID and Interval stay 0, and the strings stay null, when their column is missing from the
        /// file.
        /// </summary>
        private EInt m_ID = 0;
        private string m_BaseValue;
        private EInt m_Interval = 0;
        private string m_UpCost;
        private string m_RevenueRate;

        public TDBFruitsLevel()
        {
        }

        public void Reset()
        {
        }

        public int iD => m_ID;

        public string baseValue => m_BaseValue;

        public int interval => m_Interval;

        public string upCost => m_UpCost;

        public string revenueRate => m_RevenueRate;


        /// <summary>
        /// Reads until MoreFieldOnRow returns -1. Cases 0 and 2 use ReadInt and the rest use
        /// ReadString; a mapped number with no case reads nothing here.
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
                }
            }
        }

        /// <summary>
        /// Each header name must carry the same number as its case in ReadRow. The capacity of 5
        /// equals the entry count.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHeadIndex = new Dictionary<string, int>(5);
            fieldHeadIndex.Add("ID", 0);
            fieldHeadIndex.Add("BaseValue", 1);
            fieldHeadIndex.Add("Interval", 2);
            fieldHeadIndex.Add("UpCost", 3);
            fieldHeadIndex.Add("RevenueRate", 4);
            return fieldHeadIndex;
        }
    }
}
