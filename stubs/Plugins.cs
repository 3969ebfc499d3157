// Stand-ins for the two Android plug-ins: the alert dialog of EtceteraAndroid and the AdMob ad
// banner. Nothing is shown; each alert and banner is reported to the host, and the host presses
// an alert's buttons.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	// The buttons of the alert on screen, none when it is closed.
	public static string[] alertButtons = new string[0];

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		alertButtons = new[] { positiveButton, negativeButton };
		Host.Report("alert " + title + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	// Host side: presses a button of the alert on screen, which closes it.
	public static bool alertButtonClicked(string label)
	{
		if (Array.IndexOf(EtceteraAndroid.alertButtons, label) < 0) return false;
		EtceteraAndroid.alertButtons = new string[0];
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(label);
		return true;
	}
}

public enum AdMobAndroidAd { Banner, SmartBanner }

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class AdMobAndroid
{
	// The banner on screen, null when none is.
	public static string banner;

	public static void init(string publisherId) { }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banner = type + " " + placement;
		Host.Report("banner " + banner);
	}

	public static void refreshAd() { }

	public static void destroyBanner()
	{
		if (banner != null) Host.Report("banner removed " + banner);
		banner = null;
	}
}
