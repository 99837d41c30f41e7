using UnityEngine;
using Zalroro.Analytics;

class FacebookAnalyticsProvider: SocialAnalyticsProvider{
	/// <summary>
	/// Hides, not overrides, the base property, so callers typed as SocialAnalyticsProvider do not
	/// see FB.
	/// </summary>
	public new SocialNetwork? CurrentNetwork{
		get{
			return SocialNetwork.FB;
		}
	}
}
