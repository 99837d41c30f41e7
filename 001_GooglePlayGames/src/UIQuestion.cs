/*
 * Yes/no dialog. Agreeing or closing stores the answer in the static lastResponce and raises the
 * static onCloseEx with it.
 */
using UnityEngine;

public class UIQuestion : UIDialog {

	public static string text;
	public static string nextScreen;
	public static string lastScreen;

	public static bool lastResponce = false;
	
	public UIText label;
	public UIButton agreeButton;
	public static event System.Action<UIQuestion, bool> onCloseEx = delegate(UIQuestion a, bool b) {
	
	};

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		// The close button already runs Close through UIDialog.Start. This second handler,
		// registered after it, records the answer as no.
		close.onClicked += HandleCloseonClicked;
		agreeButton.onClicked += HandleAgreeButtonOnClicked;			
	}

	void HandleCloseonClicked (UIButton obj)
	{
		lastResponce = false;
		onCloseEx (this, false);
	}

	void Update ()
	{
		// The back key answers no, as the close button does.
		if (UIStatesController.IsBackButton (view)) {
			// Close runs first here, then the no answer is raised, matching the order the close
			// button's handlers run.
			Close ();
			HandleCloseonClicked (close);
		}
	}

	void HandleAgreeButtonOnClicked (UIButton obj)
	{
		lastResponce = true;
		onCloseEx (this, true);
		Close ();
	}
	
	/// <summary>
	/// This empty override skips UIDialog.ViewDidAppear, so onAppear is not raised when the
	/// question shows.
	/// </summary>
	public override void ViewDidAppear ()
	{
	}
}
