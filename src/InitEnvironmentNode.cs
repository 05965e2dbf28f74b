/*
 * Startup step that initializes the resource and app-config managers, seeds random numbers from
 * the clock, and finishes at once.
 */
using System;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class InitEnvironmentNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            ResMgr.S.InitResMgr();
            AppConfig.S.InitAppConfig();
            // The int cast keeps only the low 32 bits of the tick count.
            RandomHelper.seed = (int) DateTime.Now.Ticks;
            if (AppConfig.S.dumpToFile)
            {
            }
            isFinish = true;
        }
    }
}
