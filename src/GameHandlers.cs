using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Pays an achievement's reward; the class is named in the SelfAchievement table.
    /// </summary>
    public interface IAchievementHandler
    {
        void handler(TDSelfAchievement tdAchievement, params object[] param);
    }

    /// <summary>
    /// Pays a wheel slot's reward; the class is named in the Wheel table.
    /// </summary>
    public interface IBaseHandler
    {
        void handler(TDWheel tdWheel, Transform parent, Vector3 targetpos, params object[] param);
    }

    public class HandlerMgr : TSingleton<HandlerMgr>
    {
        private Dictionary<string, IBaseHandler> m_DicHandler = new Dictionary<string, IBaseHandler>();

        public IBaseHandler GetHandlerByName(string className)
        {
            IBaseHandler handler = null;
            m_DicHandler.TryGetValue(className, out handler);

            if (handler == null)
            {
                handler = GameExtensions.CreateHandler<IBaseHandler>(className);
                m_DicHandler.Add(className, handler);
            }

            return handler;
        }
    }

    /// <summary>
    /// MyGuidePanel's highlight ring over the guided target.
    /// </summary>
    public class CircleShaderControl : MonoBehaviour
    {
        public void Init(RectTransform target)
        {
            transform.position = target.position;
            gameObject.SetActive(true);
        }

        public void EndGuide()
        {
            gameObject.SetActive(false);
        }
    }
}
