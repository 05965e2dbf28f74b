/*
 * Runs a three-step tutorial dialog in which each click runs the first queued action and removes
 * it. The steps show the next-arrow image, switch to the second tutorial line, and then close the
 * panel and point the guide at a GamingPanel rect. On open the panel shows the first line, hides
 * the image and closes any open star rating panel. After one second it shows the image itself and
 * drops the first action, unless a click has already shown the image.
 */
using Qarth;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SellPointPanel : AbstractPanel
    {

        [SerializeField]
        Button m_ClickBtn;

        [SerializeField]
        Text m_WordsText;
        [SerializeField]
        Image m_NextImg;

        int stepnum;
        List<System.Action> actlist;

        public SellPointPanel() { }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClickBtn.onClick.AddListener(OnNextStep);
            actlist = new List<System.Action>();
            actlist.Add(() => { m_NextImg.gameObject.SetActive(true); });
            actlist.Add(() => { m_WordsText.text = TDLanguageTable.Get("Teach09"); });
            actlist.Add(() =>
            {
                CloseSelfPanel();

                GuideShowControl.S.ShowGuideByButton(UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().GetBattleRect(2), 6);
            });
        }

        void OnNextStep()
        {
            // Once every step has run the list is empty and further clicks do nothing.
            if (actlist.Count > 0)
            {
                actlist[0].Invoke();
                actlist.RemoveAt(0);
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            m_WordsText.text = TDLanguageTable.Get("Teach08");
            m_NextImg.gameObject.SetActive(false);

            Timer.S.Post2Scale((a) =>
            {
                if (m_NextImg != null && !m_NextImg.gameObject.activeSelf)
                {
                    m_NextImg.gameObject.SetActive(true);
                    actlist.RemoveAt(0);
                }
            }, 1);

            if (UIMgr.S.FindPanel(UIID.StarGuidePanel) != null)
            {
                UIMgr.S.ClosePanelAsUIID(UIID.StarGuidePanel);
            }

        }
    }
}
