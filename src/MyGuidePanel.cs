/*
 * Spotlights a target on screen. OnPanelOpen takes the target RectTransform and a guide-words id,
 * points the circle shader at the target, puts a pulsing hand on it, and lays out the words box
 * and arrow from the table row. On open it closes itself if the words guide panel is up, and that
 * panel closes this one when it opens, so the two are not left open together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;
namespace SydaTia.Game
{
	public class MyGuidePanel : AbstractPanel
	{
        [SerializeField]
        CircleShaderControl m_CircleShaderControl;
        [SerializeField]
        Transform m_GuideHandBg;
        [SerializeField]
        Image m_wordsImg;
        [SerializeField]
        Image m_ArrowImg;
        [SerializeField]
        Text m_wordsText;
        RectTransform m_TargetRect;

       protected override void OnUIInit()
       {
			base.OnUIInit();
         
       }

       protected override void OnOpen()
       {
           base.OnOpen();
            if (UIMgr.S.FindPanel(UIID.OffeeWordsGuidPanel)!=null)
            {
                CloseSelfPanel();
            } 
       }

      protected override void OnPanelOpen(params object[] args)
      {
			base.OnPanelOpen(args);
            // Needs args[0] as the target RectTransform and args[1] as a boxed int id. With fewer
            // than two args the panel opens with nothing set up.
            if (args.Length > 1)
            {
                m_TargetRect = args[0] as RectTransform;
                m_CircleShaderControl.Init(m_TargetRect);
                LoadGuideHand();
                TDGuideWords data = TDGuideWordsTable.GetData((int)args[1]);
                m_wordsImg.transform.position = m_TargetRect.position;
                // The words box first jumps to the target's world position, and then wordspos is
                // added as a local offset, so the box follows the target. The arrow's position is
                // an absolute local one.
                m_wordsImg.transform.localPosition = m_wordsImg.transform.localPosition + GetVec(data.wordspos);
                m_ArrowImg.transform.localPosition = GetVec(data.arrowpos);
                m_ArrowImg.transform.localRotation = Quaternion.Euler(GetVec(data.arrowangle));
                m_wordsText.text = TDLanguageTable.Get(data.languageContent);
            }
      }
       
        protected override void OnClose()
        {
			base.OnClose();
            // Stops the looping scale tween from LoadGuideHand, which would otherwise keep
            // running on the reused hand.
            m_CircleShaderControl.EndGuide();
            m_GuideHandBg.DOKill();
        }            
        void LoadGuideHand()
        {
            m_GuideHandBg.gameObject.SetActive(true);
            m_GuideHandBg.transform.position = m_TargetRect.transform.position;
            m_GuideHandBg.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.8f).SetLoops(-1, LoopType.Yoyo);
        }
        Vector3 GetVec(string vecstr)
        {
            string[] str = vecstr.Split('|');
            Vector3 vec =new Vector3(float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2]));
            return vec;
        }
    }
}
