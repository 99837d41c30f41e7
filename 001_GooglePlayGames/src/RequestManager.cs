using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's social requests: asks and challenges go to friends through a Facebook app request and
/// the server's mailbox; received ones are loaded from the mailbox, answered and removed.
/// </summary>
public class RequestManager : MonoBehaviour
{
    public List<Request> requests = new List<Request>();

    // The mailbox as stored; requests holds one of each set of equal requests.
    List<Request> received = new List<Request>();

    void Awake()
    {
        EventDispatcher.RegisterEvent(SocialManager.FRIENDS_LOADED, this, e => GetRequests());
        EventDispatcher.RegisterEvent(SocialManager.LOGGED_OUT, this, e => OnRequests(new string[0]));
    }

    public static RequestManager Find()
    {
        return Finder.Find<RequestManager>();
    }

    public int count
    {
        get { return requests.Count; }
    }

    public void GetRequests()
    {
        if (SocialManager.IsLoggedIn())
            ParseServer.Find().GetRequests(SocialManager.socialUser, OnRequests);
    }

    void OnRequests(string[] messages)
    {
        received = messages.Select(Request.FromString).ToList();
        requests = new List<Request>();
        foreach (Request request in received)
        {
            if (!requests.Contains(request))
                requests.Add(request);
        }
        if (count > 0)
            EventDispatcher.CallEvent(AnalitycsEvents.SocialOpenInbox.ToString(), count);
    }

    /// <summary>
    /// Takes the ticked requests: a gifted life is added, asks are answered, and every stored copy
    /// of a taken request leaves the mailbox.
    /// </summary>
    public void ResponceRequests(int[] indexes)
    {
        List<Request> taken = indexes.Select(i => requests[i]).ToList();
        foreach (Request request in taken)
        {
            EventDispatcher.CallEvent(AnalitycsEvents.SocialAcceptInbox.ToString(), request.GetTypeText());
            if (request.type == Request.TYPE_GIFT_LIFE)
                LivesController.Find().GetLives(1);
            Request answer = Request.FormAnswer(request);
            if (answer != null)
                ParseServer.Find().SendRequest(new[] { answer.reciever }, answer.ToString());
        }
        int[] stored = Enumerable.Range(0, received.Count).Where(i => taken.Contains(received[i])).ToArray();
        ParseServer.Find().RemoveRequests(SocialManager.socialUser, stored);
        received = received.Where(r => !taken.Contains(r)).ToList();
        requests = requests.Where(r => !taken.Contains(r)).ToList();
        EventDispatcher.CallEvent(AnalitycsEvents.SocialCompleteInbox.ToString(), "ok");
    }

    public void AskForLife()
    {
        Send(new Request { type = Request.TYPE_ASK_LIFE }, null);
    }

    public void ChallengeHighscores(int missionId, string userId)
    {
        Send(new Request { type = Request.TYPE_MISSION_CHELLENGE, additionalData = missionId.ToString() }, new[] { userId });
    }

    // The friends picked in the Facebook request dialog get the request in their mailbox; a player
    // not yet logged in logs in first.
    void Send(Request request, string[] to)
    {
        EventDispatcher.CallEvent(AnalitycsEvents.SocialInitRequest.ToString(), request.GetTypeText());
        if (SocialManager.IsLoggedIn())
        {
            Sent(request, to, "already logged in", string.Empty);
            return;
        }
        SocialManager.LoginTo(SocialNetworks.Facebook, result =>
        {
            FBResult login = (FBResult)result;
            if (SocialManager.IsLoggedIn())
                StartCoroutine(SentNamed(request, to));
            else
                Login(string.IsNullOrEmpty(login.Error) ? "cancel" : "error", login.Error);
        });
    }

    // The player's name comes with the profile, after the login has answered.
    IEnumerator SentNamed(Request request, string[] to)
    {
        while (string.IsNullOrEmpty(SocialManager.name))
            yield return null;
        Sent(request, to, "success", string.Empty);
    }

    void Sent(Request request, string[] to, string login, string error)
    {
        Login(login, error);
        request.senderID = SocialManager.socialUser;
        request.senderName = SocialManager.name;
        SocialManager.SendRequest(request.GetRequestText(), to, friends => ParseServer.Find().SendRequest(friends, request.ToString()));
    }

    void Login(string result, string error)
    {
        var login = new Dictionary<string, string>();
        login.Add("result", result);
        login.Add("error", error ?? string.Empty);
        EventDispatcher.CallEvent(AnalitycsEvents.SocialRequestLogin.ToString(), login);
    }
}
