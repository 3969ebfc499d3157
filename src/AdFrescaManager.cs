/*
 * Loads the API key for the current platform once, in the static constructor, and then starts the
 * AdFresca session at most once per run, guarded by isInit.
 */
using UnityEngine;

public static class AdFrescaManager  {
	
	static	public bool isInit;
	
	static string ApiKey;
	
	static AdFrescaManager()
	{
		ApiKey = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			ApiKey = AdFrescaXml.Getkey("ANDROID");
		}
		else
		{
			ApiKey = AdFrescaXml.Getkey("IOS");
		}
	}
	
	public static void AdFrescaStartSession()
	{
		//It is initailize only once
		if(isInit)
		{
			return;
		}
		Debug.Log (">>// AdFresca Api key loaded : " + !string.IsNullOrEmpty(ApiKey));
		AdFresca.init(ApiKey);
		AdFresca.startSession();
		
		// This is set only after init and startSession return, so if either throws, the flag stays
		// false.
		isInit = true;
		return;
	}
}
