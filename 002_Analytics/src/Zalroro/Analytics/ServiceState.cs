/*
 * Subscription states with explicit codes that stay fixed when members are reordered.
 */
namespace Zalroro.Analytics
{
    public enum ServiceState
    {
        /// <summary>
        /// Subscribe states use 1xx codes and unsubscribe or ignore states use 2xx codes.
        /// </summary>
        FirstTimeSubscried = 100,
        FirstTimeUnsubscribed = 200,
        ReminderSubscribed = 110,
        ReminderIgnored = 220,
        ManualSubscribe = 120,
        ManualUnsubscribe = 210,
    }
}
