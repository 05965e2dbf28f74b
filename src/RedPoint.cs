/*
 * Badge that shows its red dot on one event and hides it on another. StartChecker turns two
 * enum-like values into event ids and registers handlers, dropping any earlier pair first, and
 * OnDestroy unregisters them.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedPoint : MonoBehaviour
    {
        public delegate bool RedPointChecker();

        [SerializeField] private Image m_RedPoint;

        private int m_EnableEventID;
        private int m_DisableEventID;

        public void StartChecker<T>(T enableEvent,T disableEvent) where T : IConvertible
        {
            // unregister inner event
            UnRegisterEvent();
            
            // get component
            if (m_RedPoint == null)
            {
                m_RedPoint = GetComponent<Image>();
            }

            // register inner event
            m_EnableEventID = enableEvent.ToInt32(null);
            // ToInt32 with a null format provider; an enum value becomes its underlying number.
            m_DisableEventID = disableEvent.ToInt32(null);
            EventSystem.S.Register(m_EnableEventID, OnEnableCallback);
            EventSystem.S.Register(m_DisableEventID, OnDisableCallback);
        }

        protected void OnDestroy()
        {
            UnRegisterEvent();
        }

        private void UnRegisterEvent()
        {
            if (m_EnableEventID >= 0)
            {
                EventSystem.S.UnRegister(m_EnableEventID, OnEnableCallback);
            }

            if (m_DisableEventID >= 0)
            {
                EventSystem.S.UnRegister(m_DisableEventID, OnDisableCallback);
            }
        }

        private void OnEnableCallback(int key,params object[] args)
        {
            m_RedPoint.gameObject.SetActive(true);
        }

        private void OnDisableCallback(int key,params object[] args)
        {
            // Hides only when the disable event's first argument parses to the enable event id.
            // With enable id 12, an arg of 12 hides the dot, while an arg of 5 or no args (-1)
            // leaves it shown. An argument whose text is not an integer throws.
            int keyObj = -1;
            if (args.Length > 0)
            {
                keyObj = int.Parse(args[0].ToString());
            }


            if (m_RedPoint.gameObject.activeSelf && keyObj == m_EnableEventID)
            {
                m_RedPoint.gameObject.SetActive(false);
            }
        }
    }
}
