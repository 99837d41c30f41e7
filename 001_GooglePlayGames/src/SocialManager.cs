/*
 * Wraps the Facebook SDK in static state shared by the whole game. Init and LoginTo end in the
 * same steps on success: store user id and token, persist them to PlayerPrefs, fetch name and
 * picture, then load friends. Friend loading fills the friends table from the Graph friends list,
 * runs the stored callback, then fetches every photo before raising FRIENDS_LOADED. Mission
 * highscores are posted as one Open Graph object whose id is remembered, and read back to raise
 * local scores. Each callback slot holds one delegate, so a new call replaces the pending one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Data for one friend; socialID and name come from the friends list, and photo is filled later by
/// LoadFriendsPhotos.
/// </summary>
public class FriendInfo
{
    public string socialID;
    public string name;
    public Texture2D photo;
    public string scoreData;
    public Dictionary<string, int> highscores;

    /// <summary>
    /// Walks highscores in the dictionary's enumeration order, keeps the last key with a
    /// non-negative score and stops at the first negative one. For {a:10, b:0, c:-1, d:5} it
    /// returns "b". A null table gives "none"; an empty table, or one whose first score is
    /// negative, gives an empty string.
    /// </summary>
    public string GetLastMissionName()
    {
        string lastMessionName = "none";

        string current = string.Empty;

        if (highscores != null)
        {
            foreach (var key in highscores.Keys)
            {
                if (highscores[key] >= 0)
                    current = key;
                else
                    break;
            }
            lastMessionName = current;
        }

        return lastMessionName;
    }
}

public class SocialManager
{
    /// <summary>
    /// FRIENDS_LOADED is raised by LoadFriendsPhotos and LOGGED_OUT by FacebookLogout; PlayerAvatar
    /// listens to both.
    /// </summary>
    public const string FRIENDS_LOADED = "Social.LoadedFriends";
    public const string LOGGED_OUT = "Social.LoggedOut";

    //Action Event Vars
    static Action<object> loginCallback = null;
    /// <summary>
    /// Holds the callback of the latest SendRequest call only; OnRequest invokes it on success.
    /// </summary>
    static Action<string[]> onRequestCallback = null;
    /// <summary>
    /// Persisted as an int under "SocialNetwork" by SaveSocialNetworkStatus.
    /// </summary>
    public static SocialNetworks currentNetwork;

    //Loaded profile data
    public static string age { get; private set; }
    /// <summary>
    /// Gender and age are filled only by the profile request in OnFbInit, not by the login path.
    /// </summary>
    public static string gender { get; private set; }
    public static string location { get; private set; }

    //Friends
    public static Dictionary<string, FriendInfo> friends;
    /// <summary>
    /// Empty until a post or a read returns an object id; after that SendMyHighscores posts to that
    /// id instead of creating a new object.
    /// </summary>
    static string myHighscoresId = string.Empty;

    //Active Profile Data
    public static string socialUser { get; private set; }
    public static string name { get; private set; }
    public static Texture2D picture { get; private set; }
    public static string accessToken { get; private set; }
    /// <summary>
    /// Same test as IsLoggedIn, with the operands swapped.
    /// </summary>
    public static bool isLoaded
    {
        get
        {
            return !string.IsNullOrEmpty(FB.AccessToken) && FB.IsLoggedIn;
        }
    }

    /// <summary>
    /// Init sets it true, FacebookLogin clears it, and OnFbLogin sets it again on an error or a
    /// cancel.
    /// </summary>
    public static bool isFailedToLoad { get; private set; }

    /// <summary>
    /// Built from the missions by SendMyHighscores, or from server data by OnScoresGet when no
    /// MissionManager can be found.
    /// </summary>
    public static Dictionary<string, int> myHighscores;
    static Action friendCallback;

    /// <summary>
    /// Restores what SaveSocialNetworkStatus wrote; a missing key yields 0 cast to SocialNetworks.
    /// It does not touch the SDK, so IsLoggedIn still depends on FB state.
    /// </summary>
    public static void LoadSocialNetworkStatus()
    {
        currentNetwork = (SocialNetworks)PlayerPrefs.GetInt("SocialNetwork", 0);

        // User, token and name are read only for a stored network other than None, with "none" as
        // the fallback for each.
        if (currentNetwork != SocialNetworks.None)
        {
            socialUser = PlayerPrefs.GetString("SocialUser", "none");
            accessToken = PlayerPrefs.GetString("AccessToken", "none");
            name = PlayerPrefs.GetString("Name", "none");

        }
    }

    /// <summary>
    /// Writes all four values and flushes them with PlayerPrefs.Save; after a logout this stores
    /// None and empty strings.
    /// </summary>
    public static void SaveSocialNetworkStatus()
    {
        PlayerPrefs.SetInt("SocialNetwork", (int) currentNetwork);
        PlayerPrefs.SetString("SocialUser", socialUser);
        PlayerPrefs.SetString("AccessToken", accessToken);
        PlayerPrefs.SetString("Name", name);
        PlayerPrefs.Save();
    }

    public static bool IsLoggedIn()
    {
        return FB.IsLoggedIn && !string.IsNullOrEmpty(FB.AccessToken);
    }

    /// <summary>
    /// Whatever network is passed, the Facebook login starts. The callback is stored and called
    /// from OnFbLogin with the FBResult on every outcome.
    /// </summary>
    public static void LoginTo(SocialNetworks network, System.Action<object> callback)
    {
        loginCallback = callback;
        FacebookLogin();
    }

    /// <summary>
    /// State is cleared first, so the save that follows overwrites the stored identity with empty
    /// values.
    /// </summary>
    public static void LogoutCurrent()
    {
        FacebookLogout();
        SaveSocialNetworkStatus();
    }

    public static void LoadImage(string user, Action<Texture2D> callback)
    {
    }

    /// <summary>
    /// Returns silently without a token. FacebookLoadFriends queries the current user's friends,
    /// whatever user is given.
    /// </summary>
    public static void LoadFriendList(string user, Action callback)
    {
        Debug.Log("Social: loading friends. " + currentNetwork);
        if (string.IsNullOrEmpty(FB.AccessToken))
            return;
        FacebookLoadFriends(user, callback);
    }

    /// <summary>
    /// The callback is stored before the login check, so when not logged in it is never called and
    /// replaces any earlier one.
    /// </summary>
    public static void SendRequest(string text, string[] to = null, Action<string[]> callback = null)
    {
        onRequestCallback = callback;
        Debug.Log("Requests: requesting");
        if (IsLoggedIn()) {
            FB.AppRequest(text, to, "", null, null, "", "", OnRequest);
        } else {
            Debug.LogError("Requests: not logged in social");
        }
    }

    /// <summary>
    /// Handles three outcomes. Text is success: the recipient ids are reported and passed to the
    /// callback. An error is reported as "error". Neither is reported as "cancel". Text without a
    /// "to" key produces nothing.
    /// </summary>
    static void OnRequest(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Text)) {
            Debug.Log("Requests: " + result.Text);
            var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;

            if (dict.ContainsKey("to")) {
                var data = dict["to"] as List<object>;
                List<string> requestPersons = new List<string>();
                foreach (var person in data)
                    requestPersons.Add(person.ToString());
                    



                var analitycsDict = new Dictionary<string, object>();
                analitycsDict.Add("sender", socialUser);
                // The receivers field holds the "to" list re-serialized as JSON; the request id
                // must be present and parse as a long.
                analitycsDict.Add("recievers", Json.Serialize(dict["to"]));
                analitycsDict.Add("request", long.Parse(dict["request"].ToString()));
                analitycsDict.Add("result", "done");
                analitycsDict.Add("recipients", requestPersons.Count.ToString());
                EventDispatcher.CallEvent(AnalitycsEvents.SocialSendRequest.ToString(), analitycsDict);

                if (onRequestCallback != null)
                    onRequestCallback(requestPersons.ToArray());
            }


        } else if (!string.IsNullOrEmpty(result.Error)) {
            var analitycsDict = new Dictionary<string, object>();
            analitycsDict.Add("sender", socialUser);
            analitycsDict.Add("recievers", string.Empty);
            analitycsDict.Add("recipients", "0");
            analitycsDict.Add("request", string.Empty);
            analitycsDict.Add("result", "error");
            analitycsDict.Add("error", result.Error);
            EventDispatcher.CallEvent(AnalitycsEvents.SocialSendRequest.ToString(), analitycsDict);
        } else {
            var analitycsDict = new Dictionary<string, object>();
            analitycsDict.Add("sender", socialUser);
            analitycsDict.Add("recievers", string.Empty);
            analitycsDict.Add("recipients", "0");
            analitycsDict.Add("request", string.Empty);
            analitycsDict.Add("result", "cancel");
            EventDispatcher.CallEvent(AnalitycsEvents.SocialSendRequest.ToString(), analitycsDict);
        }
    }


    #region Facebook Controller
    /// <summary>
    /// Clears the failure flag before the dialog opens; OnFbLogin sets it again if the login fails.
    /// </summary>
    private static void FacebookLogin()
    {
        Debug.Log("Social: on facebook login");

        isFailedToLoad = false;

        // Asks for email, friends and birthday access in one login.
        string permissions = "email, user_friends, user_birthday";
        EventDispatcher.CallEvent(AnalitycsEvents.SocialLogin.ToString(), null);
        FB.Login(permissions, OnFbLogin);
    }

    /// <summary>
    /// Clears the identity and friends before raising LOGGED_OUT, so listeners see the logged-out
    /// state.
    /// </summary>
    private static void FacebookLogout()
    {
        currentNetwork = SocialNetworks.None;

        socialUser = string.Empty;
        accessToken = string.Empty;

        FB.Logout();
        name = string.Empty;
        picture = null;
        // The dictionary is only created in OnFriendsGet, so it is null until friends were loaded.
        if (friends != null)
            friends.Clear();
        EventDispatcher.CallEvent(SocialManager.LOGGED_OUT, null);
        EventDispatcher.CallEvent(AnalitycsEvents.SocialLogout.ToString(), null);
    }

    /// <summary>
    /// The user argument is not used; the request always asks for the current user's friends with
    /// id, first name and installed fields.
    /// </summary>
    private static void FacebookLoadFriends(string user, Action callback)
    {
        Debug.Log("Social: Loading friends");
        friendCallback = callback;

        FB.API("/me/friends?fields=id,first_name,installed", HttpMethod.GET, OnFriendsGet);
    }

    /// <summary>
    /// On an error it returns before touching friends, so neither the callback nor FRIENDS_LOADED
    /// runs.
    /// </summary>
    private static void OnFriendsGet(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogError("Social: Error loading friends. " + result.Error);
            return;
        }
        Debug.Log("Social: Friends taken " + result.Text);
        Debug.Log("Social: deserialized");

        // The same dictionary is reused across loads so existing references to friends stay valid.
        if (friends == null)
            friends = new Dictionary<string, FriendInfo>();
        else
            friends.Clear();

        Debug.Log("Social: StartFriendsParse");

        var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        Debug.Log("Social: created friends dictionary");

        var data = dict["data"] as List<object>;
        Debug.Log("Social: created friends list to parse [is null? " + (dict["data"] == null) + "]");
        try
        {
            foreach (var friend in data)
            {
                var userData = friend as Dictionary<string, object>;
                // Only friends whose entry carries an "installed" field are kept, keyed by id.
                if (userData.ContainsKey("installed"))
                {
                    var info = new FriendInfo();
                    info.socialID = userData["id"].ToString();
                    info.name = userData["first_name"].ToString();
                    Debug.Log("Social: add friend to list" + userData ["first_name"].ToString());
                    // A repeated id makes Add throw. The catch below then skips both the callback
                    // and the photo loading.
                    friends.Add(userData["id"].ToString(), info);
                }
            }

            Debug.Log("Social: finilize loading fiends");
            // The callback runs before photos arrive; FRIENDS_LOADED fires only when every photo
            // request has been answered.
            if (friendCallback != null)
                friendCallback();
            LoadFriendsPhotos();


        }
        catch (Exception ex)
        {
            Debug.LogError("Social: friends exception: " + ex.Message);
        }

    }

    /// <summary>
    /// Does nothing unless the SDK reports a login; the stored socialUser is passed through.
    /// </summary>
    public static void LoadFriends(System.Action callback)
    {
        if (FB.IsLoggedIn)
            FacebookLoadFriends(socialUser, callback);
    }

    /// <summary>
    /// Needs a MissionManager to be found, and each mission identifier must be unique or Add
    /// throws. The first post goes to me/objects and creates the score object; later posts target
    /// the remembered id.
    /// </summary>
    public static void SendMyHighscores()
    {
        myHighscores = new Dictionary<string, int>();
        MissionManager missionManager = Finder.Find<MissionManager>();
        foreach (var mission in missionManager.missions)
        {
            myHighscores.Add(mission.identifier, mission.highscores);
        }

        Dictionary<string, string> paramas = new Dictionary<string, string>();
        paramas.Add("type", "cube_runner:scoredata");
        // The score table travels as JSON text in the object's description, which OnScoresGet
        // parses back.
        paramas.Add("description", MiniJSON.Json.Serialize(myHighscores));
        paramas.Add("title", "testTitle");
        paramas.Add("profile_id", socialUser);

        string request = string.IsNullOrEmpty(myHighscoresId) ? "me/objects/cube_runner:scoredata" : myHighscoresId;
        string url = FormOpenGraphLink(request, HttpMethod.POST, paramas);
        Debug.Log("Social: request " + request);
        WWWRequest req = WWWRequest.Create(url, OnScoresPosted);
        req.StartRequest();

    }

    /// <summary>
    /// On success it remembers the returned object id, so the next SendMyHighscores updates that
    /// object.
    /// </summary>
    private static void OnScoresPosted(WWWRequest reqest, WWW data)
    {
        if (!string.IsNullOrEmpty(data.error))
        {
            Debug.LogError(data.error);
            return;
        }

        var dict = Json.Deserialize(data.text) as Dictionary<string, object>;

        myHighscoresId = dict["id"].ToString();
        EventDispatcher.CallEvent(AnalitycsEvents.SocialSendPost.ToString(), null);

    }

    /// <summary>
    /// Drops one leading slash and one trailing question mark, then adds the token and the method
    /// name. "/me/objects/x?" with POST becomes
    /// graph.facebook.com/me/objects/x?access_token=…&amp;method=POST. Data, if given, is
    /// JSON-serialized and URL-escaped into an "object" parameter.
    /// </summary>
    public static string FormOpenGraphLink(string request, Facebook.HttpMethod method, Dictionary<string, string> data = null)
    {
        if (request.StartsWith("/"))
            request = request.Remove(0, 1);
        if (request.EndsWith("?"))
            request = request.Remove(request.Length - 1, 1);
        string url = string.Format("https://graph.facebook.com/{0}?access_token={1}&method={2}", request, FB.AccessToken, method);


        if (data != null)
        {
            url += "&object=" + Uri.EscapeDataString(MiniJSON.Json.Serialize(data));
        }
        return url;
    }

    /// <summary>
    /// With no friends FRIENDS_LOADED fires at once and the loop does nothing. Otherwise a shared
    /// counter starts at the friend count and each photo reply lowers it; with 3 friends it goes 3,
    /// 2, 1, 0, and the events fire on the last reply.
    /// </summary>
    private static void LoadFriendsPhotos()
    {
        Debug.Log("Social: Loading friends photos");
        if (friends.Keys.Count <= 0)
        {
            EventDispatcher.CallEvent(FRIENDS_LOADED, null);
        }

        int count = friends.Keys.Count;
        foreach (var item in friends.Keys)
        {
            // Copied into a local so each reply callback updates its own friend's entry.
            string userAvatarId = item;
            FB.API("/" + userAvatarId + "/picture?height=128&width=128", HttpMethod.GET, (FBResult e) =>
            {
                count--;
                if (string.IsNullOrEmpty(e.Error))
                {
                    friends[userAvatarId].photo = e.Texture;
                    Debug.Log("Social: photo recorded");
                }
                // The event fires once every photo request has been answered; a failed photo
                // leaves its entry null.
                Debug.Log("Social: photos loaded " + count);
                if (count <= 0)
                {
                    EventDispatcher.CallEvent(AnalitycsEvents.SocialFriendsLoaded.ToString(), friends.Keys.Count);
                    EventDispatcher.CallEvent(FRIENDS_LOADED, null);
                }
            });
        }

    }

    public static void GetFriendsHighscores()
    {
    }

    /// <summary>
    /// Fetches the scoredata objects stored under the given user id; OnScoresGet handles the reply.
    /// </summary>
    public static void GetHighscores(string id)
    {
        string request = string.Format("https://graph.facebook.com/{0}/objects/cube_runner:scoredata?access_token={1}&method=GET",
                                       id, FB.AccessToken);
        Debug.Log("Social: getting scores for " + id);

        WWWRequest req = WWWRequest.Create(request, OnScoresGet);
        req.StartRequest();
    }

    /// <summary>
    /// Uses only the first object in "data". Scores merge only when that object belongs to the
    /// signed-in user.
    /// </summary>
    static void OnScoresGet(WWWRequest sender, WWW data)
    {
        var dict = MiniJSON.Json.Deserialize(data.text) as Dictionary<string, object>;
        if (dict == null || !dict.ContainsKey("data"))
        {
            Debug.Log("Social: cant parse " + data.text);
            return;
        }

        string description = string.Empty;
        string id = string.Empty;

        string user = string.Empty;

        var dataArray = (dict["data"] as List<object>);

        

        Debug.Log("Social: getting objects splited successed? " + data.text);
        

        if (dataArray.Count > 0)
        {
            Debug.Log("Social: parsing score data");
            var scoreData = dataArray[0] as Dictionary<string, object>;

            Debug.Log("Social: saving score data");
            id = scoreData["id"].ToString();
            description = scoreData["description"].ToString();

            // Here profile_id is a nested object whose "id" names the owner.
            user = (scoreData["profile_id"] as Dictionary<string, object>)["id"].ToString();

            Debug.Log("Social: score data saved");
        }

        if (string.IsNullOrEmpty(description))
        {
            Debug.Log("Social: NoScoreData for user " + user);
        }
        else
        {
            Debug.Log("Social: score data for user " + user);
            if (user == socialUser)
            {
                var highscoreDict = MiniJSON.Json.Deserialize(description) as Dictionary<string, object>;
                MissionManager missionManager = Finder.Find<MissionManager>();
                // With missions loaded, each local score rises to the server score only when the
                // server's is higher: local 120 and server 150 gives 150, while local 200 is kept.
                if (missionManager)
                {
                    Debug.Log("Social: record to missions directly");
                    foreach (var mission in missionManager.missions)
                    {
                        // A mission the stored scores have no entry for yet keeps its local score.
                        if (!highscoreDict.ContainsKey(mission.identifier))
                            continue;
                        string highscore = highscoreDict[mission.identifier].ToString();
                        int serverScore = int.Parse(highscore);

                        if (mission.highscores < serverScore)
                        {
                            mission.highscores = serverScore;
                            mission.UpdateRaiting();
                        }
                    }
                }
                else
                {
                    // Without a MissionManager the server scores replace myHighscores entirely,
                    // for later use.
                    Debug.Log("Social: record to missions delayed");
                    myHighscores = new Dictionary<string, int>();
                    foreach (var mission in highscoreDict.Keys)
                    {
                        string highscore = highscoreDict[mission].ToString();
                        int serverScore = int.Parse(highscore);

                        myHighscores.Add(mission, serverScore);
                    }
                }
                // Remembered so the next SendMyHighscores overwrites this object rather than
                // creating another.
                myHighscoresId = id;
            }
        }
    }

    /// <summary>
    /// Runs when the SDK finishes initializing. If a session is already active it restores the same
    /// state as a fresh login, and also reads gender and birthday.
    /// </summary>
    private static void OnFbInit()
    {
        Debug.Log("Social: on fb init callback");
        if (FB.IsLoggedIn)
        {
            socialUser = FB.UserId;
            accessToken = FB.AccessToken;
            currentNetwork = SocialNetworks.Facebook;
            // Status is saved before the profile reply arrives, so the stored name is whatever
            // name held at this moment.
            SocialManager.SaveSocialNetworkStatus();
            EventDispatcher.CallEvent(AnalitycsEvents.SocialLogedIn.ToString(), socialUser);

            FB.API("/me", HttpMethod.GET, (FBResult e) => {
                if (!string.IsNullOrEmpty(e.Error))
                {
                    Debug.LogError("Social: " + e.Error);
                }
                else
                {
                    var dict = Facebook.MiniJSON.Json.Deserialize(e.Text) as Dictionary<string, object>;
                    name = dict["first_name"].ToString();
                    gender = dict["gender"].ToString();
                    string birthday = dict["birthday"].ToString();
                    DateTime date;
                    if (DateTime.TryParse(birthday, out date))
                    {
                        // Subtracts years only, ignoring month and day, so the result can be one
                        // more than the true age.
                        age = (DateTime.Now.Year - date.Year).ToString();
                    }
                    else
                        Debug.Log("Age: can't parse string");
                    Debug.Log("Social: name taken " + name);
                }
            });

            FB.API("/me/picture?height=128&width=128", HttpMethod.GET, (FBResult e) => {
                if (!string.IsNullOrEmpty(e.Error))
                {
                    Debug.LogError("Social: " + e.Error);
                }
                else
                {
                    picture = e.Texture;
                    Debug.Log("Social: picture taken " + name);
                }
            });

            LoadFriends(null);
        }
    }



    /// <summary>
    /// Enables or disables every active camera found, to match state.
    /// </summary>
    private static void OnFbHide(bool state)
    {
        Camera[] cams = (Camera[]) UnityEngine.Object.FindObjectsOfType(typeof(Camera));
        foreach (Camera cam in cams) {
            cam.enabled = state;
        }
    }

    /// <summary>
    /// An error keeps currentNetwork unchanged, while a cancel resets it to None; both mark the
    /// load as failed. On success, name, picture and friends load asynchronously after the callback
    /// below has already run.
    /// </summary>
    static void OnFbLogin(FBResult result)
    {
        Debug.LogWarning("Social: OnLogin");

        if (!string.IsNullOrEmpty(result.Error))
        {
            socialUser = string.Empty;
            accessToken = string.Empty;
            Debug.LogError("Social: " + result.Error);
            EventDispatcher.CallEvent(AnalitycsEvents.SocialLoginFailed.ToString(), false);
            isFailedToLoad = true;
        }
        else if (!FB.IsLoggedIn)
        {
            currentNetwork = SocialNetworks.None;

            socialUser = string.Empty;
            accessToken = string.Empty;
            Debug.LogError("Social: Login canceled: " + result.Text);
            EventDispatcher.CallEvent(AnalitycsEvents.SocialLoginCanceled.ToString(), false);
            isFailedToLoad = true;
        }
        else
        {
            FB.PublishInstall(OnPublishInstall);
            Debug.LogWarning("Social: LoginComplete");
            currentNetwork = SocialNetworks.Facebook;
            socialUser = FB.UserId;
            accessToken = FB.AccessToken;
            SocialManager.SaveSocialNetworkStatus();

            FB.API("/me", HttpMethod.GET, (FBResult e) => {
                if (!string.IsNullOrEmpty(e.Error))
                {
                    Debug.LogError("Social: " + e.Error);
                }
                else
                {
                    var dict = Facebook.MiniJSON.Json.Deserialize(e.Text) as Dictionary<string, object>;
                    name = dict["first_name"].ToString();
                    // In the login path the logged-in event fires only after the name arrives,
                    // unlike OnFbInit.
                    EventDispatcher.CallEvent(AnalitycsEvents.SocialLogedIn.ToString(), socialUser);

                    Debug.Log("Social: name taken " + name);
                }
            });

            FB.API("/me/picture?height=150&width=150", HttpMethod.GET, (FBResult e) => {
                if (!string.IsNullOrEmpty(e.Error))
                {
                    Debug.LogError("Social: " + e.Error);
                }
                else
                {
                    picture = e.Texture;
                    Debug.Log("Social: picture taken " + name);
                }
            });
            LoadFriends(null);

        }
        if (loginCallback != null)
            loginCallback(result);
    }

    static void OnPublishInstall(FBResult result)
    {
        if (result.Text.Contains("true")) {
        }
    }
    #endregion

    /// <summary>
    /// Marks loading as failed until a login attempt clears the flag, then starts the SDK with
    /// OnFbInit as its completion callback.
    /// </summary>
    public static void Init()
    {
        Debug.Log("Social: Init");
        isFailedToLoad = true;
        EventDispatcher.CallEvent(AnalitycsEvents.SocialLogin.ToString(), null);
        FB.Init(OnFbInit, OnHideUnity);
    }

    public static void OnHideUnity(bool show)
    {
    }
}
