/// <summary>
/// Holds one shared string constant, "RemoveAds", named as a preference tag.
/// </summary>
public class GameConstants {
	public const string remove_Ads_Preference_Tag = "RemoveAds";
}
