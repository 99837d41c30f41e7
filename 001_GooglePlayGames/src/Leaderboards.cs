using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The friends' leaderboard of a mission: the player and the friends who have a score there, best first.
/// </summary>
public class Leaderboards : MonoBehaviour
{
    public static Leaderboards Find()
    {
        return Finder.Find<Leaderboards>();
    }

    void Start()
    {
        // Friends' scores are fetched from the server whenever the friends list has loaded.
        EventDispatcher.RegisterEvent(SocialManager.FRIENDS_LOADED, this, e => LoadScores());
        LoadScores();
    }

    void LoadScores()
    {
        if (SocialManager.friends != null)
            ParseServer.Find().LoadFriendsScores();
    }

    public IEnumerable<LeaderboardInfo> GenerateLeaderboard(Mission mission)
    {
        List<LeaderboardInfo> list = new List<LeaderboardInfo>();
        list.Add(new LeaderboardInfo { name = SocialManager.name, highscore = mission.highscores, photo = SocialManager.picture, isMine = true, id = SocialManager.socialUser });
        if (SocialManager.friends != null)
        {
            foreach (FriendInfo friend in SocialManager.friends.Values)
            {
                int score;
                if (friend.highscores != null && friend.highscores.TryGetValue(mission.identifier, out score))
                    list.Add(new LeaderboardInfo { name = friend.name, highscore = score, photo = friend.photo, id = friend.socialID });
            }
        }
        // A negative score marks a mission not yet open to that player.
        return list.Where(e => e.highscore >= 0).OrderByDescending(e => e.highscore).ToList();
    }
}
