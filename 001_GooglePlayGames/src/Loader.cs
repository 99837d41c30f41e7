/*
 * Starts an async load of the scene at sceneIndex when Load is called, and copies its progress
 * onto the bar every frame.
 */
using UnityEngine;

public class Loader : MonoBehaviour 
{
    public int sceneIndex = 1;
    public UIProgressBar progressBar;

    private AsyncOperation loading;

    void Start()
    {
        progressBar.progress = 0f;
    }

    public void Load()
    {
        loading = Application.LoadLevelAsync(sceneIndex);
    }

    void Update()
    {
        // Before Load is called there is no operation, so the bar stays at zero.
        if (loading != null)
        {
            progressBar.progress = loading.progress;
        }
    }
}
