/*
 * Stores each user's mission highscores and request messages on Parse, in a class named after the
 * social network: FB for Facebook. On any other network the methods return without doing anything.
 * A record is found by its UserID field and holds a Highscores map from mission identifier to
 * score, plus a Messages list. Each method merges and saves inside the query's ContinueWith
 * callback, so onDone, the callbacks and onFriendsLoaded run only after the request finishes, and
 * not at all on the early-return paths.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System;

public class ParseServer : ServerInterface
{

    private string user;

    /// <summary>
    /// Raised after LoadFriendsScores has stored the returned friends' scores; it starts with an
    /// empty handler, so it can be raised with no subscribers.
    /// </summary>
    public event System.Action onFriendsLoaded = () => { };

    public static ParseServer Find()
    {
        return Finder.Find<ParseServer>();
    }

    public override void Initialize()
    {

    }

    /// <summary>
    /// Overwrites the Highscores map of the player's record with the local mission scores, without
    /// comparing them to the server values; it requires a login.
    /// </summary>
    public void PostMyScores()
    {
        // Only Facebook maps to a class name; any other network stays None and the method returns,
        // as in the methods below.
        string network = "None";

        if (SocialManager.currentNetwork == SocialNetworks.Facebook)
        {
            network = "FB";
        }

        if (network == "None" || !SocialManager.IsLoggedIn())
        {
            return;
        }

        ParseQuery<ParseObject> query = ParseObject.GetQuery(network);

        // The player's record is updated; a new one is made only when there is none yet.
        query.WhereEqualTo("UserID", SocialManager.socialUser).FirstOrDefaultAsync().ContinueWith((Task<ParseObject> e) =>
        {
            ParseObject parseObject = e.Result ?? new ParseObject(network);

            parseObject["UserID"] = SocialManager.socialUser;

            Dictionary<string, int> scores = new Dictionary<string, int>();
            foreach (var mission in Finder.Find<MissionManager>().missions)
            {
                // A repeated identifier keeps its first mission's score, which also keeps Add from
                // throwing on a duplicate key.
                if (!scores.ContainsKey(mission.identifier))
                scores.Add(mission.identifier, mission.highscores);
            }
            parseObject["Highscores"] = scores;
            parseObject.SaveAsync();
        });
    }

    /// <summary>
    /// Saves the string as a new Statistic object under the key data; the result of the save is not
    /// used.
    /// </summary>
    public void PostStatisitc(string data)
    {
            ParseObject parseObject = new ParseObject("Statistic");
            parseObject.Add("data", data);
            parseObject.SaveAsync().ContinueWith((System.Threading.Tasks.Task e) =>
                {
                });
    }

    /// <summary>
    /// Merges local and server scores for each mission, with the higher value winning on both
    /// sides, then saves the record and calls onDone. When not logged in, or on another network, it
    /// returns without calling onDone. A faulted lookup creates a new record from the local scores
    /// instead.
    /// </summary>
    public override void SyncMyHighscores(System.Action onDone = null)
    {
        string network = "None";

        if (SocialManager.currentNetwork == SocialNetworks.Facebook)
        {
            network = "FB";
        }

        if (network == "None" || !SocialManager.IsLoggedIn())
        {
            return;
        }

        ParseQuery<ParseObject> query = ParseObject.GetQuery(network);

        query.WhereEqualTo("UserID", SocialManager.socialUser).FirstAsync().ContinueWith((Task<ParseObject> e) =>
        {
            if (!e.IsFaulted)
            {
                Dictionary<string, object> receivedScores = e.Result["Highscores"] as Dictionary<string, object>;

                // Previous mission's server and local scores in list order; below, a negative
                // score that follows a positive one is lifted to 0.
                int prevResHightscores = 0;
                int prevHightscore = 0;
                foreach (var mission in Finder.Find<MissionManager>().missions)
                {
                    // A mission the record does not have yet starts from the local score.
                    if (!receivedScores.ContainsKey(mission.identifier))
                        receivedScores[mission.identifier] = mission.highscores;
                    int serverVal = System.Convert.ToInt32(receivedScores[mission.identifier]);

                    // Example: server values 120 then -1 are read as 120 then 0. A leading -1, or
                    // a -1 after 0, stays -1.
                    if (prevResHightscores>0 && serverVal < 0)
                    {
                        serverVal = 0;
                    }

                    // If the server is higher, the local score takes that value and the rating is
                    // recomputed. Otherwise the local score goes into the map to be saved.
                    // Example: local 80 against 100 becomes 100; local 150 against 100 writes 150.
                    if (mission.highscores < serverVal)
                    {
                        mission.highscores = serverVal;
                        mission.UpdateRaiting();

                    }
                    else
                    {
                        if (prevHightscore>0 && mission.highscores < 0)
                        {
                            mission.highscores = 0;
                        }
                        receivedScores[mission.identifier] = mission.highscores;
                    }

                    prevResHightscores = serverVal;
                    prevHightscore = mission.highscores;
                }
                e.Result["Highscores"] = receivedScores;
                e.Result.SaveAsync();

                if (onDone != null)
                    onDone();
            }
            else
            {
                // Reached on any faulted lookup. The new record gets the local scores, the first
                // mission for each identifier, and an empty Messages list.
                ParseObject parseObject = new ParseObject(network);

                parseObject["UserID"] = SocialManager.socialUser;


                Dictionary<string, int> scores = new Dictionary<string, int>();
                foreach (var mission in Finder.Find<MissionManager>().missions)
                {
                    if (!scores.ContainsKey(mission.identifier))
                        scores.Add(mission.identifier, mission.highscores);

                }
                parseObject["Highscores"] = scores;
                parseObject["Messages"] = new string[0];
                parseObject.SaveAsync();


                if (onDone != null)
                    onDone();
            }
        });
    }

    public override bool IsActive()
    {
        return true;
    }

    /// <summary>
    /// Loads every known friend's record and gives that friend a map of the missions found both
    /// locally and in the record; there is no login check here. The record's UserID selects the
    /// friend. A faulted query calls neither onDone nor onFriendsLoaded.
    /// </summary>
    public void LoadFriendsScores(System.Action onDone = null)
    {
        string network = "None";

        if (SocialManager.currentNetwork == SocialNetworks.Facebook)
        {
            network = "FB";
        }

        if (network == "None")
        {
            return;
        }

        ParseQuery<ParseObject> query = ParseObject.GetQuery(network);

        query.WhereContainedIn("UserID", SocialManager.friends.Keys).FindAsync().ContinueWith((Task<IEnumerable<ParseObject>> e) =>
        {
            if (!e.IsFaulted)
            {
                foreach (var parseObject in e.Result)
                {
                    var receivedHightscores = parseObject["Highscores"] as Dictionary<string, object>;
                    var actualLevels = new Dictionary<string, int>();
                    // Same negative-score rule as in SyncMyHighscores, but only missions found in
                    // the record advance it. Example: A 50, B absent, C -1 gives A 50 and C 0.
                    int prevResHightscores = 0;
                    foreach (var mission in Finder.Find<MissionManager>().missions)
                    {
                        if (!receivedHightscores.ContainsKey(mission.identifier))
                        {
                            continue;
                        }
                        int serverVal = Convert.ToInt32(receivedHightscores[mission.identifier]);
                        if (prevResHightscores > 0 && serverVal <0)
                        {
                            serverVal = 0;
                        }
                        if (!actualLevels.ContainsKey(mission.identifier))
                        {
                            actualLevels.Add(mission.identifier, serverVal);
                        }
                        prevResHightscores = serverVal;
                    }

                    string userId = parseObject["UserID"].ToString();

                    if (SocialManager.friends != null)
                    {
                        Debug.Log("Social: set frinds scores");
                        SocialManager.friends[userId].highscores = actualLevels;
                    }
                }

                if (onDone != null)
                    onDone();

                onFriendsLoaded();
            }
        });
    }

    /// <summary>
    /// Appends requestType to the Messages of each record whose UserID is in uids, then saves all
    /// fetched records in one call. A missing Messages key starts a new list; a record whose update
    /// throws is saved unchanged.
    /// </summary>
    public void SendRequest(string[] uids, string requestType)
    {

        string network = "None";

        if (SocialManager.currentNetwork == SocialNetworks.Facebook)
        {
            network = "FB";
        }

        if (network == "None")
        {
            return;
        }

        ParseQuery<ParseObject> query = ParseObject.GetQuery(network);

        query.WhereContainedIn("UserID", uids).FindAsync().ContinueWith((Task<IEnumerable<ParseObject>> e) =>
        {
            if (!e.IsFaulted)
            {
                foreach (var parseObject in e.Result)
                {
                    try
                    {
                        List<object> messages = new List<object>();

						List<object> receivedMessages = parseObject.ContainsKey("Messages") ? parseObject ["Messages"] as List<object> : null;

						if (receivedMessages != null)
                        {
							messages.AddRange (receivedMessages);
						}

                        messages.Add(requestType);
						parseObject["Messages"]= (messages.ToArray ());
					}
					catch
					{ 
				
					}
				}
				ParseExtensions.SaveAllAsync(e.Result);
			}
		});
	}


	/// <summary>
	/// Passes the user's messages to callback as strings in stored order; a faulted query returns
	/// without calling it.
	/// </summary>
	public void GetRequests(string uid, System.Action<string[]> callback)
	{
		
		string network = "None";

		if (SocialManager.currentNetwork == SocialNetworks.Facebook)
		{
			network = "FB";
		}

		if (network == "None")
		{
			return;
		}

		ParseQuery<ParseObject> query = ParseObject.GetQuery (network);

		query.WhereEqualTo ("UserID", uid)
			.FirstOrDefaultAsync ().ContinueWith ((e) => {
			if (e.IsFaulted) {
				return;
			} else 
			{

				// A user with no record, or a record with no Messages, has no requests.
				var msgs = e.Result != null && e.Result.ContainsKey("Messages") ? e.Result["Messages"] as List<object> : new List<object>();

				List<string> msgsStrings = new List<string>();

				foreach (var msg in msgs)
				{
					msgsStrings.Add(msg.ToString());
				}
				if (callback != null)
				callback(msgsStrings.ToArray());
			}
		});

	}

	/// <summary>
	/// Removes the messages at the given positions, counted in the stored list, and saves the
	/// record; a null or empty indecies returns at once.
	/// </summary>
	public void RemoveRequests(string uid, int[] indecies)
	{

		string network = "None";

		if (SocialManager.currentNetwork == SocialNetworks.Facebook)
		{
			network = "FB";
		}
		
		if (network == "None" || indecies == null || indecies.Length == 0)
		{
			return;
		}
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery (network);
		
		query.WhereEqualTo ("UserID", uid)
			.FirstOrDefaultAsync ().ContinueWith ((e) => {
			// With no record or no Messages there is nothing to remove.
			if (e.IsFaulted || e.Result == null || !e.Result.ContainsKey("Messages")) {
				return;
			} else 
			{
				
				var msgs = e.Result["Messages"] as List<object>;

				// Entries are set to null first and then dropped together, so each index still
				// refers to the original order and a repeated index does no harm. Example: [a, b,
				// c] with indices 0 and 2 leaves [b].
				foreach(var i in indecies)
				{
					msgs[i] = null;
				}

				msgs.RemoveAll(e2 => e2 == null);

				e.Result["Messages"] = msgs;
				e.Result.SaveAsync();
			}
		});
		
	}
}
