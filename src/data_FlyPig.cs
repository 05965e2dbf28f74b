/*
 * Public fields with default durations, cooldowns, tap counters and a start position for the
 * flying pig; the class has no methods.
 */
using UnityEngine;

namespace SydaTia.Game
{
    // 基础数据，主要为了初始化以及数值计算（计算参数等）来用
    public class data_FlyPig
    {
        /// <summary>
        /// Starts at 0f because it has no initializer.
        /// </summary>
        public float LastFlyPigTimes;
        public ProcessFunction FlyPF;
        public float PigFlyDur = 12;      // 一定是大于2.5 的
        public float PigFlyCD = 20;
        public float PigFlyFirstCD = 30f;
        public float ContinueCD = 15f;
        public float LongCD = 20f;
        public int NoTapPigTimes = 0;
        public int FavoTapPigTimes = 0;
        public bool IsPigFirstTimes;     //是否第一次点击飞猪
        /// <summary>
        /// Starts at Vector3.zero until assigned.
        /// </summary>
        public Vector3 PigStartPos;
    }
}
