/*
 * Enumerations for scenes, clothing categories and subcategories, event kinds and menu states,
 * plus a global enum for how an event is left. None of them sets explicit values, so each member's
 * value is its zero-based position. Reordering or inserting members would shift any integer stored
 * or compared from them.
 */
namespace MyGame
{
    public enum GameScenes
    {
        IntroScene,
        MainMenu,
        InGameOffline,
        ScoreMenu,
        OnlineUpload,
        Store,
        Winner,
        Loading,
        Voting,
        PopUp,
        DailyReward,
        AppRater,
        Preloader
    }
    public enum Category
    {
        Dress,
        Top,
        Pant,
        Shoes,
        Bag,
        Hair,
        Accessory,
        Beach,
        Jewellery,
        Prop,
        Eyes,
        Lips,
        /// <summary>
        /// NONE is the last member, with value 12.
        /// </summary>
        NONE
    }
    public enum SubCategory
    {
        Casual,
        Formal,
        Party,
        Events,
        Sporty,
        Beach,
        Shop

        
     
    }
    public enum EventCategory {

        StyleDiary,
        OnlineContest,
        Winner,
        Voting,
        BotLook,
        /// <summary>
        /// NONE here has value 5.
        /// </summary>
        NONE
    }
    public enum MenuStates
    {
        IntroScene,
        MainMenu,
        MainTutorialScreen,
        StyleDiaryMenu,
        StyleDiaryTutorialMenu,
        StyleDiaryOopsPanel,
        SettingsMenu,
        UpdateAlert,
        OnlineContestMenu,
        InGameOfflineMenu,
        InGameOfflineTutorial,
        InGamePreviewPanel,
        InGameSharePanel,
        InGameLockedPanel,
        InGameFinishStyling,
        InGameMultiColorPanel,
        ScoreMainMenu,
        ScoreUnLockScreen,
        ScoreBestScores,
        OnlineUploadMenu,
        Store,
        OnlineWinnerMenu,
        OnlineVoteMenu,
        AppRater,
        Voting,
        Winner,
        Others

    }
}
/// <summary>
/// It is declared outside the MyGame namespace, so it is referenced without that prefix.
/// </summary>
public enum EventLeavingState
{
    Abandon, GoBack, None
}
