/*
 * Contract for a source of the current multiplayer network time.
 */
namespace Zalroro.Analytics
{
    public interface MPAnalyticsProvider 
    {
        /// <summary>
        /// Exposed as a whole int, in units the interface doesn't fix.
        /// </summary>
        int CurrentNetworkTime { get; }
    }
}
