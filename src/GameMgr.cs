using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The start object of the first scene: runs the start process, then starts play.
    /// </summary>
    public class GameMgr : AbstractModuleMgr<GameMgr>
    {
        void Awake()
        {
            UIDataModule.RegisterStaticPanel();
        }

        void Start()
        {
            StartProcessModule process = AddCom<StartProcessModule>();
            process.SetFinishListener(OnStartProcessFinish);
            process.StartProcess();
        }

        private void OnStartProcessFinish()
        {
            PlayerInfoMgr.S.Init();
            GameplayMgr.S.LanguageID = "en";
            GameCtrl.S.InitMgr();
        }
    }
}
