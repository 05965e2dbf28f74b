/*
 * Holds one row of a fruit configuration table and fills it from a DataStreamReader. A table class
 * builds a column map from GetFieldHeadIndex, passes it to ReadRow once per row, and then reads
 * the values back through the read-only properties. Only ID, LevelCount and PeriodLevelCount are
 * read as integers. Every other value is kept as the raw string from the file, so any parsing of
 * costs, requirements or upgrade data happens elsewhere.
 */
using Qarth;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class TDBFruits
    {
        /// <summary>
        /// Stored as EInt. ReadRow assigns it the int from ReadInt and iD hands it back as int, so
        /// both conversions exist. It stays 0 when no column maps to case 0.
        /// </summary>
        private EInt          m_ID = 0;
        /// <summary>
        /// String fields stay null when their column is absent, because ReadRow assigns only the
        /// fields whose column it meets.
        /// </summary>
        private string        m_Name;
        private string        m_UnlockCost;
        private string        m_Refer;
        private string        m_AddictiveCost;
        private EInt          m_LevelCount = 0;
        private EInt          m_PeriodLevelCount = 0;
        private string        m_AdditiveTips;
        private string        m_SpineSkinID;
        private string        m_JuiceMan1UnlockRequirement;
        private string        m_JuiceMan2UnlockRequirement;
        private string        m_JuiceMan3UnlockRequirement;
        private string        m_JuiceMan2UnlockRequirementB;
        private string        m_JuiceMan3UnlockRequirementB;
        private string        m_JuiceManID;
        private string        m_JuicerUpgrade2;
        private string        m_JuicerUpgrade3;

        public TDBFruits()
        {
        }

        /// <summary>
        /// Empty. The table classes call it on each row right after storing it, so anything added
        /// here would run on rows already in the cache.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Converts the EInt field to int on each read; levelCount and periodLevelCount do the
        /// same.
        /// </summary>
        public int iD => m_ID;

        public string name => m_Name;

        public string unlockCost => m_UnlockCost;

        public string refer => m_Refer;

        public string addictiveCost => m_AddictiveCost;

        public int levelCount => m_LevelCount;

        public int periodLevelCount => m_PeriodLevelCount;

        public string additiveTips => m_AdditiveTips;

        public string spineSkinID => m_SpineSkinID;

        public string juiceMan1UnlockRequirement => m_JuiceMan1UnlockRequirement;

        public string juiceMan2UnlockRequirement => m_JuiceMan2UnlockRequirement;

        public string juiceMan3UnlockRequirement => m_JuiceMan3UnlockRequirement;

        public string juiceMan2UnlockRequirementB => m_JuiceMan2UnlockRequirementB;

        public string juiceMan3UnlockRequirementB => m_JuiceMan3UnlockRequirementB;

        public string juiceManID => m_JuiceManID;

        public string juicerUpgrade2 => m_JuicerUpgrade2;

        public string juicerUpgrade3 => m_JuicerUpgrade3;


        /// <summary>
        /// Walks the current row field by field. MoreFieldOnRow gives a column position, or -1 when
        /// the row has no more fields, and filedIndex turns that position into one of the numbers
        /// from GetFieldHeadIndex. Example: if MoreFieldOnRow returns 2 and filedIndex[2] is 5, the
        /// value is read with ReadInt into m_LevelCount.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexInFile;
            while ((filedIndexInFile = dataR.MoreFieldOnRow()) != -1)
            {
                // A number with no matching case leaves the switch without calling any read method
                // here. A position at or past filedIndex.Length throws IndexOutOfRangeException.
                switch (filedIndex [filedIndexInFile]) {
                // Cases 0, 5 and 6 use ReadInt and all other cases use ReadString, so each column
                // must hold the type its case reads.
                case 0:
                    m_ID = dataR.ReadInt();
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
                    m_LevelCount = dataR.ReadInt();
                    break;
                case 6:
                    m_PeriodLevelCount = dataR.ReadInt();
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
                }
            }
        }

        /// <summary>
        /// Maps each column header name to the case number used in ReadRow. The two lists must
        /// agree, or a column's value lands in the wrong field. Each call builds a fresh dictionary
        /// sized for exactly 17 entries, and Add would throw if a name were listed twice.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHeadIndex = new Dictionary<string, int>(17);
            fieldHeadIndex.Add("ID", 0);
            fieldHeadIndex.Add("Name", 1);
            fieldHeadIndex.Add("UnlockCost", 2);
            fieldHeadIndex.Add("Refer", 3);
            fieldHeadIndex.Add("AddictiveCost", 4);
            fieldHeadIndex.Add("LevelCount", 5);
            fieldHeadIndex.Add("PeriodLevelCount", 6);
            fieldHeadIndex.Add("AdditiveTips", 7);
            fieldHeadIndex.Add("SpineSkinID", 8);
            fieldHeadIndex.Add("JuiceMan1UnlockRequirement", 9);
            fieldHeadIndex.Add("JuiceMan2UnlockRequirement", 10);
            fieldHeadIndex.Add("JuiceMan3UnlockRequirement", 11);
            fieldHeadIndex.Add("JuiceMan2UnlockRequirementB", 12);
            fieldHeadIndex.Add("JuiceMan3UnlockRequirementB", 13);
            fieldHeadIndex.Add("JuiceManID", 14);
            fieldHeadIndex.Add("JuicerUpgrade2", 15);
            fieldHeadIndex.Add("JuicerUpgrade3", 16);
            return fieldHeadIndex;
        }
    }
}
