using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Play-wide settings: the language, the shared sprite loaders and the A/B values, which are
    /// read from the RemoteConfig table.
    /// </summary>
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        public string LanguageID = "en";
        public ResLoader m_LanguageLoader;
        public ResLoader MainLoader;
        public bool m_isShowVipPanel;

        /// <summary>
        /// When the VIP free spin was last used; kept in PlayerPrefs so it holds for the day.
        /// </summary>
        public string LastTime
        {
            get { return PlayerPrefs.GetString("LastTime", DateTime.MinValue.ToString()); }
            set { PlayerPrefs.SetString("LastTime", value); }
        }

        public override void OnSingletonInit()
        {
            m_LanguageLoader = ResLoader.Allocate("LanguagePanel");
            MainLoader = ResLoader.Allocate("GamingPanel");
        }

        /// <summary>
        /// The juice station whose unlock opens the coffee line.
        /// </summary>
        public int GetABTest_Data_UnlockCoffee()
        {
            return int.Parse(TDRemoteConfigTable.GetValue("ABTest_Data_UnlockCoffee"));
        }

        public float GetABTest_Data_CoffeeSpeed()
        {
            return float.Parse(TDRemoteConfigTable.GetValue("ABTest_Data_CoffeeSpeed"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool GetABTest_hire_man_cost()
        {
            return TDRemoteConfigTable.GetValue("ABTest_hire_man_cost") == "1";
        }
    }
}
