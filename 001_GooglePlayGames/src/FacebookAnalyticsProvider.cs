using UnityEngine;
using Zalroro.Analytics;

class FacebookAnalyticsProvider: SocialAnalyticsProvider{
	/// <summary>
	/// Implements the interface's property, so every caller sees
	/// Facebook.
	/// </summary>
	public SocialNetwork? CurrentNetwork{
		get{
			return SocialNetwork.Facebook;
		}
	}
}
