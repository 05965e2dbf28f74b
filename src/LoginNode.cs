/*
 * Startup step that only logs its name and finishes; it does no login work.
 */
using Qarth;

namespace SydaTia.Game
{
    public class LoginNode : ExecuteNode
    {
        public override void OnExecute()
        {
            Log.i("ExecuteNode:" + GetType().Name);

            isFinish = true;
        }
    }
}
