/*
 * Holds one parsed SelfAchievement row: an integer ID plus six fields kept as raw strings,
 * including TargetDur and RewCount, which are not converted to numbers here. ReadRow walks the
 * row's fields through the slot array the table builds from GetFieldHeadIndex and stops when the
 * reader returns -1.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDSelfAchievement
	{
		private EInt m_ID = (EInt)0;
		private string m_LanguageIntrduction;
		private string m_Intrduction;
		private string m_SendlerName;
		private string m_TargetDur;
		private string m_HandlerName;
		private string m_RewCount;

		public TDSelfAchievement()
		{
		}

		public void Reset()
		{
		}

		public int iD { get { return (int)m_ID; } }
		public string languageIntrduction { get { return m_LanguageIntrduction; } }
		public string intrduction { get { return m_Intrduction; } }
		public string sendlerName { get { return m_SendlerName; } }
		public string targetDur { get { return m_TargetDur; } }
		public string handlerName { get { return m_HandlerName; } }
		public string rewCount { get { return m_RewCount; } }

		/// <summary>
		/// The loop has no row count of its own. It relies on MoreFieldOnRow returning -1 at the
		/// end of each row, and the table calls it once per row in sequence on the same reader.
		/// </summary>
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
				// Values outside 0 to 6 set nothing.
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_LanguageIntrduction = dataR.ReadString();
						break;
					case 2:
						m_Intrduction = dataR.ReadString();
						break;
					case 3:
						m_SendlerName = dataR.ReadString();
						break;
					case 4:
						m_TargetDur = dataR.ReadString();
						break;
					case 5:
						m_HandlerName = dataR.ReadString();
						break;
					case 6:
						m_RewCount = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(7);
			indexMap.Add("ID",0);
			indexMap.Add("LanguageIntrduction",1);
			indexMap.Add("Intrduction",2);
			indexMap.Add("SendlerName",3);
			indexMap.Add("TargetDur",4);
			indexMap.Add("HandlerName",5);
			indexMap.Add("RewCount",6);
			return indexMap;
		}
	}
}
