/*
 * Models a social request between players: an integer type plus sender, receiver and a free-form
 * payload. Requests travel as MiniJSON text. ToString writes type, sender name, sender id and
 * AdditionalData, and FromString reads the same four keys back, so the receiver is not carried.
 * FormAnswer turns an incoming request into the reply the local player would send, using the
 * signed-in identity from SocialManager. The text methods turn the type into display strings, and
 * Equals lets ask-life and challenge requests from one sender compare equal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Request
{
    /// <summary>
    /// Type codes stored in type and in the JSON "type" field; any other value falls to each
    /// switch's default branch.
    /// </summary>
    public const int TYPE_NOTIFY = 0;
    public const int TYPE_ASK_LIFE = 1;
    public const int TYPE_GIFT_LIFE = 2;
    public const int TYPE_MISSION_CHELLENGE = 3;
    public const int TYPE_DAILY_LIFE = 4;

    public int type;
    public string senderName = string.Empty;
    public string senderID = string.Empty;
    /// <summary>
    /// Set only by FormAnswer; neither ToString nor FromString includes it.
    /// </summary>
    public string reciever = string.Empty;
    /// <summary>
    /// For a challenge this holds a mission index as integer text, which the text methods parse.
    /// </summary>
    public string additionalData = string.Empty;

    /// <summary>
    /// Returns a short label for the type; daily-life and unknown types give an empty string.
    /// </summary>
    public string GetTypeText() {
        string str = string.Empty;
        switch (type) {
            case TYPE_NOTIFY:
                str = "Notify";
                break;
            case TYPE_ASK_LIFE:
                str = "life ask";
                break;
            case TYPE_GIFT_LIFE:
                str = "life";
                break;
            case TYPE_MISSION_CHELLENGE:
                str = "challenge";
                break;
        }

        return str;
    }

    /// <summary>
    /// Needs a JSON object with all four keys; a missing key throws KeyNotFoundException, and
    /// non-object text leaves dict null. Convert.ToInt32 is used because MiniJSON returns whole
    /// numbers as long.
    /// </summary>
    public static Request FromString(string data)
    {
        var dict = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
        Request request = new Request();
        request.type = Convert.ToInt32(dict["type"]);
        request.senderName = dict["senderName"].ToString();
        request.senderID = dict["senderID"].ToString();
        request.additionalData = dict["AdditionalData"].ToString();
        return request;
    }

    /// <summary>
    /// Builds the local player's reply to baseRequest, addressed to its sender; null means the type
    /// gets no reply.
    /// </summary>
    public static Request FormAnswer(Request baseRequest)
    {
        var request = new Request();
        request.senderID = SocialManager.socialUser;
        request.senderName = SocialManager.name;
        request.reciever = baseRequest.senderID;

        switch (baseRequest.type) {
            // Reports analytics as a "daily notification" init, an "already logged in" login
            // result and a cancelled send to the original sender, then replies with a life gift.
            case TYPE_DAILY_LIFE: {
                    var dialog = new Dictionary<string, string>();
                    dialog.Add("result", "already logged in");
                    dialog.Add("error", string.Empty);
                    EventDispatcher.CallEvent(AnalitycsEvents.SocialInitRequest.ToString(), "daily notification");
                    EventDispatcher.CallEvent(AnalitycsEvents.SocialRequestLogin.ToString(), dialog);

                    var sendRequestParams = new Dictionary<string, object>();
                    sendRequestParams.Add("sender", SocialManager.socialUser);
                    sendRequestParams.Add("recievers", baseRequest.senderID);
                    sendRequestParams.Add("recipients", "1");
                    sendRequestParams.Add("request", string.Empty);
                    sendRequestParams.Add("result", "cancel");
                    EventDispatcher.CallEvent(AnalitycsEvents.SocialSendRequest.ToString(), sendRequestParams);

                    request.type = TYPE_GIFT_LIFE;
                }
                break;
            case TYPE_ASK_LIFE:
                request.type = TYPE_GIFT_LIFE;
                break;
            // Gifts and challenges are end points, so no reply is built.
            case TYPE_GIFT_LIFE:
                return null;
            case TYPE_MISSION_CHELLENGE:
                return null;
            // Notify and any unknown type are answered with a notify request.
            default:
                request.type = TYPE_NOTIFY;
                break;
        }

        return request;
    }

    /// <summary>
    /// Key names, including the capital A in AdditionalData, must match the ones FromString reads.
    /// </summary>
    public override string ToString()
    {
        var request = new Dictionary<string, object>();
        request.Add("type", type);
        request.Add("senderName", senderName);
        request.Add("senderID", senderID);
        request.Add("AdditionalData", additionalData);
        return MiniJSON.Json.Serialize(request);
    }

    /// <summary>
    /// A challenge shows its mission one-based: additionalData "4" gives "at 5 mission".
    /// Non-integer additionalData makes int.Parse throw.
    /// </summary>
    public string GetMessageText() {
        switch (type) {
            case Request.TYPE_NOTIFY:
                return string.Format("{0} sent you a test request", this.senderName);
            case Request.TYPE_ASK_LIFE:
                return string.Format("{0} ask you to send a life", this.senderName);
            case Request.TYPE_GIFT_LIFE:
                return string.Format("{0} gifts you a live", this.senderName);
            case Request.TYPE_MISSION_CHELLENGE:
                int mission = int.Parse(this.additionalData);
                return string.Format("{0} laughts on your score at {1} mission!", this.senderName, mission + 1);
            case TYPE_DAILY_LIFE:
                return string.Format("Send a life to {0}", this.senderName);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Differs from GetMessageText only in the wording for notify and gift-life requests.
    /// </summary>
    public string GetRequestText() {
        switch (type) {
            case Request.TYPE_NOTIFY:
                return string.Format("It's just a test request");
            case Request.TYPE_ASK_LIFE:
                return string.Format("{0} ask you to send a life", this.senderName);
            case Request.TYPE_GIFT_LIFE:
                return string.Format("{0} sent you a life", this.senderName);
            case Request.TYPE_MISSION_CHELLENGE:
                int mission = int.Parse(this.additionalData);
                return string.Format("{0} laughts on your score at {1} mission!", this.senderName, mission + 1);
            case TYPE_DAILY_LIFE:
                return string.Format("Send a life to {0}", this.senderName);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Two ask-life requests from the same sender are equal, and so are two challenges from the
    /// same sender with the same additionalData. Every other pair falls back to reference equality.
    /// For example, two gift-life requests from one sender are unequal unless they are the same
    /// object.
    /// </summary>
    public override bool Equals(object obj)
    {
        var other = obj as Request;
        if (other != null
                && (other.type == TYPE_MISSION_CHELLENGE && this.type == TYPE_MISSION_CHELLENGE && this.additionalData == other.additionalData
                || other.type == TYPE_ASK_LIFE && this.type == TYPE_ASK_LIFE) && this.senderID == other.senderID)
            return true;
        else
            return base.Equals(obj);
    }
}
