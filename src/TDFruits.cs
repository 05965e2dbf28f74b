/*
 * Holds one row of the Fruits table, with seventeen columns read from the data stream.
 * TDFruitsTable builds each instance, and ReadRow routes every column through the map from
 * GetFieldHeadIndex into the matching private field. Only ID, LevelCount and PeriodLevelCount are
 * stored as integers; the other fourteen columns stay as the raw strings read from the file, so
 * any further interpretation falls to whoever reads the getters. The getters are read-only, so a
 * row's values are fixed once ReadRow finishes.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDFruits 
    {
        /// <summary>
        /// EInt fields start at 0 and string fields at null; these stand for any column a row does
        /// not supply.
        /// </summary>
        private EInt m_ID = 0;
		private string m_Name;
		private string m_UnlockCost;
		private string m_Refer;
		private string m_AddictiveCost;
		private EInt m_LevelCount = 0;
		private EInt m_PeriodLevelCount = 0;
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
 
		public TDFruits()
        { 
        }
		
		/// <summary>
		/// TDFruitsTable.Parse calls this after the row is already stored in its dictionary and
		/// list, so any reset logic added here would alter the stored instance.
		/// </summary>
		public void Reset()
        {
        }

        /// <summary>
        /// ID
        /// </summary>
		public int iD
		{
			get { return m_ID; }
		}

        /// <summary>
        /// 材料名称
        /// </summary>
		public string name
		{
			get { return m_Name; }
		}

        /// <summary>
        /// 解锁成功价
        /// </summary>
		public string unlockCost
		{
			get { return m_UnlockCost; }
		}

        /// <summary>
        /// 语言索引
        /// </summary>
		public string refer
		{
			get { return m_Refer; }
		}

        /// <summary>
        /// 升级花费
        /// </summary>
		public string addictiveCost
		{
			get { return m_AddictiveCost; }
		}

        /// <summary>
        /// 水果等级
        /// </summary>
		public int levelCount
		{
			get { return m_LevelCount; }
		}

		/// <summary>
		/// Filled from the PeriodLevelCount column (case 6); like levelCount, it reads 0 when that
		/// column is absent from a row.
		/// </summary>
		public int periodLevelCount
		{
			get { return m_PeriodLevelCount; }
		}

        /// <summary>
        /// 直接碎片购买提示
        /// </summary>
		public string additiveTips
		{
			get { return m_AdditiveTips; }
		}

        /// <summary>
        /// 男人玩家皮肤i
        /// </summary>
		public string spineSkinID
		{
			get { return m_SpineSkinID; }
		}

        /// <summary>
        /// 博士水果解锁条件
        /// </summary>
		public string juiceMan1UnlockRequirement
		{
			get { return m_JuiceMan1UnlockRequirement; }
		}

        /// <summary>
        /// 第一档解锁碎片条件
        /// </summary>
		public string juiceMan2UnlockRequirement
		{
			get { return m_JuiceMan2UnlockRequirement; }
		}

        /// <summary>
        /// 第二档解锁碎片条件
        /// </summary>
		public string juiceMan3UnlockRequirement
		{
			get { return m_JuiceMan3UnlockRequirement; }
		}

        /// <summary>
        /// 分身甜瓜解锁条件1
        /// </summary>
		public string juiceMan2UnlockRequirementB
		{
			get { return m_JuiceMan2UnlockRequirementB; }
		}

        /// <summary>
        /// 竞速甜瓜解锁条件2
        /// </summary>
		public string juiceMan3UnlockRequirementB
		{
			get { return m_JuiceMan3UnlockRequirementB; }
		}

        /// <summary>
        /// JuiceManID
        /// </summary>
		public string juiceManID
		{
			get { return m_JuiceManID; }
		}

        /// <summary>
        /// JuicerUpgrade2
        /// </summary>
		public string juicerUpgrade2
		{
			get { return m_JuicerUpgrade2; }
		}

        /// <summary>
        /// 10次升级率
        /// </summary>
		public string juicerUpgrade3
		{
			get { return m_JuicerUpgrade3; }
		}

        /// <summary>
        /// Reads columns until MoreFieldOnRow returns -1, looking up each column number c in
        /// filedIndex to pick a case. For example, if a row's columns arrive as c = 0, 1, 2 and
        /// filedIndex is {0, 5, 1}, they land in m_ID, m_LevelCount and m_Name in that order. Each
        /// case must call the reader method matching its field type: ReadInt for the three integer
        /// fields, ReadString for the rest.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int c = 0; 
            for (; ;)
            {
               c = dataR.MoreFieldOnRow();
               if (c == -1) break;

               // Cases 0 to 16 mirror the numbers in GetFieldHeadIndex one for one; adding a
               // column needs a new field, a new case and a new map entry together.
               switch (filedIndex[c])
               {
                  // ID
				  case 0:
					m_ID = dataR.ReadInt();
					break;
                  // 材料名称
				  case 1:
					m_Name = dataR.ReadString();
					break;
                  // 解锁成功价
				  case 2:
					m_UnlockCost = dataR.ReadString();
					break;
                  // 语言索引
				  case 3:
					m_Refer = dataR.ReadString();
					break;
                  // 升级花费
				  case 4:
					m_AddictiveCost = dataR.ReadString();
					break;
                  // 水果等级
				  case 5:
					m_LevelCount = dataR.ReadInt();
					break;
				  case 6:
					m_PeriodLevelCount = dataR.ReadInt();
					break;
                  // 直接碎片购买提示
				  case 7:
					m_AdditiveTips = dataR.ReadString();
					break;
                  // 男人玩家皮肤i
				  case 8:
					m_SpineSkinID = dataR.ReadString();
					break;
                  // 博士水果解锁条件
				  case 9:
					m_JuiceMan1UnlockRequirement = dataR.ReadString();
					break;
                  // 第一档解锁碎片条件
				  case 10:
					m_JuiceMan2UnlockRequirement = dataR.ReadString();
					break;
                  // 第二档解锁碎片条件
				  case 11:
					m_JuiceMan3UnlockRequirement = dataR.ReadString();
					break;
                  // 分身甜瓜解锁条件1
				  case 12:
					m_JuiceMan2UnlockRequirementB = dataR.ReadString();
					break;
                  // 竞速甜瓜解锁条件2
				  case 13:
					m_JuiceMan3UnlockRequirementB = dataR.ReadString();
					break;
                  // JuiceManID
				  case 14:
					m_JuiceManID = dataR.ReadString();
					break;
                  // JuicerUpgrade2
				  case 15:
					m_JuicerUpgrade2 = dataR.ReadString();
					break;
                  // 10次升级率
				  case 16:
					m_JuicerUpgrade3 = dataR.ReadString();
					break;
					// A case number outside 0 to 16 assigns nothing, so that column's value is not
					// kept.
					default:
					break;
			   }
            }
        }

        /// <summary>
        /// Builds the header-name-to-case map that GetFieldIndex receives. The capacity of 17
        /// equals the number of entries. Keys are spelled exactly as they stand, such as
        /// AddictiveCost alongside AdditiveTips, and must stay that way for the lookup to find each
        /// column.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> headIndex = new Dictionary<string, int>(17);
            headIndex.Add("ID", 0);
            headIndex.Add("Name", 1);
            headIndex.Add("UnlockCost", 2);
            headIndex.Add("Refer", 3);
            headIndex.Add("AddictiveCost", 4);
            headIndex.Add("LevelCount", 5);
            headIndex.Add("PeriodLevelCount", 6);
            headIndex.Add("AdditiveTips", 7);
            headIndex.Add("SpineSkinID", 8);
            headIndex.Add("JuiceMan1UnlockRequirement", 9);
            headIndex.Add("JuiceMan2UnlockRequirement", 10);
            headIndex.Add("JuiceMan3UnlockRequirement", 11);
            headIndex.Add("JuiceMan2UnlockRequirementB", 12);
            headIndex.Add("JuiceMan3UnlockRequirementB", 13);
            headIndex.Add("JuiceManID", 14);
            headIndex.Add("JuicerUpgrade2", 15);
            headIndex.Add("JuicerUpgrade3", 16);
 
            return headIndex;
        }
    }
}
