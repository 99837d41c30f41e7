// Stand-in for the Play Games management API on www.googleapis.com: resets an achievement of the signed-in tester.
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static partial class Social
    {
        static Social()
        {
            WWW.hosts["www.googleapis.com"] = Management;
        }

        // games/v1management/achievements/{id}/reset: the progress reported so far is dropped.
        static string Management(string url)
        {
            Match reset = Regex.Match(url, "/games/v1management/achievements/([^/?]+)/reset$");
            if (!reset.Success)
            {
                throw new System.Exception("404 Not Found");
            }
            if (!user.authenticated)
            {
                throw new System.Exception("401 Unauthorized");
            }
            string id = reset.Groups[1].Value;
            bool occurred = reported.Remove(id);
            service.Save();
            return "{\"kind\":\"gamesManagement#achievementResetResponse\",\"definitionId\":\"" + id + "\",\"currentState\":\"REVEALED\",\"updateOccurred\":" + (occurred ? "true" : "false") + "}";
        }
    }
}
