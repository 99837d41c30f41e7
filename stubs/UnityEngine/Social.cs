// Stand-in for Unity's Social API as the Play Games platform answers it: a local sign-in and an achievement store.
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
    }

    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    // Progress is in percent, as in Unity: an achievement is completed at 100. The sign-in lasts until the
    // app ends, as the plugin's does; the service's progress is kept in a file beside the PlayerPrefs file.
    public static partial class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string id
            {
                // A fixed id and name while signed in; the real platform gives the player's own.
                get { return authenticated ? "g01234567890123456789" : "0"; }
            }

            public string userName
            {
                get { return authenticated ? "Local Player" : ""; }
            }

            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds, answering later through Engine.Post; the real one can
                // fail.
                Engine.Post(() =>
                {
                    authenticated = true;
                    callback?.Invoke(true);
                });
            }
        }

        sealed class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }

            public bool completed
            {
                get { return percentCompleted >= 100; }
            }
        }

        static readonly LocalUser user = new LocalUser();
        static readonly JsonFile service = new JsonFile(".playgames.json");

        internal static void Reset()
        {
            user.authenticated = false;
        }

        static Dictionary<string, object> reported
        {
            get { return service.Data; }
        }

        public static ILocalUser localUser
        {
            get { return user; }
        }

        // Progress never goes down; a report before sign-in fails.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                object old;
                reported.TryGetValue(achievementID, out old);
                reported[achievementID] = Math.Max(Convert.ToDouble(old), progress);
                service.Save();
            }
            Engine.Post(() => callback?.Invoke(ok));
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] all = reported.Select(p => (IAchievement)new Achievement { id = p.Key, percentCompleted = Convert.ToDouble(p.Value) }).ToArray();
            Engine.Post(() => callback?.Invoke(user.authenticated ? all : new IAchievement[0]));
        }

        public static void ShowAchievementsUI()
        {
            if (!user.authenticated)
            {
                Debug.LogError("Social: ShowAchievementsUI can only be called after authentication.");
                return;
            }
            // Only logs counts; Unity's would show the platform's achievements screen.
            Debug.Log("Social: achievements UI shows " + reported.Count + " achievements, " + reported.Count(p => Convert.ToDouble(p.Value) >= 100) + " completed");
        }
    }
}
