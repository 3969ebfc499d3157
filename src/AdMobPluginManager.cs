/*
 * Wraps the AdMobAndroid plugin in static calls. The static constructor initializes the plugin
 * before the first banner call, and each create method places a banner and then refreshes it.
 */
using UnityEngine;

public static class AdMobPluginManager 
{
	/// <summary>
	/// CreateAdmob casts these values straight to AdMobAdPlacement, so their numbers must keep
	/// matching that enum.
	/// </summary>
	public enum AdMobPosition
	{
		TopLeft = 0,
		TopCenter = 1,
		TopRight = 2,
		Centered = 3,
		BottomLeft = 4,
		BottomCenter = 5,
		BottomRight = 6
	}
	
	
	static AdMobPluginManager()
	{
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
	}
	
	public static void CreateAdmobBigSize()
	{
		AdMobAndroid.createBanner(AdMobAndroidAd.Banner, AdMobAdPlacement.Centered);
		AdMobAndroid.refreshAd();
	}
	public static void CreateAdmob(AdMobPosition position)
	{
		AdMobAndroid.createBanner(AdMobAndroidAd.SmartBanner, (AdMobAdPlacement)position);
		AdMobAndroid.refreshAd();
	}
	
	public static void DestroyAdmob()
	{
		AdMobAndroid.destroyBanner();
	}
}
