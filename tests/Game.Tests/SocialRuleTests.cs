using System.Collections.Generic;
using System.Linq;
using Facebook;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the social jobs rest on: the highscore merge, requests and their answers, logins that fail.
/// </summary>
public class SocialRuleTests
{
    static Mission mission
    {
        get { return Scenes.missionManager.missions[0]; }
    }

    static long ServerScore()
    {
        return (long)((Dictionary<string, object>)SocialTests.Record(Graph.MeId)["Highscores"])[mission.identifier];
    }

    [Fact]
    public void TheHighscoreMergeKeepsTheLargerScoreEachWay()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            mission.highscores = 300;
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            ParseObject record = SocialTests.Record(Graph.MeId);
            record["Highscores"] = Scenes.missionManager.missions.ToDictionary(m => m.identifier, m => 800);
            record.SaveAsync();
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            Assert.Equal(800, mission.highscores);
            mission.highscores = 900;
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            Assert.Equal(900, ServerScore());
        }
    }

    [Fact]
    public void RequestsRoundTripThroughJsonAndAreAnsweredByType()
    {
        Request challenge = Request.FromString(new Request { type = Request.TYPE_MISSION_CHELLENGE, senderID = SocialTests.Sam, senderName = "Sam", reciever = "x", additionalData = "2" }.ToString());
        Assert.Equal(new object[] { 3, "Sam", SocialTests.Sam, "2", "" }, new object[] { challenge.type, challenge.senderName, challenge.senderID, challenge.additionalData, challenge.reciever });
        Assert.Null(Request.FormAnswer(challenge));
        Assert.Null(Request.FormAnswer(new Request { type = Request.TYPE_GIFT_LIFE }));
        Request answer = Request.FormAnswer(new Request { type = Request.TYPE_ASK_LIFE, senderID = SocialTests.Sam });
        Assert.Equal(Request.TYPE_GIFT_LIFE, answer.type);
        Assert.Equal(SocialTests.Sam, answer.reciever);
        Assert.Equal(Request.TYPE_NOTIFY, Request.FormAnswer(new Request()).type);
    }

    [Fact]
    public void EqualRequestsShowOnceAndAreTakenTogether()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            Engine.Run(() =>
            {
                ParseServer.Find().SyncMyHighscores();
                foreach (int type in new[] { Request.TYPE_ASK_LIFE, Request.TYPE_MISSION_CHELLENGE, Request.TYPE_ASK_LIFE })
                {
                    ParseServer.Find().SendRequest(new[] { Graph.MeId }, new Request { type = type, senderID = SocialTests.Sam, senderName = "Sam", additionalData = "0" }.ToString());
                }
                RequestManager.Find().GetRequests();
                Assert.Equal(2, RequestManager.Find().count);
                RequestManager.Find().ResponceRequests(new[] { 0 });
            });
            Assert.Equal(Request.TYPE_MISSION_CHELLENGE, SocialTests.Mailbox(Graph.MeId)[0].type);
            Assert.Single(SocialTests.Mailbox(Graph.MeId));
            Assert.Single(SocialTests.Mailbox(SocialTests.Sam));
            Assert.Single(RequestManager.Find().requests);
        }
    }

    [Fact]
    public void ACancelledOrFailedLoginLeavesThePlayerLoggedOut()
    {
        using (Run run = SocialTests.Started())
        {
            List<string> events = new List<string>();
            foreach (AnalitycsEvents e in new[] { AnalitycsEvents.SocialLoginCanceled, AnalitycsEvents.SocialLoginFailed })
            {
                EventDispatcher.RegisterEvent(e.ToString(), this, o => events.Add(e.ToString()));
            }
            try
            {
                FB.cancelLogin = true;
                Assert.Contains("state CubeSelect\n", run.Do("tap Connect", "wait 0.5", "screen").Replace("\r", ""));
                FB.loginError = "(#190) Error validating access token";
                string screen = run.Do("tap Connect", "wait 0.5", "screen");
                Assert.Contains("facebook: logged out", screen);
                Assert.Contains("button Connect", screen);
                Assert.Equal(new[] { "SocialLoginCanceled", "SocialLoginFailed" }, events);
            }
            finally
            {
                FB.cancelLogin = false;
                FB.loginError = null;
            }
        }
    }

    [Fact]
    public void TheLeaderboardLeavesOutPlayersToWhomTheMissionIsLocked()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            SocialManager.friends[SocialTests.Kim].highscores[mission.identifier] = -1;
            mission.highscores = -1;
            LeaderboardInfo only = Assert.Single(Leaderboards.Find().GenerateLeaderboard(mission));
            Assert.Equal("Sam", only.name);
        }
    }
}
