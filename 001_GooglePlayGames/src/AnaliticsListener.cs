/*
 * Base analytics sink that lives across scene loads and, on Awake, registers one virtual handler
 * per AnalitycsEvents name with EventDispatcher. Every handler here is empty, so a subclass
 * overrides only the events it wants to forward somewhere. Registration passes this as the owner,
 * and each handler takes the event payload as object.
 */
using UnityEngine;

public class AnaliticsListener : MonoBehaviour
{
    private void Awake()
    {
        // Kept alive across loads so the registrations made in Init keep receiving events after
        // scene changes.
        DontDestroyOnLoad(gameObject);
        Init();
    }

    /// <summary>
    /// Virtual so a subclass can add its own registrations; an override that skips base.Init
    /// registers none of the handlers below. Each key is the enum member's ToString name.
    /// </summary>
    public virtual void Init()
    {
        EventDispatcher.RegisterEvent(AnalitycsEvents.LevelCompleted.ToString(), this, LevelCompleted);
        EventDispatcher.RegisterEvent(AnalitycsEvents.LevelFailed.ToString(), this,  LevelFailed);
        EventDispatcher.RegisterEvent(AnalitycsEvents.LevelStated.ToString(), this,  LevelStated);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RealPurchaseStart.ToString(), this,  RealPurchaseStart);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RealPurchaseSuccess.ToString(), this,  RealPurchaseSuccess);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RealPurchaseFailed.ToString(), this,  RealPurchaseFailed);
        EventDispatcher.RegisterEvent(AnalitycsEvents.InGamePurchaseStarted.ToString(), this,  InGamePurchaseStarted);
        EventDispatcher.RegisterEvent(AnalitycsEvents.InGameCurrencyNeeded.ToString(), this,  InGameCurrencyNeeded);
        EventDispatcher.RegisterEvent(AnalitycsEvents.InGamePurchaseFinished.ToString(), this,  InGamePurchaseFinished);
        EventDispatcher.RegisterEvent(AnalitycsEvents.ShopOpened.ToString(), this,  ShopOpened);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialLogin.ToString(), this,  SocialLogin);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialLogedIn.ToString(), this,  SocialLogedIn);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialLoginFailed.ToString(), this,  SocialLoginFailed);
        // Enum names and handler names differ in places, such as SocialLoginCanceled going to
        // SocialLoginCancel and SocialLogout going to SocialLogiout; the key comes from the enum
        // value.
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialLoginCanceled.ToString(), this,  SocialLoginCancel);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialLogout.ToString(), this,  SocialLogiout);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialSendPost.ToString(), this,  SocialSendPost);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialSendRequest.ToString(), this,  SocialSendRequest);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialFriendsLoaded.ToString(), this,  SocialFriendsLoaded);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialScoreSubmit.ToString(), this,  SocialScoreSubmit);
        // The Social init, login request and inbox events go to handlers without the Social
        // prefix.
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialInitRequest.ToString(), this, InitRequest);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialRequestLogin.ToString(), this, RequestLogin);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialOpenInbox.ToString(), this, OpenInbox);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialAcceptInbox.ToString(), this, AcceptInbox);
        EventDispatcher.RegisterEvent(AnalitycsEvents.SocialCompleteInbox.ToString(), this, CompleteInbox);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RateUsDialogShown.ToString(), this, RateUsDialogShown);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RateUsDialogRate.ToString(), this, RateUsDialogRate);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RateUsDialogLater.ToString(), this, RateUsDialogLater);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RateUsDialogNever.ToString(), this, RateUsDialogNever);
        EventDispatcher.RegisterEvent(AnalitycsEvents.RateUsReturn.ToString(), this, RateUsReturn);
        EventDispatcher.RegisterEvent(AnalitycsEvents.GpgsLogin.ToString(), this, GpgsLogin);
        EventDispatcher.RegisterEvent(AnalitycsEvents.GpgsAchivementOpened.ToString(), this, GpgsAchivementOpened);
        EventDispatcher.RegisterEvent(AnalitycsEvents.TutorialStart.ToString(), this, TutorialStart);
        EventDispatcher.RegisterEvent(AnalitycsEvents.TutorialProgress.ToString(), this, TutorialProgress);
        EventDispatcher.RegisterEvent(AnalitycsEvents.TutorialFinish.ToString(), this, TutorialFinish);
        EventDispatcher.RegisterEvent(AnalitycsEvents.TutorialCancel.ToString(), this, TutorialCancel);
        EventDispatcher.RegisterEvent(AnalitycsEvents.ScreenOpened.ToString(), this, ScreenOpened);
        EventDispatcher.RegisterEvent(AnalitycsEvents.WalletOperation.ToString(), this, WalletOperation);
        // Custom is the last registration, and an enum value not listed here reaches no handler of
        // this class.
        EventDispatcher.RegisterEvent(AnalitycsEvents.Custom.ToString(), this, Custom);
    }

    /// <summary>
    /// Registered for SocialLogout and empty until overridden.
    /// </summary>
    public virtual void SocialLogiout(object obj)
    {
    }

    /// <summary>
    /// Registered for WalletOperation; override it to record the payload.
    /// </summary>
    public virtual void WalletOperation(object obj)
    {
    }

    public virtual void CompleteInbox(object obj)
    {
    }

    public virtual void AcceptInbox(object obj)
    {
    }

    /// <summary>
    /// Registered for SocialOpenInbox, while the accept and complete handlers above take the other
    /// two inbox events.
    /// </summary>
    public virtual void OpenInbox(object obj)
    {
    }

    public virtual void RateUsReturn(object obj)
    {
    }

    /// <summary>
    /// Registered for SocialRequestLogin.
    /// </summary>
    public virtual void RequestLogin(object obj)
    {
    }

    /// <summary>
    /// Registered for SocialInitRequest.
    /// </summary>
    public virtual void InitRequest(object obj)
    {
    }

    public virtual void TutorialCancel(object obj)
    {
    }

    public virtual void TutorialFinish(object obj)
    {
    }

    public virtual void TutorialProgress(object obj)
    {
    }

    /// <summary>
    /// Tutorial start, progress, finish and cancel each have their own handler, so overriding one
    /// leaves the other three empty.
    /// </summary>
    public virtual void TutorialStart(object obj)
    {
    }

    /// <summary>
    /// Achivement raises this event after a successful report that completes an achievement. The
    /// payload is a Dictionary&lt;string,string&gt; holding the achievement id under the key
    /// achivement.
    /// </summary>
    public virtual void GpgsAchivementOpened(object obj)
    {
    }

    public virtual void GpgsLogin(object obj)
    {
    }

    public virtual void RateUsDialogNever(object obj)
    {
    }

    public virtual void RateUsDialogLater(object obj)
    {
    }

    public virtual void RateUsDialogRate(object obj)
    {
    }

    /// <summary>
    /// The four RateUs dialog handlers and RateUsReturn each map to the event of the same name.
    /// </summary>
    public virtual void RateUsDialogShown(object obj)
    {
    }

    public virtual void SocialScoreSubmit(object obj)
    {
    }

    public virtual void SocialFriendsLoaded(object obj)
    {
    }

    #region event handlers

    /// <summary>
    /// The level, purchase, shop, social, screen and custom handlers below all follow one pattern:
    /// empty bodies that ignore the payload until overridden.
    /// </summary>
    public virtual void LevelCompleted(object sender)
    {
    }

    public virtual void LevelFailed(object sender)
    {
    }

    public virtual void LevelStated(object sender)
    {
    }

    public virtual void RealPurchaseStart(object sender)
    {
    }

    public virtual void RealPurchaseSuccess(object sender)
    {
    }

    public virtual void RealPurchaseFailed(object sender)
    {
    }

    public virtual void InGamePurchaseStarted(object sender)
    {
    }

    public virtual void InGamePurchaseFinished(object sender)
    {
    }

    public virtual void InGameCurrencyNeeded(object sender)
    {
    }

    public virtual void ShopOpened(object sender)
    {
    }

    public virtual void SocialLogin(object sender)
    {
    }

    public virtual void SocialLogedIn(object sender)
    {
    }

    public virtual void SocialLoginFailed(object sender)
    {
    }

    /// <summary>
    /// Registered for SocialLoginCanceled.
    /// </summary>
    public virtual void SocialLoginCancel(object obj)
    {
    }

    public virtual void SocialSendPost(object sender)
    {
    }

    public virtual void SocialSendRequest(object sender)
    {
    }

    public virtual void ScreenOpened(object sender)
    {
    }

    /// <summary>
    /// Registered for AnalitycsEvents.Custom and empty until overridden.
    /// </summary>
    public virtual void Custom(object sender)
    {
    }

    #endregion
}
