/*
 * Holds plain data: a three-hour time constant, and the saved machine records, each with an unlock
 * flag, fruit timing and a list of boxes that pair an unlock flag with UI_BoxData timings.
 */
using Qarth;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public static class ConstValue
    {
        #region Time Cost
        public static float MaxDoubleTime = 3600f * 3;//3个小时
        #endregion

    }

    #region Factory Data
    /// <summary>
    /// 本地保存的游戏中的机器数据
    /// </summary>
    public class FactoryData
    {
        public bool IsUnlock;
        public float m_fruitCD;
        public float m_fruitDur;
        /// <summary>
        /// 当前机器下的果汁杯
        /// </summary>
        public List<JuiceBoxData> BoxList = new List<JuiceBoxData>();
    }

    public class JuiceBoxData
    {
        public bool IsUnlock;
        public UI_BoxData UIBoxData;
    }
    #endregion
}
