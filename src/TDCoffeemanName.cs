/*
 * Holds one row of a coffeeman name table: an integer ID and three strings, Name1, Name2 and
 * Name3. ReadRow fills them through the column map from GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDCoffeemanName
    {
        /// <summary>
        /// Stays 0 if no column maps to case 0; the name fields stay null when their columns are
        /// missing.
        /// </summary>
        private EInt          m_ID = 0;
        private string        m_Name1;
        private string        m_Name2;
        private string        m_Name3;

        public TDCoffeemanName()
        {
        }

        public void Reset()
        {
        }

        public int iD => m_ID;

        public string name1 => m_Name1;

        public string name2 => m_Name2;

        public string name3 => m_Name3;


        /// <summary>
        /// Reads until MoreFieldOnRow returns -1. Case 0 uses ReadInt and cases 1 to 3 use
        /// ReadString; other numbers read nothing here.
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
                    m_Name1 = dataR.ReadString();
                    break;
                case 2:
                    m_Name2 = dataR.ReadString();
                    break;
                case 3:
                    m_Name3 = dataR.ReadString();
                    break;
                }
            }
        }

        /// <summary>
        /// Header names must keep the numbers used by ReadRow's cases. The dictionary holds 4
        /// entries, matching its capacity.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHeadIndex = new Dictionary<string, int>(4);
            fieldHeadIndex.Add("ID", 0);
            fieldHeadIndex.Add("Name1", 1);
            fieldHeadIndex.Add("Name2", 2);
            fieldHeadIndex.Add("Name3", 3);
            return fieldHeadIndex;
        }
    }
}
