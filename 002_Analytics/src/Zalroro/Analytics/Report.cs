/*
 * Every public report method ends in Send, which takes an event name, optional numeric parameters
 * and name/value pairs. Send builds one field dictionary and passes it to the analytics server
 * with a copy of the custom variables that are not null. Purchase and SocialReport put the item's
 * or the network's fields in front of the caller's pairs before calling Send. Flows are tracked
 * apart: RegisterFlow must run for a name before StartNewFlow can use it, and each FlowInstance
 * handed out remembers the last step it reported.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zalroro.Purchase;

namespace Zalroro.Analytics
{
    /// <summary>
    /// Publisher analytics: each report goes to the analytics server with its own fields and the custom
    /// variables that are set (not null) at that moment.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Reading a variable never set gives null.
        /// </summary>
        public class Variables : Dictionary<string, object>
        {
            /// <summary>
            /// Hides the base indexer, so a missing key reads as null only through a Variables
            /// reference; read through a Dictionary&lt;string, object&gt; reference it still throws
            /// KeyNotFoundException. Setting a key to null keeps the key, and Send then leaves it
            /// out.
            /// </summary>
            public new object this[string key]
            {
                get
                {
                    object value;
                    TryGetValue(key, out value);
                    return value;
                }
                set { base[key] = value; }
            }
        }

        /// <summary>
        /// Created on the first read of Instance and kept from then on.
        /// </summary>
        static Report instance;
        public readonly Variables CustomVariables = new Variables();
        /// <summary>
        /// Maps a flow name to its step names and their numbers, as given to RegisterFlow.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, int>> flows = new Dictionary<string, Dictionary<string, int>>();
        SocialAnalyticsProvider social;
        /// <summary>
        /// Counts flows started under all names together; each new FlowInstance takes the next
        /// value as its id, starting at 1.
        /// </summary>
        int flowsStarted;

        public static Report Instance
        {
            get { return instance ?? (instance = new Report()); }
        }

        public void RegisterFlow(string flowName, Dictionary<string, int> steps)
        {
            // The steps are copied, so later edits to the caller's dictionary change nothing here.
            // Registering a name again replaces its steps, and FlowInstances already started then
            // look up the new ones.
            flows[flowName] = new Dictionary<string, int>(steps);
        }

        public FlowInstance StartNewFlow(string flowName)
        {
            if (!flows.ContainsKey(flowName))
            {
                Debug.LogError("Zalroro: flow " + flowName + " is not registered");
                // The caller gets null; passing that null to ReportFlowStep logs an error and
                // sends nothing.
                return null;
            }
            return new FlowInstance(flowName, ++flowsStarted);
        }

        /// <summary>
        /// The step must be one of the flow's registered steps; the report carries its number and the number
        /// of the step this flow reported before it.
        /// </summary>
        public void ReportFlowStep(FlowInstance flow, string step, string status, Dictionary<string, double> parameters)
        {
            int number;
            // Example: with steps {open: 1, buy: 2}, reporting open sends stepNumber 1 with
            // previousStep 0, and then buy sends 2 with previousStep 1. An unknown step leaves
            // flow.step as it was.
            if (flow == null || !flows[flow.name].TryGetValue(step, out number))
            {
                Debug.LogError("Zalroro: step " + step + " is not in " + (flow == null ? "a started flow" : "flow " + flow.name));
                return;
            }
            Send("FlowStep", parameters, "flow", flow.name, "flowId", flow.id, "step", step, "stepNumber", number, "previousStep", flow.step, "status", status);
            // Updated only after a successful send, so the next report of this flow names this
            // step as the previous one.
            flow.step = number;
        }

        public void ReportEvent(string name)
        {
            Send(name, null);
        }

        public void ReportLevelStarted(int levelIndex, Dictionary<string, double> parameters)
        {
            Send("LevelStarted", parameters, "level", levelIndex);
        }

        public void ReportLevelCompleted(int levelIndex, Dictionary<string, double> parameters)
        {
            Send("LevelCompleted", parameters, "level", levelIndex);
        }

        public void ReportLevelFailed(int levelIndex, Dictionary<string, double> parameters)
        {
            Send("LevelFailed", parameters, "level", levelIndex);
        }

        public void ReportPurchaseStarted(PurchaseItem item)
        {
            Purchase("PurchaseStarted", item);
        }

        public void ReportPurchaseSuccess(PurchaseItem item, double amount, string currency, long timeStamp, string transactionId)
        {
            Purchase("PurchaseSuccess", item, "amount", amount, "currency", currency, "timeStamp", timeStamp, "transactionId", transactionId);
        }

        public void ReportPurchaseCancelled(PurchaseItem item)
        {
            Purchase("PurchaseCancelled", item);
        }

        public void ReportPurchaseFailed(PurchaseItem item, string error)
        {
            Purchase("PurchaseFailed", item, "error", error);
        }

        public void InitSocial(SocialAnalyticsProvider provider)
        {
            social = provider;
        }

        public void ReportSocialLoginSuccess(bool isNewUser, string userId)
        {
            SocialReport("SocialLoginSuccess", "newUser", isNewUser, "userId", userId);
        }

        public void ReportSocialLoginFailed(bool isNewUser)
        {
            SocialReport("SocialLoginFailed", "newUser", isNewUser);
        }

        public void ReportSocialLoginCancelled(bool isNewUser)
        {
            SocialReport("SocialLoginCancelled", "newUser", isNewUser);
        }

        public void ReportSocialLogout()
        {
            SocialReport("SocialLogout");
        }

        public void ReportSocialShareNoDialog()
        {
            SocialReport("SocialShareNoDialog");
        }

        public void ReportSocialFriendsLoaded(int count)
        {
            SocialReport("SocialFriendsLoaded", "count", count);
        }

        public void ReportSocialRequestSent(string sender, string receivers, long requestId)
        {
            SocialReport("SocialRequestSent", "sender", sender, "receivers", receivers, "requestId", requestId);
        }

        public void ReportRatingDialogShow()
        {
            Send("RatingDialogShow", null);
        }

        public void ReportRatingDialogYes()
        {
            Send("RatingDialogYes", null);
        }

        public void ReportRatingDialogNo()
        {
            Send("RatingDialogNo", null);
        }

        public void ReportAchievementUnlocked(string achievementId, Dictionary<string, double> parameters)
        {
            Send("AchievementUnlocked", parameters, "achievement", achievementId);
        }

        void Purchase(string name, PurchaseItem item, params object[] fields)
        {
            // The item's four fields come before the caller's, so a caller field with the same
            // name overwrites them in Send.
            Send(name, null, new object[] { "item", item.Name, "googlePlayId", item.GooglePlayId, "appStoreId", item.AppleAppStoreId, "consumable", item.Consumable }.Concat(fields).ToArray());
        }

        /// <summary>
        /// Social reports need InitSocial first; they name the provider's network.
        /// </summary>
        void SocialReport(string name, params object[] fields)
        {
            if (social == null)
            {
                Debug.LogError("Zalroro: " + name + " before InitSocial");
                return;
            }
            // The network is read at each report, so a change of the provider's current network
            // shows up in the next report.
            Send(name, null, new object[] { "network", social.CurrentNetwork }.Concat(fields).ToArray());
        }

        /// <summary>
        /// fields are name, value pairs.
        /// </summary>
        void Send(string name, Dictionary<string, double> parameters, params object[] fields)
        {
            Dictionary<string, object> report = new Dictionary<string, object>();
            // fields must hold an even count, with a string name at each even index and its value
            // right after it; a name given twice keeps its last value.
            for (int i = 0; i < fields.Length; i += 2)
            {
                report[(string)fields[i]] = fields[i + 1];
            }
            // Parameters go in after the fields, so a parameter with a field's name replaces that
            // field; null means no parameters.
            foreach (KeyValuePair<string, double> p in parameters ?? new Dictionary<string, double>())
            {
                report[p.Key] = p.Value;
            }
            // The variables are copied for each report, so setting one later does not alter a
            // dictionary already handed to Receive.
            ZalroroAnalytics.Server.Receive(name, report, CustomVariables.Where(v => v.Value != null).ToDictionary(v => v.Key, v => v.Value));
        }
    }
}
