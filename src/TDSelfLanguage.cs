/*
 * Holds one parsed SelfLanguage row with all four fields as strings, where UIid rather than a
 * numeric ID serves as the table's row key.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDSelfLanguage
	{
		/// <summary>
		/// Unlike the other row types, the key field is a string, so there is no default of 0; it
		/// stays null when the data gives no UIid.
		/// </summary>
		private string m_UIid;
		private string m_Type;
		private string m_English;
		private string m_Chinese;

		public TDSelfLanguage()
		{
		}

		public void Reset()
		{
		}

		public string uIid { get { return m_UIid; } }
		public string type { get { return m_Type; } }
		public string english { get { return m_English; } }
		public string chinese { get { return m_Chinese; } }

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
				// Slots other than 0 to 3 set nothing.
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_UIid = dataR.ReadString();
						break;
					case 1:
						m_Type = dataR.ReadString();
						break;
					case 2:
						m_English = dataR.ReadString();
						break;
					case 3:
						m_Chinese = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(4);
			indexMap.Add("UIid",0);
			indexMap.Add("Type",1);
			indexMap.Add("English",2);
			indexMap.Add("Chinese",3);
			return indexMap;
		}
	}
}
