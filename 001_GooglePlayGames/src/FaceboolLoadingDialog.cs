/*
 * Waiting dialog shown while social friends load. It closes after timeout seconds or when the
 * social manager reports a failure. When the friends-loaded event arrives, it closes and opens the
 * success dialog.
 */
using UnityEngine;

public class FaceboolLoadingDialog : UIDialog
{
	/// <summary>
	/// Stops Update from closing the dialog again after it has closed; ViewDidAppear resets it.
	/// </summary>
	private bool closed = false;
    public float timeout = 10f;

	protected override void Start()
	{
		EventDispatcher.RegisterEvent("Social.LoadedFriends", this, OnFriendsLoaded);
	}

	private void OnFriendsLoaded(object sender)
	{
		Close();
		(rootControler as UIStatesController).Show("FBSuccessLogin", true);
	}

    public override void ViewDidAppear()
    {
		closed = false;
        base.ViewDidAppear();
        Timer.Create(timeout, false).onTimeUp += (timer) =>
        {
            timer.Remove();
            Close();
        };
    }
	
	public override void Close()
	{
		closed = true;
		base.Close();
	}

	private void Update()
	{
		if (view.show && !closed && SocialManager.isFailedToLoad)
		{
			Debug.Log("FB_Social: failed");
			Close();
		}
	}
}
