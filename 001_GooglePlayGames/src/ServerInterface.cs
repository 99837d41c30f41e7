/*
 * Server contract: setup, an activity check, and a highscore sync with an optional completion
 * callback.
 */
using UnityEngine;
using System;

public abstract class ServerInterface : MonoBehaviour {

    public abstract void Initialize();

    public abstract bool IsActive();

    public abstract void SyncMyHighscores(Action onDone = null);
}
