/*
 * Checks the social rules against the fake Facebook graph and Parse server. The rules covered are
 * merging highscores between the device and the server, reading Open Graph score posts, caching
 * friends' scores, building and answering requests, and folding duplicate requests into one. It
 * also checks logouts, failed photos and cancelled logins. Most tests start from
 * SocialTests.LoggedIn or Started, which clear the opening prompts and seed server records for the
 * two friends. They then call the server and social managers inside Engine.Run and assert on what
 * SocialTests.Record and Mailbox read back. Mission 0, reached through the mission property, is
 * the one most checks read and write.
 */
using System.Collections.Generic;
using System.IO;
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
    /// <summary>
    /// A getter evaluated on each access, so it follows whichever mission manager Scenes holds at
    /// that moment rather than one captured earlier.
    /// </summary>
    static Mission mission
    {
        get { return Scenes.missionManager.missions[0]; }
    }

    /// <summary>
    /// The unboxing cast needs the stored value to be a boxed long; a boxed int there would throw
    /// InvalidCastException.
    /// </summary>
    static long ServerScore()
    {
        return (long)((Dictionary<string, object>)SocialTests.Record(Graph.MeId)["Highscores"])[mission.identifier];
    }

    /// <summary>
    /// Each sync keeps the larger score per mission. A local 300 against a server 800 ends at 800
    /// locally, then a local 900 against the server's 800 raises the server to 900.
    /// </summary>
    [Fact]
    public void TheHighscoreMergeKeepsTheLargerScoreEachWay()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            mission.highscores = 300;
            // This sync puts this player's record on the server, which the following lines read
            // and overwrite.
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            ParseObject record = SocialTests.Record(Graph.MeId);
            // Every mission is set to 800 on the server, above the local 300.
            record["Highscores"] = Scenes.missionManager.missions.ToDictionary(m => m.identifier, m => 800);
            record.SaveAsync();
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            Assert.Equal(800, mission.highscores);
            mission.highscores = 900;
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            Assert.Equal(900, ServerScore());
        }
    }

    // A record from before the game had its later missions: the merge adds them and goes on.
    [Fact]
    public void TheHighscoreMergeAddsTheMissionsARecordLacks()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            ParseObject record = SocialTests.Record(Graph.MeId);
            // Only mission 0 is in the dictionary, so the merge meets missions that have no server
            // entry.
            record["Highscores"] = new Dictionary<string, int> { { mission.identifier, 800 } };
            record.SaveAsync();
            Scenes.missionManager.missions[1].highscores = 200;
            bool done = false;
            // The callback flag shows the merge runs to its end instead of stopping at the missing
            // keys.
            Engine.Run(() => ParseServer.Find().SyncMyHighscores(() => done = true));
            Assert.True(done);
            Assert.Equal(800, mission.highscores);
            // Mission 1's local 200 has been written to the server and reads back as a long.
            Assert.Equal(200L, ((Dictionary<string, object>)SocialTests.Record(Graph.MeId)["Highscores"])[Scenes.missionManager.missions[1].identifier]);
        }
    }

    // The Open Graph scores posted by an older game lack the later missions.
    [Fact]
    public void OpenGraphScoresWithoutAMissionStillRaiseTheOthers()
    {
        // A unique prefs path per test; the fake graph's data sits beside it under the same name
        // with a .facebook.json extension.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
        // The posted description carries only a Mission1 score of 700, so mission 0 has no entry
        // to read.
        File.WriteAllText(Path.ChangeExtension(prefs, ".facebook.json"), "{\"objects\":[{\"id\":\"700000000000001\",\"from\":\"100000000000000\",\"type\":\"cube_runner:scoredata\",\"description\":\"{\\\"Mission1\\\":700}\",\"profile_id\":\"100000000000000\"}]}");
        using (Run run = SocialTests.LoggedIn(new Run(prefs)))
        {
            SocialManager.GetHighscores("me");
            // The wait lets the asynchronous score reply arrive before the assertion.
            run.Do("wait 0.1");
            Assert.Equal(700, Scenes.missionManager.missions[1].highscores);
        }
    }

    [Fact]
    public void TheFriendsScoresCacheIsReadBack()
    {
        using (Run run = new Run())
        {
            // A plain Run is enough here, since the cache is written and read without any login.
            FriendsScores.highscores[SocialTests.Sam] = new Dictionary<string, int> { { mission.identifier, 600 } };
            FriendsScores.Save();
            // Setting the dictionary to null makes Load rebuild it from storage instead of leaving
            // the old object in place.
            FriendsScores.highscores = null;
            FriendsScores.Load();
            Assert.Equal(600, FriendsScores.highscores[SocialTests.Sam][mission.identifier]);
        }
    }

    /// <summary>
    /// The string form carries type, sender name, sender id and extra data, while the receiver
    /// comes back empty. FormAnswer gives no answer to a challenge or a gift, a gift back to the
    /// sender for an ask, and a notify for a request with no fields set.
    /// </summary>
    [Fact]
    public void RequestsRoundTripThroughJsonAndAreAnsweredByType()
    {
        Request challenge = Request.FromString(new Request { type = Request.TYPE_MISSION_CHELLENGE, senderID = SocialTests.Sam, senderName = "Sam", reciever = "x", additionalData = "2" }.ToString());
        // The challenge type is expected to be 3, and the receiver "x" set above does not survive
        // the round trip.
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
                // The sync gives this player a server record before the requests are sent to it.
                ParseServer.Find().SyncMyHighscores();
                foreach (int type in new[] { Request.TYPE_ASK_LIFE, Request.TYPE_MISSION_CHELLENGE, Request.TYPE_ASK_LIFE })
                {
                    // All three share the same sender and extra data "0", so the two asks are
                    // equal in every field.
                    ParseServer.Find().SendRequest(new[] { Graph.MeId }, new Request { type = type, senderID = SocialTests.Sam, senderName = "Sam", additionalData = "0" }.ToString());
                }
                RequestManager.Find().GetRequests();
                // The two equal asks show as one entry, so three requests count 2.
                Assert.Equal(2, RequestManager.Find().count);
                // Entry 0 is the folded ask. Answering it removes both copies from this player's
                // mailbox, leaving only the challenge, and sends Sam a single answer.
                RequestManager.Find().ResponceRequests(new[] { 0 });
            });
            Assert.Equal(Request.TYPE_MISSION_CHELLENGE, SocialTests.Mailbox(Graph.MeId)[0].type);
            Assert.Single(SocialTests.Mailbox(Graph.MeId));
            Assert.Single(SocialTests.Mailbox(SocialTests.Sam));
            Assert.Single(RequestManager.Find().requests);
        }
    }

    // A user with no record, or a record posted without a mailbox, has no requests and can be sent one.
    [Fact]
    public void AMissingMailboxIsAnEmptyOne()
    {
        using (Run run = SocialTests.LoggedIn())
        {
            List<string[]> answers = new List<string[]>();
            Engine.Run(() =>
            {
                ParseServer.Find().GetRequests(Graph.MeId, answers.Add);
                ParseServer.Find().PostMyScores();
                ParseServer.Find().GetRequests(Graph.MeId, answers.Add);
                ParseServer.Find().SendRequest(new[] { Graph.MeId }, new Request { type = Request.TYPE_GIFT_LIFE, senderID = SocialTests.Sam, senderName = "Sam" }.ToString());
            });
            // Both reads answer with an empty array: the one before any record and the one after a
            // post that leaves the record without a mailbox.
            Assert.Equal(2, answers.Count(a => a.Length == 0));
            Assert.Equal(Request.TYPE_GIFT_LIFE, SocialTests.Mailbox(Graph.MeId).Single().type);
        }
    }

    [Fact]
    public void ALogoutBeforeTheFriendsAreLoadedIsSaved()
    {
        using (Run run = SocialTests.Started())
        {
            SocialManager.LoginTo(SocialNetworks.Facebook, null);
            // The short wait ends after login but before the friends arrive, which the null check
            // below confirms.
            run.Do("wait 0.01");
            Assert.True(SocialManager.IsLoggedIn());
            Assert.Null(SocialManager.friends);
            Engine.Run(SocialManager.LogoutCurrent);
            // 0 is the value expected after logout; the -1 default would only come back if the key
            // had not been written at all.
            Assert.Equal(0, PlayerPrefs.GetInt("SocialNetwork", -1));
        }
    }

    // Kim leaves the graph while the friends' photos load: her photo fails, the loading still ends.
    [Fact]
    public void AFailedFriendsPhotoStillEndsTheLoading()
    {
        using (Run run = SocialTests.Started())
        {
            bool loaded = false;
            // Registered before login so the FRIENDS_LOADED event cannot fire unseen.
            EventDispatcher.RegisterEvent(SocialManager.FRIENDS_LOADED, this, o => loaded = true);
            SocialManager.LoginTo(SocialNetworks.Facebook, null);
            while (SocialManager.friends == null)
            {
                run.Do("wait 0.01");
            }
            // Renaming the id in the fake graph leaves Kim's photo request with no one to find.
            Graph.people.First(p => (string)p["id"] == SocialTests.Kim)["id"] = "gone";
            run.Do("wait 0.1");
            Assert.True(loaded);
            Assert.Null(SocialManager.friends[SocialTests.Kim].photo);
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
                // With the login cancelled, the game stays on the CubeSelect state.
                FB.cancelLogin = true;
                Assert.Contains("state CubeSelect\n", run.Do("tap Connect", "wait 0.5", "screen").Replace("\r", ""));
                // A token error on the next attempt leaves the screen logged out with the Connect
                // button shown again.
                FB.loginError = "(#190) Error validating access token";
                string screen = run.Do("tap Connect", "wait 0.5", "screen");
                Assert.Contains("facebook: logged out", screen);
                Assert.Contains("button Connect", screen);
                // Each outcome raises its own analytics event once, cancel first and failure
                // second.
                Assert.Equal(new[] { "SocialLoginCanceled", "SocialLoginFailed" }, events);
            }
            finally
            {
                // The flags are static, so they are reset even when an assertion fails; otherwise
                // later logins would still cancel or fail.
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
            // -1 marks the mission as locked for a player; with Kim and this player both at -1,
            // only Sam is left on the board.
            SocialManager.friends[SocialTests.Kim].highscores[mission.identifier] = -1;
            mission.highscores = -1;
            LeaderboardInfo only = Assert.Single(Leaderboards.Find().GenerateLeaderboard(mission));
            Assert.Equal("Sam", only.name);
        }
    }
}
