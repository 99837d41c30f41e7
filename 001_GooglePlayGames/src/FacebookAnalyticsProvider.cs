using UnityEngine;
using Zalroro.Analytics;

class FacebookAnalyticsProvider: SocialAnalyticsProvider{
	/// <summary>
	/// Implements the interface's property (new hides nothing here), so every caller sees
	/// Facebook.
	/// </summary>
	public new SocialNetwork? CurrentNetwork{
		get{
			return SocialNetwork.Facebook;
		}
	}
}
