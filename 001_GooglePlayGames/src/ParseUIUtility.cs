/*
 * Syncs highscores through the server and, once the sync calls back, refreshes every marker's
 * state. When the sync returns early, the markers are not refreshed.
 */
using UnityEngine;

public class ParseUIUtility : MonoBehaviour 
{

    public ParseServer server;
    public MarkerContainer markers;

    public static ParseUIUtility Find()
    {
        return Finder.Find<ParseUIUtility>();
    }
 
    public void SyncHighscores()
    {
        server.SyncMyHighscores(OnSyncHighscores);
    }

    private void OnSyncHighscores()
    {
        foreach (var marker in markers.markers)
        {
            marker.UpdateState();
        }
    }
}
