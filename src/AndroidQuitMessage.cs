/*
 * Shows a quit dialog when Escape, the Android back key, is pressed. It quits when the button
 * label sent back equals the localized END string.
 */
using UnityEngine;

public class AndroidQuitMessage : MonoSingleton<AndroidQuitMessage> {
	public void Create()
	{
		// Keeps this object across scene loads, so the alert handler stays subscribed.
		DontDestroyOnLoad(this);
	}
	
	void OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
	}
	
	
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			EtceteraAndroid.showAlert (string.Empty, StringBag.GetString("QUIT"), StringBag.GetString("END"), StringBag.GetString("NO"));
		}
	}
	
	void AlertButtonClicked( string button )
	{
		if (button == StringBag.GetString("END"))
		{
			Application.Quit();
		}
	}
}
