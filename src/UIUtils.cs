/*
 * Static helper that opens the engine's float message panel, looks that panel up by its id and
 * plays the given text with zero position vectors.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class UIUtils
    {
        public static void ShowFloatingMsg(string content)
        {
            UIMgr.S.OpenPanel(EngineUI.FloatMessagePanel);
            FloatMessagePanel panel = UIMgr.S.FindPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(content, Vector3.zero, Vector3.zero);
        }

        public static void ShowPopMsg(string content, Vector3 startPos)
        {
        }
    }
}
