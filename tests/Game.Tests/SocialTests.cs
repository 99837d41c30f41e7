using System.Collections.Generic;
using System.Linq;
using Facebook;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The social layer and the server (jobs J1-J9, K1-K4) and the resumed run (R3) through the Player's scenes.
/// </summary>
public class SocialTests
{
    internal const string Sam = "100000000000001";
    internal const string Kim = "100000000000002";

    internal static Run Started(Run run = null)
    {
        run = run ?? new Run();
        run.Do("wait 0.5", "tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5");
        return run;
    }

    internal static Run LoggedIn()
    {
        Run run = Started();
        run.Do("tap Connect", "wait 0.5", "tap FacebookOk", "wait 0.5");
        Assert.True(SocialManager.IsLoggedIn());
        return run;
    }

    internal static ParseObject Record(string user)
    {
        return ParseObject.GetQuery("FB").WhereEqualTo("UserID", user).FirstOrDefaultAsync().Result;
    }

    internal static List<Request> Mailbox(string user)
    {
        return ((List<object>)Record(user)["Messages"]).Select(m => Request.FromString((string)m)).ToList();
    }

    static Mission mission
    {
        get { return Scenes.missionManager.missions[0]; }
    }

    [Fact]
    public void LoginFromTheMainMenuLoadsTheProfileAndTheFriendsWithPhotos()
    {
        using (Run run = Started())
        {
            Assert.Contains("facebook: logged out", run.Do("screen"));
            string screen = run.Do("tap Connect", "screen");
            Assert.Contains("Closing dialog FacebookLoading", screen);
            Assert.Contains("state CubeSelect + FBSuccessLogin", screen);
            Assert.Contains("facebook: Alex (100000000000000), friends Sam (photo), Kim (photo)\n", screen.Replace("\r", ""));
            Assert.DoesNotContain("button Connect", run.Do("tap FacebookOk", "wait 0.5", "screen"));
        }
    }

    [Fact]
    public void TheSessionIsRestoredSilentlyAtTheNextLaunch()
    {
        string prefs;
        using (Run first = LoggedIn())
        {
            prefs = first.prefs;
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            string screen = second.Do("wait 1", "screen");
            Assert.Contains("facebook: Alex (100000000000000), friends Sam (photo), Kim (photo)", screen);
            Assert.DoesNotContain("button Connect", screen);
            Assert.Same(SocialManager.picture, Object.FindObjectsOfType<PlayerAvatar>()[0].playerAvatar.material.mainTexture);
        }
    }

    [Fact]
    public void LogoutFromTheSettingsClearsTheProfile()
    {
        using (Run run = LoggedIn())
        {
            Scenes.ui.Show("Settings", true);
            Assert.Contains("text Lable: Log out of Facebook", run.Do("wait 0.5", "screen"));
            string screen = run.Do("tap Facebook", "wait 0.5", "screen");
            Assert.Contains("facebook: logged out", screen);
            Assert.Contains("button Connect", screen);
            Assert.Empty(SocialManager.friends);
            Assert.Equal(0, PlayerPrefs.GetInt("SocialNetwork", -1));
        }
    }

    [Fact]
    public void TheMissionLeaderboardListsTheFriendsScoresBestFirst()
    {
        using (Run run = LoggedIn())
        {
            Scenes.missionManager.StartAvailable();
            mission.highscores = 450;
            string screen = run.Do("tap MissionsButton", "wait 0.5", "screen");
            Assert.Contains("text Row1Name: Sam\ntext Row1Score: 600\n", screen.Replace("\r", ""));
            Assert.Contains("text Row2Name: Alex\ntext Row2Score: 450\ntext Row2Mine: you\n", screen.Replace("\r", ""));
            Assert.Contains("text Row3Name: Kim", screen);
            Assert.DoesNotContain("Row4", screen);
            Assert.DoesNotContain("Row2Challenge", screen);
            Assert.Same(SocialManager.friends[Sam].photo, Object.FindObjectsOfType<UserView>().First(v => v.name == "Row1").photo.material.mainTexture);
        }
    }

    [Fact]
    public void AChallengedFriendGetsItInTheirMailboxOnce()
    {
        using (Run run = LoggedIn())
        {
            Scenes.missionManager.StartAvailable();
            mission.highscores = 450;
            run.Do("tap MissionsButton", "wait 0.5", "tap Row3Challenge", "wait 0.5");
            Assert.Contains("no visible Row3Challenge", run.Do("tap Row3Challenge", "wait 0.5"));
            Request challenge = Mailbox(Kim).Single();
            Assert.Equal(Request.TYPE_MISSION_CHELLENGE, challenge.type);
            Assert.Equal("Alex laughts on your score at 1 mission!", challenge.GetMessageText());
            Assert.Empty(Mailbox(Sam));
        }
    }

    [Fact]
    public void AskingForALifeReachesTheFriendsWhoPlay()
    {
        using (Run run = LoggedIn())
        {
            run.Do("tap LivesButton", "wait 0.5", "tap AskLife", "wait 0.5");
            foreach (string friend in new[] { Sam, Kim })
            {
                Assert.Equal("Alex ask you to send a life", Mailbox(friend).Single().GetMessageText());
            }
        }
    }

    [Fact]
    public void ReceivedRequestsAreListedAnsweredAndRemoved()
    {
        using (Run run = LoggedIn())
        {
            Engine.Run(() =>
            {
                ParseServer.Find().SyncMyHighscores();
                foreach (int type in new[] { Request.TYPE_ASK_LIFE, Request.TYPE_GIFT_LIFE })
                {
                    ParseServer.Find().SendRequest(new[] { Graph.MeId }, new Request { type = type, senderID = Sam, senderName = "Sam" }.ToString());
                }
                RequestManager.Find().GetRequests();
            });
            Assert.Contains("requests: Sam ask you to send a life | Sam gifts you a live", run.Do("screen"));
            LivesController.Find().lives = 2;
            Engine.Run(() => RequestManager.Find().ResponceRequests(new[] { 0, 1 }));
            Assert.Equal(3, LivesController.Find().lives);
            Assert.Equal(0, RequestManager.Find().count);
            Assert.Empty(Mailbox(Graph.MeId));
            Request answer = Mailbox(Sam).Single();
            Assert.Equal(Request.TYPE_GIFT_LIFE, answer.type);
            Assert.Equal(Graph.MeId, answer.senderID);
        }
    }

    [Fact]
    public void OpenGraphScoresArePostedAndReadBackIntoTheMissions()
    {
        using (Run run = LoggedIn())
        {
            mission.highscores = 700;
            SocialManager.SendMyHighscores();
            run.Do("wait 0.1");
            mission.highscores = 100;
            SocialManager.SendMyHighscores();
            run.Do("wait 0.1");
            mission.highscores = 50;
            SocialManager.GetHighscores("me");
            run.Do("wait 0.1");
            Assert.Equal(100, mission.highscores);
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void MyHighscoresAreSyncedWithTheServer()
    {
        using (Run run = LoggedIn())
        {
            mission.highscores = 400;
            Engine.Run(() => ParseServer.Find().SyncMyHighscores());
            Assert.Equal(400L, ((Dictionary<string, object>)Record(Graph.MeId)["Highscores"])["mission_1"]);
            Assert.Empty((List<object>)Record(Graph.MeId)["Messages"]);
        }
    }

    [Fact]
    public void ScoresAndStatisticsArePosted()
    {
        using (Run run = LoggedIn())
        {
            mission.highscores = 250;
            ParseServer.Find().PostMyScores();
            ParseServer.Find().PostStatisitc("{\"runs\":3}");
            Assert.Equal(250L, ((Dictionary<string, object>)Record(Graph.MeId)["Highscores"])["mission_1"]);
            Assert.Equal("{\"runs\":3}", ParseObject.GetQuery("Statistic").FirstAsync().Result["data"]);
        }
    }

    [Fact]
    public void AWebRequestCallsBackWithTheAnswerOrTheError()
    {
        using (Run run = Started())
        {
            List<string> got = new List<string>();
            WWWRequest.Create("https://nowhere.invalid/x", (r, www) => got.Add(www.error)).StartRequest();
            WWWRequest.Create("https://graph.facebook.com/me/objects/cube_runner:scoredata?access_token=x", (r, www) => got.Add(www.error)).StartRequest();
            run.Do("wait 0.1");
            Assert.Equal(new[] { "Could not resolve host: nowhere.invalid", "400 Bad Request: invalid OAuth access token" }, got);
            Assert.Equal(2, WWWRequest.Find().GetComponents<WWWRequest>().Length);
        }
    }

    static int HeroBlock()
    {
        return WorldEditor.Find().GetWorldBlockAtPoint(Hero.Find().movementState.block.position).indexInWorld;
    }

    static void WaitUntil(Run run, System.Func<bool> done)
    {
        for (float time = 0; time < 20 && !done(); time += 0.05f)
        {
            run.Do("wait 0.05");
        }
        Assert.True(done());
    }

    // The start position is kept once the hero has reached another block (jumping over the cube's edge).
    [Fact]
    public void ARunResumesWhereItWasLeft()
    {
        string prefs;
        float distance;
        using (Run first = WorldTests.StartRun())
        {
            prefs = first.prefs;
            HeroFaceJumpState faceJump = Scenes.heroStates.GetComponentInChildren<HeroFaceJumpState>();
            WaitUntil(first, () => HeroBlock() == 0 && faceJump.distanceFromEdge < 4);
            first.Do("swipe up");
            WaitUntil(first, () => HeroBlock() == 5 && Scenes.heroStates.activeState.name == "Run");
            first.Do("wait 0.5");
            distance = Hero.Find().movementState.distance;
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            Assert.Contains("hero: block 5 ", second.Do("wait 1", "screen"));
            Assert.Equal(distance, Hero.Find().movementState.distance, 0);
        }
    }
}
