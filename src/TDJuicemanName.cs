/*
 * Holds one parsed JuicemanName row, an integer ID and three string fields, written by ReadRow
 * through the slot array derived from GetFieldHeadIndex.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDJuicemanName
	{
		private EInt m_ID = (EInt)0;
		private string m_Name1;
		private string m_Name2;
		private string m_Name3;

		public TDJuicemanName()
		{
		}

		public void Reset()
		{
		}

		public int iD { get { return (int)m_ID; } }
		public string name1 { get { return m_Name1; } }
		public string name2 { get { return m_Name2; } }
		public string name3 { get { return m_Name3; } }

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
						m_Name1 = dataR.ReadString();
						break;
					case 2:
						m_Name2 = dataR.ReadString();
						break;
					case 3:
						m_Name3 = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		/// <summary>
		/// The slots here are the case labels of ReadRow. A header missing from the data leaves its
		/// field null, since nothing else assigns it.
		/// </summary>
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(4);
			indexMap.Add("ID",0);
			indexMap.Add("Name1",1);
			indexMap.Add("Name2",2);
			indexMap.Add("Name3",3);
			return indexMap;
		}
	}
}
