/*
 * Names the social networks and lets a provider report which one is current.
 */
namespace Zalroro.Analytics
{
    public enum SocialNetwork
    {
        /// <summary>
        /// Numbering starts at 1, so GooglePlus is 2, GameSpecific is 3, and default 0 is unnamed.
        /// </summary>
        Facebook = 1,
        GooglePlus,
        GameSpecific
    }

    public interface SocialAnalyticsProvider
    {
        /// <summary>
        /// Nullable, so null can mean no network.
        /// </summary>
        SocialNetwork? CurrentNetwork { get; }
    }
}
