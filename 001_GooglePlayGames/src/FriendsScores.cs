/*
 * Keeps friends' mission scores in a static map, keyed by friend ID and then by mission
 * identifier, and persists that map to PlayerPrefs as JSON under one key. Save serializes the
 * whole map and flushes PlayerPrefs. Load replaces the map only when a non-empty string is stored,
 * so with nothing saved the map in memory stays as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

public class FriendsScores : MonoBehaviour
{
    public static Dictionary<string, Dictionary<string, int>> highscores = new Dictionary<string, Dictionary<string, int>>();

    public static void Save()
    {
        string data = Json.Serialize(highscores);
        PlayerPrefs.SetString("FriendsHighscores", data);
        PlayerPrefs.Save();
    }
    
    public static void Load()
    {
        string data = PlayerPrefs.GetString("FriendsHighscores");

        if (!string.IsNullOrEmpty(data))
        {
            // The JSON comes back as untyped maps, so each friend's map is converted to mission scores.
            Dictionary<string, object> stored = Json.Deserialize(data) as Dictionary<string, object>;
            // Each friend value must be a JSON object and each score must be convertible to int;
            // otherwise the cast or Convert.ToInt32 throws and the map keeps its earlier contents.
            highscores = stored == null ? null : stored.ToDictionary(f => f.Key, f => ((Dictionary<string, object>)f.Value).ToDictionary(m => m.Key, m => System.Convert.ToInt32(m.Value)));

            // Falls back to an empty map when the stored JSON is not a map.
            if (highscores == null)
            {
                highscores = new Dictionary<string, Dictionary<string, int>>();
            }
        }
    }

    public static string GetLastMission(string friendID)
    {
        List<string> MissionsId = new List<string>();
        if (MissionsId.Count > 0)
        {
            for (int i = 0; i < MissionsId.Count - 1; i++)
            {
                if (i == 0 && highscores[friendID][MissionsId[0]] == 0)
                {
                    return MissionsId[0];
                }
                if (highscores[friendID][MissionsId[i + 1]] == 0 && highscores[friendID][MissionsId[i]] != 0)
                {
                    return MissionsId[i + 1];
                }
            }
        }
     return "none";
    }
}
