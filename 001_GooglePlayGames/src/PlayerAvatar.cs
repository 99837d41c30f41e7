using UnityEngine;

public class PlayerAvatar : MonoBehaviour
{
    public Renderer playerAvatar;

    Texture blank;

    private void Awake()
    {
        blank = playerAvatar.material.mainTexture;
        EventDispatcher.RegisterEvent(SocialManager.FRIENDS_LOADED, this, e => OnEnable());
        EventDispatcher.RegisterEvent(SocialManager.LOGGED_OUT, this, e => playerAvatar.material.mainTexture = blank);
    }

    private void OnEnable()
    {
        // Only a signed-in session with a token replaces the texture; a logout puts the material's
        // own texture back.
        if (SocialManager.IsLoggedIn())
            playerAvatar.material.mainTexture = SocialManager.picture;
    }
}
