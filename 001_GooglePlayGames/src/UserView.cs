/*
 * Displays one user row. A click on the challenge button, when a RequestManager exists and
 * challenge is shown, hides challenge and sends a highscore challenge to this id for the current
 * mission.
 */
using UnityEngine;
public class UserView : MonoBehaviour {
    public string id;
    public UIText nameLabel;
    public UIText score;
    public UIElement challenge;
    public Renderer photo;
    public UIElement mineFlag;
    public UIText number;

    public UIButton chellengeButton;

    void Start()
    {
        chellengeButton.onClicked += ChellengeButtonOnOnClicked;
    }

    private void ChellengeButtonOnOnClicked(UIButton uiButton)
    {
        if (RequestManager.Find() && challenge.show)
        {
            // Hiding challenge first makes later clicks fail the check, so they send no further
            // requests.
            challenge.show = false;
            RequestManager.Find().ChallengeHighscores(Finder.Find<MissionManager>().currentMissionID, id);    
        }
        
    }
}
