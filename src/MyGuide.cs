/*
 * Shows an in-scene guide hint. Init pulses the hand, places the words box and arrow from a
 * guide-words table row whose values are "x|y|z" strings, fills in the localized text, and
 * subscribes to the MyGuideMgr broadcast. When that broadcast fires, GuideFinish records the
 * broadcast id as finished in saved game data, unsubscribes and destroys the hint.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;
namespace SydaTia.Game
{
	public class MyGuide : MonoBehaviour
	{
		[SerializeField]
		Image m_Hand;
        [SerializeField]
        Image m_wordsImg;
        [SerializeField]
        Image m_ArrowImg;
        [SerializeField]
        Text m_wordsText;
        Tweener m_tweener;
		public void Init(int id)
		{
            // Loops forever (-1) in yoyo, so the hand grows to 1.2 over 0.7 s and shrinks back
            // without end.
            m_tweener= m_Hand.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.7f).SetLoops(-1, LoopType.Yoyo);
            TDGuideWords data= TDGuideWordsTable.GetData(id);
            m_wordsImg.transform.localPosition=GetVec(data.wordspos);
            m_ArrowImg.transform.localPosition = GetVec(data.arrowpos);
            m_ArrowImg.transform.localRotation = Quaternion.Euler(GetVec(data.arrowangle));
            m_wordsText.text = TDLanguageTable.Get(TDGuideWordsTable.GetData(id).languageContent);
            // Any MyGuideDel broadcast finishes this hint, whatever id it carries, and that id is
            // what gets marked done. A hint destroyed another way stops listening in OnDestroy.
            MyGuideMgr.S.MyGuideDel += GuideFinish;
        }
        void OnDestroy()
        {
            MyGuideMgr.S.MyGuideDel -= GuideFinish;
        }
        void GuideFinish(int id)
        {
            DataClassHandler<GameData>.data.myGuideData.SetMyGuideFinish(id);
            MyGuideMgr.S.MyGuideDel -= GuideFinish;
            // Unity's object test is false once the object has been destroyed, so a second finish
            // does not call Destroy again.
            if (gameObject)
            {
                Destroy(gameObject);
            }
        }
        /// <summary>
        /// Parses "x|y|z" with the current culture, so "10|-20|0" gives (10, -20, 0). A string with
        /// fewer than three parts throws.
        /// </summary>
        Vector3 GetVec(string vecstr)
        {
            string[] str = vecstr.Split('|');
            Vector3 vec = new Vector3(float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2]));
            return vec;
        }

    }
}
