/*
 * Holds one parsed GuideWords row: an integer ID read with ReadInt and five text fields kept as
 * raw strings. GetFieldHeadIndex gives the header-name-to-slot map that the table turns into an
 * index array. ReadRow uses that array to send each value of a row to the matching field until the
 * reader reports that the row has no more fields.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDGuideWords
	{
		private EInt m_ID = (EInt)0;
		private string m_LanguageContent;
		private string m_TeachContent;
		private string m_Wordspos;
		private string m_Arrowpos;
		private string m_Arrowangle;

		public TDGuideWords()
		{
		}

		public void Reset()
		{
		}

		public int iD { get { return (int)m_ID; } }
		public string languageContent { get { return m_LanguageContent; } }
		public string teachContent { get { return m_TeachContent; } }
		public string wordspos { get { return m_Wordspos; } }
		public string arrowpos { get { return m_Arrowpos; } }
		public string arrowangle { get { return m_Arrowangle; } }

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
				// The slot numbers 0 to 5 here must match GetFieldHeadIndex; any other value hits
				// default and sets nothing.
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_LanguageContent = dataR.ReadString();
						break;
					case 2:
						m_TeachContent = dataR.ReadString();
						break;
					case 3:
						m_Wordspos = dataR.ReadString();
						break;
					case 4:
						m_Arrowpos = dataR.ReadString();
						break;
					case 5:
						m_Arrowangle = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(6);
			indexMap.Add("ID",0);
			indexMap.Add("LanguageContent",1);
			indexMap.Add("TeachContent",2);
			indexMap.Add("Wordspos",3);
			indexMap.Add("Arrowpos",4);
			indexMap.Add("Arrowangle",5);
			return indexMap;
		}
	}
}
