/*
 * Shows the notification info dialog only on the first run. The PlayerPrefs flag is set and saved
 * as soon as the dialog is shown, so later starts skip it whether or not OK was pressed.
 */
using UnityEngine;

public  class NotificationsInfo : MonoBehaviour
{
    #region Data

    const string DIALOG_NAME = "ZalroroPushNotifocation";

    public UIButton okBtn;

    #endregion

    #region Logic

    void Start()
    {
        this.okBtn.onClicked += (UIButton a) =>
        {
            Hide();
        };
        int shown = PlayerPrefs.GetInt("Shown", 0);
        if (shown == 0)
        {
            Show();
            PlayerPrefs.SetInt("Shown", 1);
            PlayerPrefs.Save();
        }
    }

    void Show()
    {
        Finder.Find<UIStatesController>().Show(DIALOG_NAME, true);
    }

    void Hide()
    {
        Finder.Find<UIStatesController>().Hide(DIALOG_NAME, true);
    }

    #endregion
	
}
