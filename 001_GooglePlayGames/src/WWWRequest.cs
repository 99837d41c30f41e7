/*
 * Wraps a Unity WWW download in a component on one shared GameObject named OBJECT_NAME, which is
 * created on first use. Create adds a new component per request and stores the URL and callback.
 * Nothing is fetched until StartRequest starts a coroutine that polls isDone each frame, then
 * hands itself and the WWW to the callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class WWWRequest : MonoBehaviour 
{
    #region Static Variables

    private const string OBJECT_NAME = "WWWRequestManager";

    #endregion
    #region Variables

    private WWW www;
    private string url;

    private Action<WWWRequest, WWW> onDoneRequest;

    #endregion
    #region Static Methods

    public static GameObject Find()
    {
        return GameObject.Find(OBJECT_NAME);
    }

    public static WWWRequest Create(string url, Action<WWWRequest, WWW> onDone = null)
    {
        GameObject obj = WWWRequest.Find();
        if (!obj)
        {
            obj = new GameObject(OBJECT_NAME);

        }

        WWWRequest request = obj.AddComponent<WWWRequest>();
        request.url = url;
        request.onDoneRequest = onDone;

        return request;
    }

    #endregion
    #region Methods

    public void StartRequest()
    {
        StartCoroutine(RequestCoroutine());
    }

    IEnumerator RequestCoroutine()
    {
        www = new WWW(url);
        while(!www.isDone)
        {
            yield return null;
        }

        // A null callback is allowed; the request then just finishes with no notification.
        if(onDoneRequest != null)
        {
            onDoneRequest(this, www);
        }
    }

    #endregion
}
