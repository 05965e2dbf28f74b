/*
 * Startup step that adds the table module and waits until it reports its tables loaded.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class LoadTableNode : ExecuteNode
    {
        private TableModule m_TableModule;
        
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + GetType().Name);
            m_TableModule = GameMgr.S.AddCom<TableModule>();
        }

        public override void OnExecute()
        {
            // The step ends once the module's load flag turns true.
            isFinish = m_TableModule.isTableLoadFinish;
        }
    }
}
