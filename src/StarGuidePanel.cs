/*
 * Shows a star rating prompt over a mask and records in game data that the rating was asked. If
 * the sell tutorial panel is open, it closes itself at once. Selecting a star logs that star's
 * index and hides the panel. The fifth star (index 4) also opens the store rating page. The hide
 * callback then closes the panel and its mask.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class StarGuidePanel : AbstractAnimPanel
    {
        [SerializeField]
        Toggle[] m_StarToggles;

        [SerializeField]
        Button m_CloseBtn;

        public StarGuidePanel()
        {

        }

        protected override void OnOpen()
        {
            base.OnOpen();

            OpenDependPanel(EngineUI.MaskPanel);
            DataClassHandler<GameData>.data.SetIsEvaluationStar();
            if (UIMgr.S.FindPanel(UIID.SellPointPanel) != null)
            {
                CloseSelfPanel();
            }
        }
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_CloseBtn.onClick.AddListener(OnClosePanel);

            for (int i = 0; i < m_StarToggles.Length; i++)
            {
                // The loop index is copied so each listener keeps its own star index instead of
                // the final value of i.
                int index = i;
                m_StarToggles[i].onValueChanged.AddListener((isSelect) =>
                {
                    if (isSelect)
                    {
                        ShowStar(index);
                    }
                });
            }
        }

        private void ShowStar(int index)
        {
            DataAnalysisMgr.S.CustomEvent("RateStar", index.ToString());
            if (index == 4)
            {
                SocialMgr.S.OpenMarketRatePage();
            }
            OnClosePanel();
        }
        private void OnClosePanel()
        {
            HideSelfWithAnim();
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            CloseDependPanel(EngineUI.MaskPanel);
        }
    }
}
