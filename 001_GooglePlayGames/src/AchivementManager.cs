/*
 * Holds the Achivement components found among its children and sends sync calls out to each of
 * them. It can sync them locally or against a server list matched by id. An editor menu command
 * can also build those components from a CSV text asset.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Linq;

public class AchivementManager : MonoBehaviour
{
    public Achivement[] achivements;
    public TextAsset achievemtsData;

    [ContextMenu("GenerateAchievements")]
    void GenerateAchievements()
    {
        int counter = 0;
        if (achievemtsData)
        {
            var lines = achievemtsData.text.Split('\n');
            foreach (var line in lines)
            {
                counter++;
                var elems = line.Trim().Split(',');
                var achivementName = elems[0];
                var achivementId = elems[1].Replace("\"", string.Empty);

                var achivementObj = new GameObject(string.Format("achievement{0}_{1}", counter, achivementName));
                var achivement = achivementObj.AddComponent<Achivement>();
                achivement.achivementId = achivementId;
                achivement.task = achivementObj.AddComponent<CountTask>();
                achivementObj.transform.parent = this.transform;
            }
        }
        GetAchivements();
    }

    [ContextMenu("GetAchivements")]
    void GetAchivements()
    {
        achivements = GetComponentsInChildren<Achivement>();
    }

    public void UpdateAchivements()
    {
        foreach (var achivm in achivements)
        {
            achivm.Sync();
        }
    }

    public void UpdateAchivements(IAchievement[] achivements)
    {
        foreach (var achivemn in this.achivements)
        {
            var ach = achivemn;
            // An id missing from the server list gives null, which Sync ignores.
            ach.Sync(achivements.FirstOrDefault(e => e.id == ach.achivementId));
        }
    }
}
