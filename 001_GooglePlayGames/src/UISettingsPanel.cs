/*
 * Sound toggle. At Awake the saved setting (1 on, 0 off) enables the audio listener. Each click
 * flips the listener, mirrors it into SoundClipWrap, stores and saves the new value, and updates
 * the indicator.
 */
using UnityEngine;

public class UISettingsPanel : UIController {

	public UIButton soundButton;
	public UIIndicator soundState;

	private AudioListener listener;

	void Awake () {
		SubscribeToEvents();
		listener = Finder.Find<AudioListener>();
		listener.enabled = PlayerData.sound == 1;
		soundState.SetState(PlayerData.sound);
	}

	void OnDestroy () {
		UnsubscribeFromEvents();
	}

	void SubscribeToEvents () {
		soundButton.onClicked += HandleSoundButtononClicked;
	}

	void HandleSoundButtononClicked (UIButton obj)
	{
		listener.enabled = !listener.enabled;
		SoundClipWrap.enableSounds = listener.enabled;
		soundState.SetState(PlayerData.sound = listener.enabled ? 1 : 0);
		PlayerData.Save();
	}

	void UnsubscribeFromEvents () {
		soundButton.onClicked -= HandleSoundButtononClicked;
	}

	public override void ViewDidAppear ()
	{
		soundState.SetState(listener.enabled ? 1 : 0);
	}
}
