/*
 * Holds one row of a coffee configuration table, with the same 17 columns and case numbers as the
 * fruit row. A table class gets the column map from GetFieldHeadIndex, feeds it to ReadRow for
 * each row, and then exposes the values through the read-only properties. ID, LevelCount and
 * PeriodLevelCount are read as integers. All other columns are stored as the raw strings from the
 * file, so turning them into numbers or lists is left to the callers.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDCoffee
    {
        /// <summary>
        /// EInt field filled from ReadInt and returned as int by iD. It stays 0 if no column maps
        /// to case 0.
        /// </summary>
        private EInt          m_ID = 0;
        /// <summary>
        /// Each string field remains null when the file has no column mapped to it.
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

        public TDCoffee()
        {
        }

        /// <summary>
        /// Has no body. The table calls it on each row after OnAddRow, so code added here would act
        /// on rows that are already stored.
        /// </summary>
        public void Reset()
        {
        }

        public int iD => m_ID;

        public string name => m_Name;

        public string unlockCost => m_UnlockCost;

        public string refer => m_Refer;

        public string addictiveCost => m_AddictiveCost;

        /// <summary>
        /// The EInt value is converted to int each time the property is read.
        /// </summary>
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
        /// Loops over the row's fields until MoreFieldOnRow returns -1. Each returned column
        /// position is looked up in filedIndex to get a case number. Example: a position of 0 whose
        /// filedIndex entry is 6 sends the value through ReadInt into m_PeriodLevelCount.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexInFile;
            while ((filedIndexInFile = dataR.MoreFieldOnRow()) != -1)
            {
                // A case number outside 0 to 16 matches nothing, and no read method is called
                // here. A position beyond the end of filedIndex throws IndexOutOfRangeException.
                switch (filedIndex [filedIndexInFile]) {
                // Cases 0, 5 and 6 read ints and every other case reads a string, so the file's
                // column types must line up with these calls.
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
        /// Header name to case number map that ReadRow depends on. Changing a number here without
        /// changing its case sends that column to another field. A new dictionary with capacity 17,
        /// the exact entry count, is made per call, and a repeated name would make Add throw.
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
