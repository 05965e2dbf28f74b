/*
 * Base for panels that block the back key and pop open with a short scale bounce, with StartOpen
 * and StartClose hooks for subclasses.
 */
using Qarth;
using UnityEngine;
using DG.Tweening;
namespace SydaTia.Game
{
    public class NormalPanel : AbstractPanel
    {
        [SerializeField] protected Transform m_Root;

        public override BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        protected override void OnOpen()
        {
            // open anim
            m_Root.DOScale(Vector3.one * 1.1f, 0.2f).SetLoops(2, LoopType.Yoyo);
            StartOpen();
        }

        protected override void OnClose()
        {
            // Kills a bounce that is still running and resets the scale, so closing mid-pop does
            // not leave the root scaled up to 1.1.
            m_Root.DOKill();
            m_Root.transform.localScale = Vector3.one;
            StartClose();
        }
        protected virtual void StartClose() { }

        protected virtual void StartOpen() { }
    }
}
