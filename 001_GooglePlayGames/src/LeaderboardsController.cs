using UnityEngine;
using System.Linq;

/// <summary>
/// Shows a mission's leaderboard in its rows, refreshed when the friends' scores come in.
/// </summary>
public class LeaderboardsController : MonoBehaviour
{
    public UserView[] rows;

    Mission mission;

    void Start()
    {
        ParseServer.Find().onFriendsLoaded += Refresh;
    }

    public void Initialize(Mission mission)
    {
        this.mission = mission;
        Refresh();
    }

    void Refresh()
    {
        if (!mission)
            return;
        var leaders = Leaderboards.Find().GenerateLeaderboard(mission).ToList();
        for (int i = 0; i < rows.Length; i++)
        {
            UserView row = rows[i];
            row.gameObject.SetActive(i < leaders.Count);
            if (i < leaders.Count)
            {
                LeaderboardInfo info = leaders[i];
                row.id = info.id;
                row.number.text = (i + 1).ToString();
                row.nameLabel.text = info.name;
                row.score.text = info.highscore.ToString();
                row.photo.material.mainTexture = info.photo;
                row.mineFlag.show = info.isMine;
                // A friend can be challenged once each time the leaderboard is shown.
                row.challenge.show = !info.isMine;
            }
        }
    }
}
