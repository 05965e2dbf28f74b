/*
 * Shows a short achievement toast. OnPanelOpen sets the text from the first argument, makes the
 * background clickable to open the achievement panel, and starts a two-stage ProcessFunction
 * animation that moves the panel and then closes it.
 */
using DG;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AchievementTipsPanel : AbstractPanel
    {
        [SerializeField]
        private Text txt_Tips;
        [SerializeField]
        private Image img_BG;

        private ProcessFunction PF;
        /// <summary>
        /// Both stages interpolate between these two local positions, with the start 100 units
        /// above the end.
        /// </summary>
        Vector3 StartPos = new Vector3(0, 100, 0);
        Vector3 EndPos = new Vector3(0, 0, 0);
        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        private void Show()
        {
            PF = new ProcessFunction(0, 0.0f, 1, 0.5f, (float a) =>
            {
                // The background is switched on by the first animation callback, not when the
                // panel opens.
                if (!img_BG.gameObject.activeInHierarchy)
                {
                    img_BG.gameObject.SetActive(true);
                }
                var rect = GetComponent<RectTransform>();
                rect.localPosition = Vector3.Lerp(StartPos, EndPos, a);
            }, () =>
            {
                new ProcessFunction(1, 1.0f, 0, 0.5f, (float a) =>
                {
                    var rect = GetComponent<RectTransform>();
                    rect.localPosition = Vector3.Lerp(StartPos, EndPos, a);
                }, () =>
                {
                    // IsShowingAchTips is cleared only here, once both stages have finished, and
                    // just before the panel closes itself.
                    GameCtrl.S.IsShowingAchTips = false;
                    Back();
                });
            });
        }

        void OpenAchievement()
        {
            // Opens the achievement panel only when UIMgr cannot already find one, so repeated
            // clicks add no duplicate.
            if (!UIMgr.S.FindPanel(UIID.AchievementPanel))
            {
                UIMgr.S.OpenTopPanel(UIID.AchievementPanel);
            }
        }

        private void Back()
        {
            UIMgr.S.ClosePanel(this);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args != null)
            {
                txt_Tips.text = args[0].ToString();
            }
            img_BG.GetComponent<Button>().onClick.AddListener(OpenAchievement);
            Show();
        }
    }
}
