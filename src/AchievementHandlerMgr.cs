/*
 * Caches achievement handlers by class name in a singleton, creating each handler on its first
 * request and returning the same instance afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

using Qarth;

namespace SydaTia.Game
{
	public class AchievementHandlerMgr : TSingleton<AchievementHandlerMgr>
	{
		private Dictionary<string, IAchievementHandler> m_DicHandler;

		public override void OnSingletonInit()
		{
			base.OnSingletonInit();
			// The cache must exist before GetHandlerByName runs, because lookups go straight to
			// it.
			m_DicHandler = new Dictionary<string, IAchievementHandler>();
		}

		/// <summary>
		/// Gets the handler by name.
		/// </summary>
		/// <returns>The handler by name.</returns>
		/// <param name="className">Class name.</param>
		public IAchievementHandler GetHandlerByName(string className)
		{
		    IAchievementHandler handler = null;
		    m_DicHandler.TryGetValue(className, out handler);

		    if (handler == null)
		    {
		        handler = GameExtensions.CreateHandler<IAchievementHandler>(className);
		        m_DicHandler.Add(className, handler);
			}

			return handler;
		}
	}
}
