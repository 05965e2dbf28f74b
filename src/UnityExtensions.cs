/*
 * Gives prefab loading by name, and two on/off switches read from the RemoteConfig table, where
 * only the value "1" counts as on.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public static class UnityExtensions
    {
        /// <summary>
        /// A new instance of the named prefab.
        /// </summary>
        public static GameObject LoadRes(this string name)
        {
            return Object.Instantiate(Resources.Load(name) as GameObject);
        }

        public static bool InAppPurchase_Enable()
        {
            return TDRemoteConfigTable.GetValue("InAppPurchase_Enable") == "1";
        }

        public static bool RatePanel_Enable()
        {
            return TDRemoteConfigTable.GetValue("RatePanel_Enable") == "1";
        }
    }
}
