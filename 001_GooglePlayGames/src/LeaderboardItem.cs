/*
 * LeaderboardItem fills one row's name, score and optional avatar. LeaderboardInfo is a plain
 * record of one entry, which Duplicate copies field by field, sharing the same photo texture
 * reference.
 */
using UnityEngine;

public class LeaderboardItem : MonoBehaviour {
    public UIText player;
    public UIText score;
    public Renderer avatar;


    public void SetData(string name, string highscore, Texture2D photo = null)
    {
        player.text = name;
        score.text = highscore;
        // A null or destroyed texture hides the avatar renderer instead of leaving an earlier
        // photo visible.
        if (photo)
        {
            avatar.gameObject.SetActive(true);
            avatar.material.mainTexture = photo;
        }
        else
        {
            avatar.gameObject.SetActive(false);
        }
    }

}

public class LeaderboardInfo
{
    public string name;
    public int highscore;
    public Texture2D photo;
    public bool isMine;
    public string id;
    public LeaderboardInfo Duplicate()
    {
        return new LeaderboardInfo()
        {
            name = name,
            highscore = highscore,
            photo = photo,
            isMine = isMine,
            id = id
        };
    }
}
