using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One run of a mission as the level analytics report it: each public field is one value.
/// </summary>
public class PlayerMissionStatistic
{
    public int levelIndex;
    public string mission;
    public float time;
    public int distance;
    public int coins;
    public int score;
    public int stars;
    public int tasks;

    public string Serialize()
    {
        return MiniJSON.Json.Serialize(GetType().GetFields().ToDictionary(f => f.Name, f => f.GetValue(this)));
    }
}
