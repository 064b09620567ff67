using UnityEngine;

/// <summary>
/// The publisher's identifiers and the main menu's ad calls. The values are placeholders for the
/// publisher's own.
/// </summary>
public class AdNetworkID_Android {

	public const string FLURRY_ID = "FLURRY_API_KEY";
	public const string PACKAGE_NAME = "com.publisher.flightgame";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string EMAIL_VERSION = "1.0";
	public const string EMAIL_ID = "support@publisher.example";
	public const string MORE_APPS_URL = "market://search?q=pub:Publisher";

	// The menus show the banner; a level hides it when it starts.
	public static void LoadAdNetworks()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AdMob.StartAdMob();
		}
	}

	// GameController sets ad_flag to 2 on the way back from a level: the menu then shows an
	// interstitial, once.
	public static void loadMainMenu()
	{
		if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("ad_flag") == 2)
		{
			AdMob.showInterstitial();
			PlayerPrefs.SetInt("ad_flag", 0);
		}
	}
}
