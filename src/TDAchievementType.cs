/*
 * Row type for an achievement table: ReadRow fills id and process from a data stream, using the
 * column map that GetFieldHeadIndex defines by header name.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class TDAchievementType
    {
        private EInt m_Id = 0;
        private string m_Process;

		public void Reset()
		{
		}

        public int id
        {
            get { return m_Id; }
        }   

        public string process
        {
            get { return m_Process; }
        }   

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int cfgIndex = 0;
            while( true )
            {
                // MoreFieldOnRow gives the next column index, or -1 at the row's end; filedIndex
                // maps that column to a field number here, and unknown numbers are ignored.
                cfgIndex = dataR.MoreFieldOnRow();
                if(cfgIndex == -1)
                    break;
                switch (filedIndex[cfgIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Process = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Header names map to the field numbers used in ReadRow's switch.
            Dictionary<string, int> dic = new Dictionary<string, int>(2);
            dic.Add("Id", 0);
            dic.Add("Process", 1);
            return dic;
        }
    }
}
