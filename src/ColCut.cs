/*
 * Forwards this object's Unity trigger enter and exit events, with the other collider, to the
 * EnterCollider and ExitCollider delegates; a handler that is unset is skipped.
 */
using UnityEngine;
public delegate void function_col(Collider col);
namespace SydaTia.Game
{
    public class ColCut : MonoBehaviour
    {
        private int EffectCount;
        private int EffectCoinLimit;
        private float LastTime;
        public function_col EnterCollider;
        public function_col ExitCollider;

        void OnTriggerEnter(Collider col)
        {
            if(EnterCollider!=null)
            {
                EnterCollider(col);
            }
        }

        void OnTriggerExit(Collider col)
        { 
            if (ExitCollider != null)
            {
                ExitCollider(col);
            }

        }
    }
}
