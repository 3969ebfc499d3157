/*
 * Forwards each call to a single Android Java object, fetched once from the AdFresca activity
 * class's static "instance" method in the static constructor. Each method returns without doing
 * anything on platforms other than Android. getTestDeviceId is the one call that returns a value.
 */
using UnityEngine;

public class AdFresca 
{	
	/// <summary>
	/// Only the static constructor sets this, and only on Android; on other platforms it stays
	/// null, so every method checks the platform before using it.
	/// </summary>
	private  static AndroidJavaObject _plugin;
	
	static AdFresca()
	{
		
		if( Application.platform != RuntimePlatform.Android )
		{
			return;
		}
		
		// The using block disposes only the class handle; the object returned by its static
		// "instance" method is kept in _plugin.
		using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.adfresca.AdFrescaActivity"))
		{
        	_plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
		}
	}
	
	public static void init(string apiKey)
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		_plugin.Call("init", apiKey);
	}
	
	public static void startSession()
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("startSession");
	}
	
	public static void loadAd()
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("loadAd");
	}
	
	/// <summary>
	/// Calls the same Java method name as the parameterless overload, passing slotType as an
	/// argument.
	/// </summary>
	public static void loadAd(int slotType)		
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("loadAd", slotType);
	}

	public static void showAd()
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("showAd");
	}
	
	public static void closeAd()
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("closeAd");
	}
	
	public static void setTimeoutInterval(int timeOutInterval)
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		_plugin.Call("setTimeoutInterval", timeOutInterval);
	}
	
	//Use this method whether user paid anything(Etc. In-App Purchase)
	public static void setIsInAppPurchasedUser(bool isBuy)
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		_plugin.Call("setIsInAppPurchasedUser", isBuy);
	}
	
	public static string getTestDeviceId()
	{
		// Returns an empty string instead of null on platforms other than Android.
		if( Application.platform == RuntimePlatform.Android )
			return _plugin.Call<string>("getTestDeviceId");
		else 
			return string.Empty;
	}
	
	public static void setCustomParameter(int index, bool isValue)
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		_plugin.Call("setCustomParameter", index, isValue);
	}
}
