/*
 * Startup step that brings up ads, security checks, UI data, input, shared resources, colors,
 * signing and purchases, then finishes within OnBegin.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class InitModuleNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            Timer timer = Timer.S;
            AdsMgr.S.InitAllAdData();
            SecurityMgr.S.DoSecurityChecker();
            GameMgr.S.AddCom<UIDataModule>();
            GameMgr.S.AddCom<InputModule>();
            GameMgr.S.AddCom<CommonResModule>();
            ColorModule.S.Init();
            SignSystem.S.InitSignSystem();
            // PurchaseModule.Init subscribes to purchase-success events before starting the
            // purchase manager.
            PurchaseModule.S.Init();
            isFinish = true;
        }
    }
}
