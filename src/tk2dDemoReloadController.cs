using UnityEngine;

/// <summary>
/// This demonstrates the onReload message sent by the included tk2dButton script.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
	void Reload()
	{
		// Reloads the current scene by index, restarting every object in it.
		Application.LoadLevel( Application.loadedLevel );
	}
}
