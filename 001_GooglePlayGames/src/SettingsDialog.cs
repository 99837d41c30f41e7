/*
 * Settings dialog whose toggles flip sound, music and push notifications. ViewDidAppear syncs the
 * toggle states from PlayerData and the notification manager. Close saves PlayerData, and the
 * facebook button only closes the dialog.
 */
using UnityEngine;

/// <summary>
/// Settings dialog.
/// </summary>
public class SettingsDialog : UIDialog
{
	public ButtonSwitcher sounds;
	public ButtonSwitcher music;
	public ButtonSwitcher pushes;
	public UIButton privacy;
	public UIButton facebook;
	protected override void Start ()
	{
		base.Start ();
		sounds.onClick += HandleSoundsOnClick;
		music.onClick += MusicOnOnClick;
		privacy.onClicked += HandlePrivacyOnClicked;
		pushes.onClick += HandlePushesOnClick;
		facebook.onClicked += delegate(UIButton button) {
			Close();
		};
	}

	void HandlePushesOnClick (ButtonSwitcher obj)
	{
		if (NotificationManager.Enabled) {
			NotificationManager.TurnOff ();
		} else {
			NotificationManager.TurnOn ();
		}
	}

	void HandlePrivacyOnClicked (UIButton obj)
	{
		Application.OpenURL ("http://www.game-studio.example/privacy-policy/");
	}

	void MusicOnOnClick (ButtonSwitcher buttonSwitcher)
	{
		// Music is stored as 1 for on and 0 for off; any value other than 1 becomes 1.
		PlayerData.music = (PlayerData.music == 1) ? 0 : 1;
	}

	public override void Close ()
	{
		// Preferences changed by the toggles are written out however the dialog closes.
		PlayerData.Save ();
		base.Close ();
	}

	void HandleSoundsOnClick (ButtonSwitcher obj)
	{
		// The sound flag is flipped in SoundClipWrap and mirrored in PlayerData.sound. It takes
		// effect by enabling or disabling the scene's AudioListener.
		bool enabled = SoundClipWrap.enableSounds = !SoundClipWrap.enableSounds;
		PlayerData.sound = enabled ? 1 : 0;
		Finder.Find<AudioListener>().enabled = enabled;
	}

	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();
		sounds.state = PlayerData.sound == 1;
		music.state = PlayerData.music == 1;
		// The push toggle mirrors the notification manager itself, since nothing in PlayerData
		// records it.
		pushes.state = NotificationManager.Enabled;
	}
}
