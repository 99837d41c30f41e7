/*
 * Drives the social features end to end through the game's scenes on a fake Facebook graph and
 * Parse server. It covers login from the menu, silent session restore, logout, the mission
 * leaderboard, challenges, life requests, Open Graph and server score posts, and a run resumed
 * after quitting. Started and LoggedIn are shared with the other test classes: Started clears the
 * opening prompts and seeds server records for the two friend ids, and LoggedIn goes on through
 * the Connect dialog. Record and Mailbox read a user's server record and its decoded requests, so
 * tests check what reached the server, not only the screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The social layer (Facebook, friends, leaderboards, requests), the server and the resumed run through the Player's scenes.
/// </summary>
public class SocialTests
{
    /// <summary>
    /// Ids of the two seeded friends, matched against the graph's friends list and the server's
    /// records.
    /// </summary>
    internal const string Sam = "100000000000001";
    internal const string Kim = "100000000000002";

    // The friends' records on the server as their own devices left them: Sam's scores above Kim's.
    internal static Run Started(Run run = null)
    {
        // Callers may pass a run built from their own prefs file, or one already started; without
        // one a fresh Run is made.
        run = run ?? new Run();
        // Dismisses the two opening prompts, waiting for each to appear first.
        run.Do("wait 0.5", "tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5");
        // Only users without a record are seeded. LoggedIn(run) called after Started on the same
        // run therefore creates no duplicates, and records a test saved beforehand are kept.
        foreach (string friend in new[] { Sam, Kim }.Where(f => Record(f) == null))
        {
            ParseObject record = new ParseObject("FB");
            record["UserID"] = friend;
            // Sam gets 600 and Kim 300 in every mission, so Sam ranks above Kim on any friends
            // leaderboard.
            record["Highscores"] = Scenes.missionManager.missions.ToDictionary(m => m.identifier, m => friend == Sam ? 600 : 300);
            // An empty mailbox, so tests can count exactly what was sent.
            record["Messages"] = new string[0];
            record.SaveAsync();
        }
        return run;
    }

    internal static Run LoggedIn(Run run = null)
    {
        run = Started(run);
        run.Do("tap Connect", "wait 0.5", "tap FacebookOk", "wait 0.5");
        // Fails at once if the Connect dialog did not end logged in, before the calling test
        // relies on it.
        Assert.True(SocialManager.IsLoggedIn());
        return run;
    }

    internal static ParseObject Record(string user)
    {
        // Blocks on the query result; with no matching record the result is null.
        return ParseObject.GetQuery("FB").WhereEqualTo("UserID", user).FirstOrDefaultAsync().Result;
    }

    internal static List<Request> Mailbox(string user)
    {
        // The server hands the stored array back as a List<object> of strings, each decoded by
        // Request.FromString. The user must already have a record with a Messages field.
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
            Assert.Contains("button FacebookButton", run.Do("screen"));
            string screen = run.Do("tap FacebookButton", "screen");
            Assert.Contains("Closing dialog FacebookLoading", screen);
            Assert.Contains("state CubeSelect + FBSuccessLogin", screen);
            // Removing carriage returns lets the match on a trailing newline work whatever line
            // endings the screen dump uses.
            Assert.Contains("facebook: Alex (100000000000000), friends Sam (photo), Kim (photo)\n", screen.Replace("\r", ""));
            // Once the success dialog is confirmed, the messages button takes the Facebook
            // button's place.
            Assert.Contains("button MessagesButton", run.Do("tap FacebookOk", "wait 0.5", "screen"));
            Assert.DoesNotContain("button FacebookButton", run.Do("screen"));
        }
    }

    [Fact]
    public void TheSessionIsRestoredSilentlyAtTheNextLaunch()
    {
        string prefs;
        using (Run first = LoggedIn())
        {
            // The prefs path is kept so the second run starts from what the first one saved.
            prefs = first.prefs;
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            string screen = second.Do("wait 1", "screen");
            Assert.Contains("facebook: Alex (100000000000000), friends Sam (photo), Kim (photo)", screen);
            Assert.DoesNotContain("button Connect", screen);
            // Assert.Same requires the avatar to use the profile's texture object itself, not an
            // equal one.
            Assert.Same(SocialManager.picture, Object.FindObjectsOfType<PlayerAvatar>()[0].playerAvatar.material.mainTexture);
        }
    }

    [Fact]
    public void LogoutFromTheSettingsClearsTheProfile()
    {
        using (Run run = Started())
        {
            // A gift in the mailbox is listed from the login on; the avatar shows the picture.
            ParseObject me = new ParseObject("FB");
            // The player's own record is saved before login, so the request list read at login
            // holds its one gift.
            me["UserID"] = Graph.MeId;
            me["Highscores"] = Scenes.missionManager.missions.ToDictionary(m => m.identifier, m => 0);
            me["Messages"] = new[] { new Request { type = Request.TYPE_GIFT_LIFE, senderID = Sam, senderName = "Sam" }.ToString() };
            me.SaveAsync();
            // LoggedIn runs Started again on this run; the prompts are tapped again and no friend
            // record is re-created.
            LoggedIn(run);
            Renderer avatar = Object.FindObjectsOfType<PlayerAvatar>()[0].playerAvatar;
            Assert.Same(SocialManager.picture, avatar.material.mainTexture);
            Assert.Equal(1, RequestManager.Find().count);
            // Settings is shown directly; while logged in, its Facebook label offers the logout.
            Scenes.ui.Show("Settings", true);
            Assert.Contains("text Lable: Log out of Facebook", run.Do("wait 0.5", "screen"));
            string screen = run.Do("tap Facebook", "wait 0.5", "screen");
            Assert.Contains("facebook: logged out", screen);
            Assert.Contains("button FacebookButton", screen);
            // Logout leaves an empty friends collection, not null, and stores network 0.
            Assert.Empty(SocialManager.friends);
            Assert.Equal(0, PlayerPrefs.GetInt("SocialNetwork", -1));
            // The avatar's texture is cleared along with the pending request count.
            Assert.Null(avatar.material.mainTexture);
            Assert.Equal(0, RequestManager.Find().count);
        }
    }

    // The first screen with a friends leaderboard (the mission details once the missions' screens are
    // in), shown by its state for the mission just started, turned to the leaderboard's page.
    static LeaderboardsController ShowLeaderboard(Run run)
    {
        // After the available mission starts, mission 0 gets this player's score of 450, which the
        // leaderboard ranks against the friends.
        Scenes.missionManager.StartAvailable();
        mission.highscores = 450;
        MissionInfoController screen = Scenes.ui.GetComponentsInChildren<MissionInfoController>(true)[0];
        // The screen's index among the UI controllers picks the first state that shows it, so no
        // state name is hard-coded.
        int index = System.Array.IndexOf(Scenes.ui.controllers, screen);
        Scenes.ui.Show(Scenes.ui.states.First(s => s.indexes.Contains(index)).name);
        // The scroller's next page holds the leaderboard, and the wait lets its rows fill.
        screen.scroller.Next();
        run.Do("wait 1");
        return screen.leaderboards;
    }

    [Fact]
    public void TheMissionLeaderboardListsTheFriendsScoresBestFirst()
    {
        // A friend added to the graph's file, with his score in the server's file.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
        // The people listed in this file are Alex, id 1, and Lou, id 9, marked installed; the
        // leaderboard rows below are these two.
        File.WriteAllText(Path.ChangeExtension(prefs, ".facebook.json"), "{\"people\":[{\"id\":\"1\",\"first_name\":\"Alex\"},{\"id\":\"9\",\"first_name\":\"Lou\",\"installed\":true}]}");
        // Lou's record holds 600 for Mission0, above the 450 that ShowLeaderboard gives this
        // player.
        File.WriteAllText(Path.ChangeExtension(prefs, ".parse.json"), "{\"FB\":[{\"objectId\":\"9\",\"UserID\":\"9\",\"Highscores\":{\"Mission0\":600}}]}");
        using (Run run = LoggedIn(new Run(prefs)))
        {
            UserView[] rows = ShowLeaderboard(run).rows;
            // Best first: Lou's 600 ranks 1 and Alex's 450 ranks 2.
            Assert.Equal(new[] { "1", "Lou", "600", "2", "Alex", "450" }, new[] { rows[0].number.text, rows[0].nameLabel.text, rows[0].score.text, rows[1].number.text, rows[1].nameLabel.text, rows[1].score.text });
            // Only the player's own row carries the mine flag.
            Assert.Equal(new[] { false, true }, new[] { rows[0].mineFlag.show, rows[1].mineFlag.show });
            Assert.Same(SocialManager.friends["9"].photo, rows[0].photo.material.mainTexture);
            string screen = run.Do("screen");
            Assert.Contains("text " + rows[0].nameLabel.name + ": Lou", screen);
            // A friend's row shows a challenge button; the player's own row does not.
            Assert.Contains("button " + rows[0].chellengeButton.name, screen);
            Assert.DoesNotContain("button " + rows[1].chellengeButton.name, screen);
        }
    }

    [Fact]
    public void AChallengedFriendGetsItInTheirMailboxOnce()
    {
        using (Run run = LoggedIn())
        {
            // Row 0 is Sam, whose seeded 600 beats this player's 450 and Kim's 300.
            string challenge = ShowLeaderboard(run).rows[0].chellengeButton.name;
            run.Do("tap " + challenge, "wait 0.5");
            // After the first challenge the button is hidden, so the second tap finds nothing to
            // press and no second request is sent.
            Assert.Contains("no visible " + challenge, run.Do("tap " + challenge, "wait 0.5"));
            Request sent = Mailbox(Sam).Single();
            Assert.Equal(Request.TYPE_MISSION_CHELLENGE, sent.type);
            Assert.Equal("Alex laughts on your score at 1 mission!", sent.GetMessageText());
            // Only the tapped friend is challenged; Kim's mailbox stays empty.
            Assert.Empty(Mailbox(Kim));
        }
    }

    [Fact]
    public void AskingForALifeLogsInAndReachesTheFriendsWhoPlay()
    {
        using (Run run = Started())
        {
            ParseObject sam = Record(Sam);
            sam["Messages"] = new[] { new Request { type = Request.TYPE_GIFT_LIFE, senderID = Kim, senderName = "Kim" }.ToString() };
            sam.SaveAsync();
            // No login happens before this; the AskLife path has to bring the player online
            // itself.
            run.Do("tap LivesButton", "wait 0.5", "tap AskLife", "wait 0.5");
            // The ask is appended after the gift already in Sam's mailbox, which stays first.
            Assert.Equal(new[] { "Kim gifts you a live", "Alex ask you to send a life" }, Mailbox(Sam).Select(r => r.GetMessageText()));
            Assert.Equal("Alex ask you to send a life", Mailbox(Kim).Single().GetMessageText());
        }
    }

    [Fact]
    public void ReceivedRequestsAreListedAnsweredAndRemoved()
    {
        using (Run run = LoggedIn())
        {
            Engine.Run(() =>
            {
                // The sync creates this player's record before the two requests are sent to it.
                ParseServer.Find().SyncMyHighscores();
                foreach (int type in new[] { Request.TYPE_ASK_LIFE, Request.TYPE_GIFT_LIFE })
                {
                    ParseServer.Find().SendRequest(new[] { Graph.MeId }, new Request { type = type, senderID = Sam, senderName = "Sam" }.ToString());
                }
                RequestManager.Find().GetRequests();
            });
            Assert.Contains("requests: Sam ask you to send a life | Sam gifts you a live", run.Do("screen"));
            LivesController.Find().lives = 2;
            // Answering both requests: the gift raises lives from 2 to 3, and the ask sends a gift
            // back to Sam.
            Engine.Run(() => RequestManager.Find().ResponceRequests(new[] { 0, 1 }));
            Assert.Equal(3, LivesController.Find().lives);
            Assert.Equal(0, RequestManager.Find().count);
            Assert.Empty(Mailbox(Graph.MeId));
            Request answer = Mailbox(Sam).Single();
            Assert.Equal(Request.TYPE_GIFT_LIFE, answer.type);
            // The answer to the ask is sent in this player's name.
            Assert.Equal(Graph.MeId, answer.senderID);
        }
    }

    [Fact]
    public void OpenGraphScoresArePostedAndReadBackIntoTheMissions()
    {
        using (Run run = LoggedIn())
        {
            // Before anything is posted, the read reports that the user has no score data.
            Assert.Contains("Social: NoScoreData for user", run.Do("gui GetScores", "wait 0.1"));
            mission.highscores = 7000;
            SocialManager.SendMyHighscores();
            run.Do("wait 0.1");
            mission.highscores = 3000;
            SocialManager.SendMyHighscores();
            run.Do("wait 0.1");
            mission.highscores = 50;
            SocialManager.GetHighscores("me");
            run.Do("wait 0.1");
            // The read yields 3000, the later post, even though 7000 was posted first, and it
            // replaces the local 50.
            Assert.Equal(3000, mission.highscores);
            Assert.Equal(2, mission.raiting);
            Assert.Contains("Zalroro server: SocialShareNoDialog network=Facebook", run.Log);
            // Checks the whole run's log, covering both posts and the read.
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void ScoresAndStatisticsArePosted()
    {
        using (Run run = LoggedIn())
        {
            mission.highscores = 100;
            Engine.Run(ParseServer.Find().PostMyScores);
            mission.highscores = 250;
            Engine.Run(ParseServer.Find().PostMyScores);
            ParseServer.Find().PostStatisitc("{\"runs\":3}");
            // Posting twice updates the one record rather than adding a second.
            Assert.Single(ParseObject.GetQuery("FB").WhereEqualTo("UserID", Graph.MeId).FindAsync().Result);
            Assert.Equal(250L, ((Dictionary<string, object>)Record(Graph.MeId)["Highscores"])[mission.identifier]);
            // The statistic is stored as given, in the data field of a Statistic object.
            Assert.Equal("{\"runs\":3}", ParseObject.GetQuery("Statistic").FirstAsync().Result["data"]);
        }
    }

    // The place he has run to on the start block, in the left lane, is kept at the end; a mission
    // start places the hero on its first block.
    [Fact]
    public void ARunResumesWhereItWasLeft()
    {
        string prefs;
        float distance;
        using (Run first = Started())
        {
            prefs = first.prefs;
            first.Do("tap Play", "wait 1", "swipe left", "wait 0.5");
            Assert.Equal("Run", Scenes.heroStates.activeState.name);
            distance = Hero.Find().movementState.distance;
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            second.Do("wait 1");
            // Back within one unit, either way, of the distance read before quitting.
            Assert.InRange(Hero.Find().movementState.distance - distance, -1f, 1f);
            Assert.Equal(0, Hero.Find().movementState.line);
            // The block under the hero is the first mission's start block, found by its world
            // index.
            Assert.Equal(Scenes.missionManager.missions[0].startInfo.blockId, WorldEditor.Find().GetWorldBlockAtPoint(Hero.Find().movementState.block.position).indexInWorld);
            second.Do("tap NotifyNo", "wait 0.5", "tap MissionsButton", "tap Mission0Button");
            // Starting mission 0 from the menu resets the hero to the mission's first block, so
            // the distance falls under 20.
            Assert.True(Hero.Find().movementState.distance < 20);
        }
    }
}
