/*
 * Holds one parsed FruitsTest row of seventeen fields: three are EInt values read with ReadInt and
 * the rest are kept as raw strings. GetFieldHeadIndex supplies the header-name-to-slot map that
 * the table passes to DataStreamReader.GetFieldIndex. ReadRow then uses the resulting array to
 * route each value of a row into its field. The slot numbers in GetFieldHeadIndex and the case
 * labels in ReadRow must stay in step.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDFruitsTest
	{
		/// <summary>
		/// Starts at 0, so a row with no ID value keeps ID 0 and collides with every other such row
		/// when the table keys rows by iD.
		/// </summary>
		private EInt m_ID = (EInt)0;
		private string m_Name;
		private string m_UnlockCost;
		private string m_Refer;
		private string m_AddictiveCost;
		private EInt m_LevelCount = (EInt)0;
		private EInt m_PeriodLevelCount = (EInt)0;
		private string m_AdditiveTips;
		private string m_SpineSkinID;
		private string m_JuiceMan1UnlockRequirement;
		private string m_JuiceMan2UnlockRequirement;
		private string m_JuiceMan3UnlockRequirement;
		private string m_JuiceMan2UnlockRequirementB;
		private string m_JuiceMan3UnlockRequirementB;
		private string m_JuiceManID;
		private string m_JuicerUpgrade2;
		private string m_JuicerUpgrade3;

		public TDFruitsTest()
		{
		}

		/// <summary>
		/// Empty; the table calls it after OnAddRow and before CompleteRowAdd, so anything added
		/// here runs after the row has already been keyed.
		/// </summary>
		public void Reset()
		{
		}

		public int iD { get { return (int)m_ID; } }
		public string name { get { return m_Name; } }
		public string unlockCost { get { return m_UnlockCost; } }
		public string refer { get { return m_Refer; } }
		public string addictiveCost { get { return m_AddictiveCost; } }
		public int levelCount { get { return (int)m_LevelCount; } }
		public int periodLevelCount { get { return (int)m_PeriodLevelCount; } }
		public string additiveTips { get { return m_AdditiveTips; } }
		public string spineSkinID { get { return m_SpineSkinID; } }
		public string juiceMan1UnlockRequirement { get { return m_JuiceMan1UnlockRequirement; } }
		public string juiceMan2UnlockRequirement { get { return m_JuiceMan2UnlockRequirement; } }
		public string juiceMan3UnlockRequirement { get { return m_JuiceMan3UnlockRequirement; } }
		public string juiceMan2UnlockRequirementB { get { return m_JuiceMan2UnlockRequirementB; } }
		public string juiceMan3UnlockRequirementB { get { return m_JuiceMan3UnlockRequirementB; } }
		public string juiceManID { get { return m_JuiceManID; } }
		public string juicerUpgrade2 { get { return m_JuicerUpgrade2; } }
		public string juicerUpgrade3 { get { return m_JuicerUpgrade3; } }

		/// <summary>
		/// Pulls fields until MoreFieldOnRow returns -1, which ends the row. Each value it returns
		/// is a position in filedIndex, and the number stored at that position picks the field.
		/// Example: if MoreFieldOnRow returns 2 and filedIndex[2] is 1, the next value is read as a
		/// string into m_Name.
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
				// A slot outside 0 to 16 falls to default and assigns nothing.
				switch(filedIndex[filedIndexTmp])
				{
					case 0:
						m_ID = (EInt)dataR.ReadInt();
						break;
					case 1:
						m_Name = dataR.ReadString();
						break;
					case 2:
						m_UnlockCost = dataR.ReadString();
						break;
					case 3:
						m_Refer = dataR.ReadString();
						break;
					case 4:
						m_AddictiveCost = dataR.ReadString();
						break;
					case 5:
						m_LevelCount = (EInt)dataR.ReadInt();
						break;
					case 6:
						m_PeriodLevelCount = (EInt)dataR.ReadInt();
						break;
					case 7:
						m_AdditiveTips = dataR.ReadString();
						break;
					case 8:
						m_SpineSkinID = dataR.ReadString();
						break;
					case 9:
						m_JuiceMan1UnlockRequirement = dataR.ReadString();
						break;
					case 10:
						m_JuiceMan2UnlockRequirement = dataR.ReadString();
						break;
					case 11:
						m_JuiceMan3UnlockRequirement = dataR.ReadString();
						break;
					case 12:
						m_JuiceMan2UnlockRequirementB = dataR.ReadString();
						break;
					case 13:
						m_JuiceMan3UnlockRequirementB = dataR.ReadString();
						break;
					case 14:
						m_JuiceManID = dataR.ReadString();
						break;
					case 15:
						m_JuicerUpgrade2 = dataR.ReadString();
						break;
					case 16:
						m_JuicerUpgrade3 = dataR.ReadString();
						break;
					default:
						break;
				}//end switch
			}//end while
		}
		/// <summary>
		/// Builds a new map on each call. Keys are the exact header names and each number is the
		/// case label ReadRow uses for that field, so renaming or renumbering here without changing
		/// ReadRow misroutes columns.
		/// </summary>
		public static  Dictionary<string ,int>  GetFieldHeadIndex()
		{
			Dictionary<string ,int> indexMap=new Dictionary<string ,int>(17);
			indexMap.Add("ID",0);
			indexMap.Add("Name",1);
			indexMap.Add("UnlockCost",2);
			indexMap.Add("Refer",3);
			indexMap.Add("AddictiveCost",4);
			indexMap.Add("LevelCount",5);
			indexMap.Add("PeriodLevelCount",6);
			indexMap.Add("AdditiveTips",7);
			indexMap.Add("SpineSkinID",8);
			indexMap.Add("JuiceMan1UnlockRequirement",9);
			indexMap.Add("JuiceMan2UnlockRequirement",10);
			indexMap.Add("JuiceMan3UnlockRequirement",11);
			indexMap.Add("JuiceMan2UnlockRequirementB",12);
			indexMap.Add("JuiceMan3UnlockRequirementB",13);
			indexMap.Add("JuiceManID",14);
			indexMap.Add("JuicerUpgrade2",15);
			indexMap.Add("JuicerUpgrade3",16);
			return indexMap;
		}
	}
}
