// Stand-in for the Facebook SDK for Unity: sign-in, Graph API, app requests, app events and graph.facebook.com, answered from the local graph (Graph.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Facebook;
using MiniJSON;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isGameShown);

public delegate void FacebookDelegate(FBResult result);

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}

public class FBResult
{
    public FBResult(string text, string error = null, Texture2D texture = null)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }

    public string Error { get; private set; }
    public string Text { get; private set; }
    public Texture2D Texture { get; private set; }
}

// Answers reach the game on the next frame, as the SDK's native answers do.
public static class FB
{
    const string SessionKey = "FB.AccessToken";
    static string token = "";
    static int logins;

    // Set by tests only: the next logins are cancelled by the user, or fail with this error.
    public static bool cancelLogin;
    public static string loginError;

    static FB()
    {
        WWW.hosts["graph.facebook.com"] = OpenGraph;
    }

    public static bool IsLoggedIn
    {
        get { return token != ""; }
    }

    public static string UserId
    {
        get { return IsLoggedIn ? Graph.MeId : ""; }
    }

    public static string AccessToken
    {
        get { return token; }
    }

    // The session is kept on the device, so a login from an earlier run is active again.
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        token = PlayerPrefs.GetString(SessionKey, "");
        Engine.Post(() => onInitComplete());
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Later(callback, () =>
        {
            if (loginError != null)
            {
                return new FBResult("", loginError);
            }
            if (cancelLogin)
            {
                return new FBResult("{\"cancelled\":true}");
            }
            // Here the login succeeds at once with a token made up from the local user's id and a
            // count, with no dialog. The real SDK shows Facebook's login dialog and returns a
            // token issued by Facebook.
            token = "EAAB" + Graph.MeId + "S" + ++logins;
            PlayerPrefs.SetString(SessionKey, token);
            return new FBResult(Json.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", token } }));
        });
    }

    public static void Logout()
    {
        token = "";
        PlayerPrefs.DeleteKey(SessionKey);
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        // This stub refuses every POST with an error and sends nothing. The real SDK sends POST
        // requests to the Graph API.
        Later(callback, () => method == HttpMethod.GET ? Get(query) : new FBResult("", "(#200) This stand-in graph takes no posts"));
    }

    // With no recipients given, the friend selector is answered with every friend not excluded.
    public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Later(callback, () =>
        {
            if (!IsLoggedIn)
            {
                return new FBResult("", "(#2500) An active access token must be used");
            }
            // The filters argument is ignored here, so friends who don't play the game can be
            // chosen too. In the real SDK, filters limits which friends the request dialog offers.
            List<string> chosen = (to ?? Graph.Friends.Select(p => (string)p["id"])).Except(excludeIds ?? new string[0]).Take(maxRecipients ?? int.MaxValue).ToList();
            List<object> requests = Graph.server.List("requests");
            string id = (500000000000000L + requests.Count + 1).ToString();
            requests.Add(new Dictionary<string, object> { { "id", id }, { "from", UserId }, { "to", chosen }, { "message", message }, { "data", data }, { "title", title } });
            Graph.server.Save();
            return new FBResult(Json.Serialize(new Dictionary<string, object> { { "request", id }, { "to", chosen } }));
        });
    }

    public static void PublishInstall(FacebookDelegate callback = null)
    {
        // Nothing is sent here; the callback just gets "true" on the next frame. The real SDK
        // reports the app install to Facebook.
        Later(callback, () => new FBResult("true"));
    }

    public static class AppEvents
    {
        public static void LogPurchase(float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null)
        {
            // The purchase is only written to the Unity log here. The real SDK sends it to
            // Facebook as an app event.
            Debug.Log("FB AppEvents: purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + (parameters == null ? "" : " " + Json.Serialize(parameters)));
        }
    }

    static void Later(FacebookDelegate callback, Func<FBResult> answer)
    {
        Engine.Post(() =>
        {
            FBResult result = answer();
            if (callback != null)
            {
                callback(result);
            }
        });
    }

    static Dictionary<string, string> Args(string query)
    {
        Dictionary<string, string> args = new Dictionary<string, string>();
        foreach (string[] pair in query.Split('&').Select(a => a.Split(new[] { '=' }, 2)))
        {
            args[pair[0]] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "";
        }
        return args;
    }

    static Dictionary<string, object> Fields(Dictionary<string, object> node, Dictionary<string, string> args, params string[] defaults)
    {
        string fields;
        string[] names = args.TryGetValue("fields", out fields) ? fields.Split(',') : defaults;
        return node.Where(p => names.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value);
    }

    static int Size(Dictionary<string, string> args, string name)
    {
        string value;
        int size;
        return args.TryGetValue(name, out value) && int.TryParse(value, out size) ? size : 50;
    }

    // "/me", "/{id}", "/{id}/picture?width=&height=", "/me/friends?fields=".
    static FBResult Get(string query)
    {
        if (!IsLoggedIn)
        {
            return new FBResult("", "(#2500) An active access token must be used to query information about the current user.");
        }
        string[] parts = query.Split(new[] { '?' }, 2);
        string[] path = parts[0].Trim('/').Split('/');
        Dictionary<string, string> args = Args(parts.Length > 1 ? parts[1] : "");
        Dictionary<string, object> person = Graph.Find(path[0] == "me" ? Graph.MeId : path[0]);
        if (person == null)
        {
            return new FBResult("", "(#803) Some of the aliases you requested do not exist: " + path[0]);
        }
        string edge = path.Length > 1 ? path[1] : "";
        if (edge == "")
        {
            return new FBResult(Json.Serialize(Fields(person, args, "id", "name", "first_name", "last_name", "gender", "birthday")));
        }
        if (edge == "picture")
        {
            // This stub returns a blank texture of the requested size, 50 on each side when a size
            // isn't given, with nothing downloaded. Facebook returns the person's profile photo.
            return new FBResult("", null, new Texture2D(Size(args, "width"), Size(args, "height")) { name = "picture " + person["id"] });
        }
        if (edge == "friends" && person["id"] as string == Graph.MeId)
        {
            List<object> friends = Graph.Friends.Select(f => (object)Fields(f, args, "id", "name")).ToList();
            return new FBResult(Json.Serialize(new Dictionary<string, object> { { "data", friends } }));
        }
        return new FBResult("", "(#100) Unknown path components: /" + edge);
    }

    // graph.facebook.com/{user}/objects/{type}?access_token=&method=POST&object={json} creates an object,
    // .../{object id}?...&method=POST&object= updates it, .../{user}/objects/{type}?method=GET lists them newest first.
    static string OpenGraph(string url)
    {
        int q = url.IndexOf('?');
        string[] path = url.Substring(0, q < 0 ? url.Length : q).Split('/').Skip(3).ToArray();
        Dictionary<string, string> args = Args(q < 0 ? "" : url.Substring(q + 1));
        string value;
        if (!IsLoggedIn || !args.TryGetValue("access_token", out value) || value != token)
        {
            throw new Exception("400 Bad Request: invalid OAuth access token");
        }
        string user = path[0] == "me" ? UserId : path[0];
        bool list = path.Length == 3 && path[1] == "objects";
        List<object> objects = Graph.server.List("objects");
        if (args.TryGetValue("method", out value) && value == "POST")
        {
            Dictionary<string, object> posted = Json.Deserialize(args.TryGetValue("object", out value) ? value : "") as Dictionary<string, object>;
            Dictionary<string, object> target = list ? new Dictionary<string, object>() : objects.Cast<Dictionary<string, object>>().FirstOrDefault(o => (string)o["id"] == path[0] && (string)o["from"] == UserId);
            if (posted == null || target == null || list && user != UserId)
            {
                throw new Exception("400 Bad Request");
            }
            if (list)
            {
                target["id"] = (700000000000000L + objects.Count + 1).ToString();
                target["from"] = UserId;
                objects.Insert(0, target);
            }
            foreach (KeyValuePair<string, object> field in posted)
            {
                target[field.Key] = field.Value;
            }
            Graph.server.Save();
            return Json.Serialize(new Dictionary<string, object> { { "id", target["id"] } });
        }
        if (!list)
        {
            throw new Exception("404 Not Found");
        }
        List<object> found = new List<object>();
        foreach (Dictionary<string, object> o in objects.Cast<Dictionary<string, object>>().Where(o => (string)o["from"] == user && o.TryGetValue("type", out object type) && type as string == path[2]))
        {
            Dictionary<string, object> copy = new Dictionary<string, object>(o);
            Dictionary<string, object> profile = o.ContainsKey("profile_id") ? Graph.Find(o["profile_id"] as string) : null;
            if (profile != null)
            {
                copy["profile_id"] = new Dictionary<string, object> { { "id", profile["id"] }, { "name", profile["name"] } };
            }
            found.Add(copy);
        }
        return Json.Serialize(new Dictionary<string, object> { { "data", found } });
    }
}
