/*
 * Holds the string names of ad placements (banner, rewarded video, interstitial) and the tag and
 * data strings used with them, as static fields with no logic of their own.
 */
namespace SydaTia.Game
{
    public class AdDefine
    {
        //banner
        public static string AD_PLACEMENT_MAIN_BANER = "MainBanner";
        //激励视频
        public static string AD_PLACEMENT_GOLD_REWARD = "GoldReward";  //普通激励视频
        public static string AD_PLACEMENT_MAP_REWARD = "MapReward";  //地图宝箱激励视频
        public static string AD_PLACEMENT_MODEL_REWARD = "ModelReward";  //模型宝箱激励视频
        //插屏
        public static string AD_PLACEMENT_MAIN_INTER = "MainInter";

        /// <summary>
        /// These fields are static but not readonly, so any code can reassign them at run time;
        /// code that looks them up by text depends on the exact value.
        /// </summary>
        public static string AD_TAG_TIMEREWARDPANEL = "TimeRewardPanel";
        public static string AD_TAG_BOUNSPANEL = "BounsPanel";
        public static string AD_TAG_UPGRADEITEM = "UpgradeItem";
        public static string AD_TAG_LEVELUPPANEL = "LevelUpPanel";
        public static string AD_TAG_BATTERYPANEL = "BatteryPanel";
        public static string AD_TAG_WELCOMPANEL = "WelcomePanel";
        public static string AD_TAG_SHOPMANPANEL = "ShopManPanel";
        public static string AD_TAG_PIGPANEL = "PigPanel";
        public static string AD_TAG_JUICEMANPANEL = "JuiceManPanel";
        public static string AD_TAG_RANDOMCHANGE = "RandomChangePanel";
        public static string AD_UPGRADEJUICEBOXPANEL = "UpgradeJuiceBoxPanel";
        /// <summary>
        /// The DATA_ strings are kept in the same class but are not placement names.
        /// </summary>
        public static string DATA_CLICK_BOUNS = "ClickBouns";
        public static string DATA_UPGRADE_ITEM_INDEX = "UpdateItemLevelUp";
        public static string DATA_CLICK_RATEBUTTON = "ClickRate";
    }
}
