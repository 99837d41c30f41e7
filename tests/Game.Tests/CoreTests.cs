/*
 * Checks the core pieces the other tests build on: the scene load at start, PlayerData saved and
 * loaded across runs, Timer under time scale and pause, EventDispatcher registrations tied to an
 * owner, and Finder lookups. Each test owns one Run. Only the persistence test passes the first
 * run's prefs path into a second Run to see the saved values come back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void StartupLoadsTheGameSceneAndInitializesIt()
    {
        using (Run run = new Run())
        {
            // Before any wait the game is still in scene 0; one second later it shows scene 1.
            Assert.Equal(0, Application.loadedLevel);
            string screen = run.Do("wait 1", "screen");
            Assert.Contains("scene 1", screen);
            Assert.NotNull(Finder.Find<Initializer>());
        }
    }

    [Fact]
    public void PlayerDataSavedInOneRunIsLoadedInTheNext()
    {
        string prefs;
        using (Run first = new Run())
        {
            prefs = first.prefs;
            // Fresh prefs start with 10 lives and 5 death saves.
            Assert.Equal(10, PlayerData.lives);
            Assert.Equal(5, PlayerData.deathSaveCount);
            PlayerData.coinsTotal = 120;
            PlayerData.highscore = 900;
            PlayerData.lives = 3;
            PlayerData.sound = 0;
            PlayerData.music = 0;
            // Save before quit writes the changed values to the prefs file the second run loads.
            PlayerData.Save();
            first.Do("quit");
        }
        using (Run second = new Run(prefs))
        {
            Assert.Equal(120, PlayerData.coinsTotal);
            Assert.Equal(900, PlayerData.highscore);
            Assert.Equal(3, PlayerData.lives);
            Assert.Equal(0, PlayerData.sound);
            Assert.Equal(0, PlayerData.music);
            // A saved sound setting of 0 turns sound clips off after loading.
            Assert.False(SoundClipWrap.enableSounds);
        }
    }

    [Fact]
    public void TimerRepeatsRunsOnUnscaledTimeAndStandsStillWhenPaused()
    {
        using (Run run = new Run())
        {
            run.Do("wait 1");
            int scaled = 0, unscaled = 0;
            // With the scale at 1, a 0.5 s repeating timer fires twice in 1.1 s, at 0.5 and 1.0.
            Timer.Create(0.5f).onTimeUp += t => scaled++;
            Timer real = Timer.Create(0.5f, true);
            real.onTimeUp += t => unscaled++;
            run.Do("wait 1.1");
            Assert.Equal(2, scaled);
            Time.timeScale = 0;
            // At time scale 0 the scaled timer stays at 2. The unscaled one fires at 1.5 and 2.0
            // as well, reaching 4.
            run.Do("wait 1");
            Assert.Equal(2, scaled);
            Assert.Equal(4, unscaled);
            // A paused timer fires no more, even on unscaled time.
            real.isPaused = true;
            run.Do("wait 1");
            Assert.Equal(4, unscaled);
            // Time.timeScale is global, so it is set back for the tests that follow.
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void EventDispatcherCallsRegisteredHandlersUntilUnregisteredOrTheOwnerIsGone()
    {
        using (Run run = new Run())
        {
            List<object> got = new List<object>();
            GameObject owner = new GameObject("owner");
            System.Action<object> handler = got.Add;
            EventDispatcher.RegisterEvent("TEST", owner, handler);
            // Trace: 1 arrives while registered; 2 is lost after unregistering; 3 is lost once the
            // owner is destroyed. So only 1 is collected.
            EventDispatcher.CallEvent("TEST", 1);
            EventDispatcher.UnregisterEvent("TEST", owner, handler);
            EventDispatcher.CallEvent("TEST", 2);
            EventDispatcher.RegisterEvent("TEST", owner, handler);
            Object.DestroyImmediate(owner);
            EventDispatcher.CallEvent("TEST", 3);
            Assert.Equal(new object[] { 1 }, got);
        }
    }

    [Fact]
    public void FinderFindsRegisteredAndLaterActiveBehaviours()
    {
        using (Run run = new Run())
        {
            run.Do("wait 1");
            // Finder returns the same Initializer Unity finds in the scene.
            Assert.Same(Object.FindObjectsOfType<Initializer>()[0], Finder.Find<Initializer>());
            SocialContainer later = new GameObject("later").AddComponent<SocialContainer>();
            // A behaviour added after start is found as well.
            Assert.Same(later, Finder.Find<SocialContainer>());
            // With no such behaviour in the scene, Finder returns null.
            Assert.Null(Finder.Find<DailyChelengeReward>());
        }
    }
}
