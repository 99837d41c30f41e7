using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    [Fact]
    public void Explore()
    {
        using (Run run = new Run())
        {
            run.Do("wait 0.5", "tap NotifyOk", "wait 0.5", "tap NotifyNo", "wait 0.5");
            Mission m = Scenes.missionManager.missions[0];
            MissionProgress mp = m.gameObject.AddComponent<MissionProgress>();
            mp.mission = m; m.progress = mp;
            run.Do("wait 0.1");
            Scenes.missionManager.StartAvailable();
            run.Do("tap Play", "wait 25", "screen");
            Scenes.missionManager.Restart();
            run.Do("wait 1");
            System.IO.File.WriteAllText("/tmp/scratch/explore.txt", run.Log);
        }
    }
}
