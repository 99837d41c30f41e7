using UnityEngine;

public class PlayerAvatar : MonoBehaviour
{
    public Renderer playerAvatar;

    private void OnEnable()
    {
        // Only a signed-in session with a token replaces the texture, so a logged-out avatar keeps
        // whatever material it had.
        if (SocialManager.IsLoggedIn())
            playerAvatar.material.mainTexture = SocialManager.picture;
    }
}
