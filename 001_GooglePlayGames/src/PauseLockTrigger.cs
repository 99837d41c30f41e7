using UnityEngine;

public class PauseLockTrigger : TriggerListener
{
	#region Unity Methods

    public override void OnEnter(Trigger hittingTrigger, GameObject objectHit)
    {
    	HUD.Find().pauseButton.disable = true;
		
		base.OnEnter(hittingTrigger, objectHit);
    }
	
	/// <summary>
	/// The pause button is unlocked on every disable, even without an entry.
	/// </summary>
	private void OnDisable()
	{
		// At quit the HUD may be gone before the pad.
		if (HUD.Find())
			HUD.Find().pauseButton.disable = false;
	}

    #endregion
}
