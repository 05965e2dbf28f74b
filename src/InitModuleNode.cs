using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class InitModuleNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            Timer timer = TMonoSingleton<Timer>.S;
            TSingleton<AdsMgr>.S.InitAllAdData();
            TSingleton<SecurityMgr>.S.DoSecurityChecker();
            GameMgr.S.AddCom<UIDataModule>();
            GameMgr.S.AddCom<InputModule>();
            GameMgr.S.AddCom<CommonResModule>();
            TSingleton<ColorModule>.S.Init();
            TSingleton<SignSystem>.S.InitSignSystem();
            TSingleton<PurchaseModule>.S.Init();
            isFinish = true;
        }
    }
}
