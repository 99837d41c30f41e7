using UnityEngine;

/// <summary>
/// UI dialog - class, showed up as window with frame
/// </summary>
public class UIDialog : UIAnimatedController
{
	/// <summary>
	/// Button, closes dialog on click
	/// </summary>
	public UIButton close;

	/// <summary>
	/// Empty default handlers let the events be raised without a null check.
	/// </summary>
	public event System.Action<UIController> onAppear = delegate(UIController a) {
	};
	public event System.Action<UIController> onDisappear = delegate(UIController a) {
	};
	/// <summary>
	/// The dynamic state of the dialog in UIStatesController
	/// </summary>
	public string dialogStateName;

	/// <summary>
	/// Occurs on close of any dialog.
	/// </summary>
	public static event System.Action<UIDialog> onClose = delegate(UIDialog a) {
	};
	/// <summary>
	/// Occurs after dialog is closed.
	/// </summary>
	public static event System.Action<UIDialog> onWasClosed = delegate(UIDialog a) {
	};

	protected virtual void Start ()
	{
		if (close) {
			close.onClicked += HandleCloseOnClicked;
		}
	}

	/// <summary>
	/// Handles the close on clicked.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	void HandleCloseOnClicked (UIButton obj)
	{
		Close ();
	}

	public override void ViewDidAppear ()
	{
		onAppear (this);
		base.ViewDidAppear ();
	}

	public override void ViewDidDisappear ()
	{
		onDisappear (this);
		base.ViewDidDisappear ();
	}
	/// <summary>
	/// Performs close of dialog
	/// </summary>
	public virtual void Close ()
	{
		Debug.Log ("Closing dialog " + name);
		//close all dialogs event
		onClose (this);
		UIStatesController statesController = rootControler as UIStatesController;
		//close this specific dialog
		statesController.Hide (dialogStateName, true);
		onWasClosed (this);
	}
	/// <summary>
	/// Shows the dialog.
	/// </summary>
	public void Show ()
	{
		(rootControler as UIStatesController).Show (dialogStateName, true);
	}

	void Update ()
	{
		// The back button closes only dialogs that have a close button.
		if (UIStatesController.IsBackButton (view)) {
			if (close) {
				Close ();
			}
		}
	}
}
