/*
 * Names the analytics events the game can report. They cover level outcomes, real and in-game
 * purchases and social-network login, posts, inbox and requests. They also cover rate-us dialog
 * choices, Google Play Games actions, screen and dialog openings, tutorial steps, wallet
 * operations and a Custom catch-all.
 */
using UnityEngine;


public enum AnalitycsEvents
{
    LevelCompleted,
    LevelFailed,
    LevelStated,
    RealPurchaseStart,
    RealPurchaseSuccess,
    RealPurchaseFailed,
    InGamePurchaseStarted,
    InGameCurrencyNeeded,
    InGamePurchaseFinished,
    ShopOpened,

    SocialLogin,
    SocialLogedIn,
    SocialLoginFailed,
    SocialLoginCanceled,
    SocialLogout,
    SocialFriendsLoaded,
    SocialSendPost,

    SocialOpenInbox,
    SocialAcceptInbox,
    SocialCompleteInbox,

    SocialInitRequest,
    SocialRequestLogin,
    SocialSendRequest,

    SocialScoreSubmit,

    RateUsDialogShown,
    RateUsDialogRate,
    RateUsDialogLater,
    RateUsDialogNever,
    RateUsReturn,

    GpgsLogin,
    GpgsAchivementOpened,

    ScreenOpened,
    DialogOpened,

    TutorialStart,
    TutorialProgress,
    TutorialFinish,
    TutorialCancel,

    WalletOperation,

    Custom,
}
