/// <summary>
/// Lists three ad placements: bottom banner, top banner and full screen.
/// </summary>
public enum FlurryAdPlacement
{
	BannerBottom,
	BannerTop,
	FullScreen
}
