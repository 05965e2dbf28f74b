/*
 * Declares the game's numeric keys: the UI panel IDs, the event IDs, the time-check keys, the shop
 * kinds, the berth positions and a coffee panel constant.
 */
namespace SydaTia.Game
{
    public enum UIID
    {
        /// <summary>
        /// Later members count up by one from 100, so PopMsgPanel is 101 and OffeeWordsGuidPanel is
        /// 126; inserting a member in the middle renumbers every panel after it.
        /// </summary>
        LogoPanel = 100,
        PopMsgPanel,
        MessageShowPanel,
        ScoreFloatMsgPanel,
        MainPanel,
        PopupPanel,
        MyGuidePanel,
        GamingPanel,
        AdditivePanel,
        AchievementPanel,
        SellPanel,
        BatteryPanel,
        PigCoinPanel,
        AchievementTipsPanel,
        RandomChangePanel,
        WheelPanel,
        StorePanel,
        WelcomePanel,
        UpgradeJuiceBoxPanel,
        MedalPrizePanel,
        StarGuidePanel,
        JuiceManPanel,
        VIPPanel,
        SellPointPanel,
        ChangePanel,
        LoadingPanel,
        OffeeWordsGuidPanel,
    }

    /// <summary>
    /// GamingPanel binds the bottom buttons' red dots to the raw keys 0, 1, 2 (show) and 3 (hide),
    /// so only OnAchievementRedPoint (1) and OnChooseGameBotton (3) may take those numbers.
    /// </summary>
    public enum EventID
    {
        OnAchievementRedPoint = 1,
        OnChooseGameBotton = 3,
        /// <summary>
        /// Starting at 10 puts this member and the ones after it (11 up to UnJuiceUpGrade at 24)
        /// clear of the raw keys 0 to 3.
        /// </summary>
        OnCoinFresh = 10,
        FreshPigEvent,
        FreshShopManColor,
        FreshBatteryData,
        OnFreshMinValue,
        OnAddCoinsEffect,
        LoadingPanelDur,
        OnAddAchievement,
        OnAdditiveFresh,
        OnCollectAchievement,
        OnFreshAchievement,
        OnFreshJuiceManPanel,
        OnJuiceUpGrade,
        OnShopManShowPanel,
        UnJuiceUpGrade,
    }

    public enum ConstType
    {
    }

    public enum TimeCheck
    {
        LastShopMan,
        LastSellPanel,
    }

    public enum EShopType
    {
        MilkTea = 0,
        CoffeeShop = 1,
    }

    public enum BerthType
    {
        Top,
        Center,
        Bottom,
    }

    public static class Panel_Type
    {
        /// <summary>
        /// Equals EShopType.CoffeeShop's number, 1.
        /// </summary>
        public const int Coffee = 1;
    }
}
