/*
 * Platform panel with no members beyond those inherited from BasePlatformPanel.
 */
using Qarth;

namespace SydaTia.Game
{
    public class PlatformPanel : BasePlatformPanel
    {
       
    }
}
