using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Owns GameData's save: loaded once the tables are, written when dirty and at quit.
    /// </summary>
    public class PlayerInfoMgr : TMonoSingleton<PlayerInfoMgr>
    {
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public void Init()
        {
            DataClassHandler<GameData>.Load();
            Save();
            Application.quitting += Save;
        }

        public void Save()
        {
            DataClassHandler<GameData>.Save();
            dataDirtyRecorder.ClearDirty();
        }

        void Update()
        {
            if (dataDirtyRecorder.isDirty)
            {
                Save();
            }
        }
    }
}
