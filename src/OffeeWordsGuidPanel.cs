/*
 * Step-by-step tutorial text panel: each tap on the button runs and removes the first queued
 * action. The queue starts with showing the next-arrow image. OnPanelOpen then appends the steps
 * for mode 0 (swap to a second text, then close and save a tip flag) or for any other mode (close,
 * point a guide at the map button and save a tip flag). Opening this panel closes the spotlight
 * guide panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;
namespace SydaTia.Game
{

    public class OffeeWordsGuidPanel : AbstractPanel
    {
        [SerializeField]
        Button m_ClickBtn;
        [SerializeField]
        Text m_WordsText;
        [SerializeField]
        Image m_NextImg;
        private int stepnum;
        List<Action> actlist;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClickBtn.onClick.AddListener(OnNextStep);
            actlist = new List<Action>();
            actlist.Add(() => {
                m_NextImg.gameObject.SetActive(true);
            });
        }

        private void OnNextStep()
        {
            if (actlist.Count > 0)
            {
                actlist[0]();
                actlist.RemoveAt(0);
            }
                
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            if (UIMgr.S.FindPanel(UIID.MyGuidePanel) != null)
                UIMgr.S.ClosePanelAsUIID(UIID.MyGuidePanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args.Length <= 0)
            {
                return;
            }
            // args[0] must be a boxed int or the cast throws. A value of 0 picks the two-text
            // flow; any other value picks the map flow.
            if ((int)args[0]==0)
            {
                m_WordsText.text = TDLanguageTable.Get("Teach11");
                ActFive2Eight();
            }
            else
            {
                m_WordsText.text = TDLanguageTable.Get("Teach13");
                ActUnlockEight();
            }
           
            m_NextImg.gameObject.SetActive(false);
            // If no tap has shown the arrow within 1 s, the timer shows it and drops the first
            // queued action itself, so the next tap goes straight to the mode's steps.
            Timer.S.Post2Scale((a) => {
                if (m_NextImg!=null&&!m_NextImg.gameObject.activeSelf)
                {
                    m_NextImg.gameObject.SetActive(true);
                    actlist.RemoveAt(0);
                }
            }, 1f);
           
        }

        void ActFive2Eight()
        {
            actlist.Add(() => {
                m_WordsText.text = TDLanguageTable.Get("Teach12");
            });
            actlist.Add(() => {
                CloseSelfPanel();
                DataClassHandler<GameData>.data.SetTips_OffeeFive2Eight_Ture();
            });
        }
        void ActUnlockEight()
        {
            actlist.Add(() => {
                CloseSelfPanel();
                GuideShowControl.S.ShowGuideByButton(UIMgr.S.FindPanel(UIID.GamingPanel).GetComponent<GamingPanel>().GetMapBtnRec(), 7);
                DataClassHandler<GameData>.data.SetTips_ClickMap_Ture();
            });
        }
    }
}
