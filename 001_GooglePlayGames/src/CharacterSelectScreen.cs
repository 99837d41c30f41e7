/*
 * Runs the character selection screen. Swipes step the roulette to the next or previous character,
 * play a sound and replay the curve animations. The button selects the character under the
 * roulette, or buys it first. While the view is shown, Update refreshes the indicators, price and
 * name from the CharacterManager for the roulette's current index. Appearing disables the main
 * camera, turns the roulette to the selected character, shows the roulette root and raises a
 * ShopOpened analytics event. Disappearing re-enables the camera and hides the root.
 */
using UnityEngine;

public class CharacterSelectScreen : UIController
{
    public CharacterRoulete roulette;
    public CharacterSwipeInput input;
    public UIButton selectOrPurchaseButton;
    public UIIndicator purchasedIndicator;
    public UIIndicator selectedIndicator;
    public UIText price;
    public UIText charName;
    public GameObject characterRouleteRoot;
    public SoundClipWrap sound;
    public  CurveAnimation[] animations;
	
	void Start ()
	{
	    input.onNext += (() =>
	    {
            if (sound)
            {
                sound.Play();
            }
	        roulette.Next();
	        foreach (var curveAnimation in animations)
	        {
	            curveAnimation.Play(false);
	        }
	    });	
        input.onPrev += (() =>
	    {
	        if (sound)
	        {
	            sound.Play();
	        }
	        roulette.Previous();
	        foreach (var curveAnimation in animations)
	        {
	            curveAnimation.Play(false);
	        }
	    });

        selectOrPurchaseButton.onClicked += HandleonClicked;
	}

    /// <summary>
    /// Buying goes through the shop item, whose money.Spend runs the purchase callback. SetSelected
    /// runs right after Purchase returns, so it changes the selection only if the character is
    /// already marked purchased by then.
    /// </summary>
    void HandleonClicked(UIButton obj)
    {
        var manager = CharacterManager.Find();
        
        if(manager.characters[roulette.currentIndex].purchased)
        {
            manager.SetSelected(roulette.currentIndex);
        }
        else
        {
            manager.characters[roulette.currentIndex].shopItem.Purchase();
            manager.SetSelected(roulette.currentIndex);
            
        }
    }


    void Update()
	{
        var manager = CharacterManager.Find();
	    if (view.show)
	    {
            // State 1 means the character under the roulette is purchased or selected, and 0 means
            // it is not.
            purchasedIndicator.SetState(manager.characters[roulette.currentIndex].purchased == true ? 1 : 0);
            selectedIndicator.SetState(manager.selectedCharacter == roulette.currentIndex ? 1 : 0);
            price.text = manager.characters[roulette.currentIndex].shopItem.money.GetAmount().ToString();
            charName.text = manager.characters[roulette.currentIndex].shopItem.itemName;
	    }
        // The back button returns to the MissionSelect state of the root controller.
        if (UIStatesController.IsBackButton(view))
        {
            (rootControler as UIStatesController).Show("MissionSelect");
        }
    }

    public override void ViewDidAppear()
    {
        GameObject.FindGameObjectWithTag("MainCamera").camera.enabled = false;
        var manager = CharacterManager.Find();
        roulette.SetTarget(manager.selectedCharacter);
        roulette.SetTarget(roulette.currentIndex);
        characterRouleteRoot.SetActive(true);
        EventDispatcher.CallEvent(AnalitycsEvents.ShopOpened.ToString(), new System.Collections.Generic.Dictionary<string, string> { { "source", (rootControler as UIStatesController).lastState }, { "type", "CharacterSelect" } });
        base.ViewDidAppear();
    }

    public override void ViewDidDisappear()
    {
        GameObject.FindGameObjectWithTag("MainCamera").camera.enabled = true;
        characterRouleteRoot.SetActive(false);
        base.ViewDidDisappear();
    }
}
