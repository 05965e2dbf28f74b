/*
 * Builds the startup sequence by appending the environment, table-loading, module and login nodes
 * in that order.
 */
using Qarth;

namespace SydaTia.Game
{
    public class StartProcessModule : AbstractStartProcess
    {

        protected override void InitExechuteContainer()
        {
            Append(new InitEnvironmentNode());
            Append(new LoadTableNode());
            Append(new InitModuleNode());
            Append(new LoginNode());
        }
    }
}
