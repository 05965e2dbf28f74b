/*
 * Counts piggy-ad views and maps the count to a multiplier, Value. Neither method marks dirty; the
 * GameData wrappers do that.
 */
using Qarth;

namespace SydaTia.Game
{
    public class PigADSData : DataDirtyHandler
    {
        public int ShowTimes;
        public int Value;
        public PigADSData() { }

        /// <summary>
        /// Resets to no views and a multiplier of 2.
        /// </summary>
        public void InitData()
        {
            ShowTimes = 0;
            Value = 2;
        }

        /// <summary>
        /// Counts 1 to 2 give 2, counts 3 to 4 give 3, and 5 or more give 5.
        /// </summary>
        public void AddTimes()
        {
            ShowTimes++;
            if (ShowTimes < 3)
            {
                Value = 2;
            }
            else if (ShowTimes >= 3 && ShowTimes < 5)
            {
                Value = 3;
            }
            else
            {
                Value = 5;
            }
        }
    }
}
