/*
 * Holds game-wide constants: event and trigger names, currency ids, factory type ids, click sound
 * keys, wheel and skin settings, and reward rates.
 */
namespace SydaTia.Game
{
    public class Define
    {
        /// <summary>
        /// 导流按钮 参数：triggerName=ShopReward
        /// </summary>
        public const string AD_SHOP_REWARD = "ShopReward";
        public const string BONUS_CLICKED = "BonusClicked";
        public const string BUZZ_STATE = "BuzzState";
        /// <summary>
        /// Currency ids act as keys in CoinData's dictionary, so all eight must stay distinct; 5 to
        /// 8 are the coffee counterparts of 1 to 4.
        /// </summary>
        public const int CURRENCY_COIN = 1;
        public const int CURRENCY_MEDAL = 2;
        public const int CURRENCY_DIAMOND = 3;
        public const int CURRENCY_SellCount = 4;

        public const int CURRENCY_COIN_Coffee = 5;
        public const int CURRENCY_MEDAL_Coffee = 6;
        public const int CURRENCY_DIAMOND_Coffee = 7;
        public const int CURRENCY_SellCount_Coffee = 8;

        /// <summary>
        /// Factory type ids separate the juice line (0) from the coffee line (1).
        /// </summary>
        public const int FACTORY_TYPE_JUICE = 0;
        public const int FACTORY_TYPE_COFFEE = 1;
        public const float SpeedTimeScale = 0.5f;

        #region Audio
        /// <summary>
        /// Sound keys are given as strings, so each must match the name of an existing clip.
        /// </summary>
        public const string ON_BITCOIN_CLICK = "CLICK_SOUND_401";
        public const string ON_PHONE_CLICK = "CLICK_SOUND_402";
        public const string ON_GOLD_CLICK = "CLICK_SOUND_403";
        public const string ON_CAR_CLICK = "CLICK_SOUND_404";
        public const string ON_SPIRIT_CLICK = "CLICK_SOUND_405";
        public const string ON_SEED_CLICK = "CLICK_SOUND_406";
        public const string ON_RELNAME_CLCK = "CLICK_SOUND_407";
        public const string ON_JADE_CLICK = "CLICK_SOUND_408";
        #endregion

        #region For Tab
        public const string CLICK_WHEEL_START = "ClickWheelStart";
        public const int WHEEL_COSTDIAMOND = 15;
        #endregion
        //商店皮肤/本体倍率
        public const float BASE_SKIN_MULTY = 1f;
        /// <summary>
        /// Cap on skin levels.
        /// </summary>
        public const int SKIN_MAX_LVL = 10;
        public const int BONUS_COIN_RATE = 100;//广告奖励金币
        public const int BOX_COIN_RATE = 25;//宝箱奖励金币
        public const int OFFINE_CONIN_RATE = 1;//每小时离线奖励速率
    }
}
