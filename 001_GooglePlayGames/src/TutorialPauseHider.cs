using UnityEngine;

/// <summary>
/// This class hide the gameobject while the tutorial is running. It's affect on HUD
/// </summary>
public class TutorialPauseHider : MonoBehaviour {
	// Use this for initialization
	void Start () {
        EventDispatcher.RegisterEvent("onTutorialPlay", this, OnPlay);
        EventDispatcher.RegisterEvent("onTutorialStop", this, OnStop);	
	}

    void OnPlay(object sender)
    {
        gameObject.SetActive(false);
    }

    void OnStop(object sender)
    {
        // Checks the object first because the stop event can fire after it has been destroyed.
        if(gameObject)
            gameObject.SetActive(true);

    }
}
