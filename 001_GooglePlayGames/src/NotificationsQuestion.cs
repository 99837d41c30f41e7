/*
 * Asks the player to enable notifications on every start while NotificationManager reports them
 * off. Nothing is stored, so the question comes back each launch until they are on. Yes turns
 * notifications on and hides the dialog; No only hides it.
 */
using UnityEngine;

public class NotificationsQuestion : MonoBehaviour
{
    #region Data

    const string DIALOG_NAME = "ZalroroPushQuestion";

    public UIButton yesBtn;
    public UIButton noBtn;

    #endregion

    #region Logic

    void Start()
    {
        if (!NotificationManager.Enabled)
        {
            Show();
        }

        this.yesBtn.onClicked += (UIButton a) =>
        {
            NotificationManager.TurnOn();
            Hide();
        };

        this.noBtn.onClicked += (UIButton a) =>
        {
            Hide();
        };
    } // void Start()

    void Show()
    {
        Finder.Find<UIStatesController>().Show(DIALOG_NAME, true);
    } // void Show()

    void Hide()
    {
        Finder.Find<UIStatesController>().Hide(DIALOG_NAME, true);
    } // void Hide()

    #endregion
} // public class NotificationsQuestion : MonoBehaviour
