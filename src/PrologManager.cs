/*
 * Shows the space background and title music on enable; after five seconds, or on an earlier
 * Btn_Start, it swaps to the sky background and moves from PrologScene to FixScene.
 */
using UnityEngine;

public class PrologManager : MonoBehaviour {
	void Btn_Start() {
		CancelInvoke ("Btn_Start");
		MonoSingleton<MainManager>.inst.SpaceBG.SetActive (false);
		MonoSingleton<MainManager>.inst.SkyBG.SetActive (true);
		MonoSingleton<MainManager>.inst.PrologScene.SetActive (false);
		MonoSingleton<MainManager>.inst.FixScene.SetActive (true);
	}

	void OnEnable() {
		MonoSingleton<MainManager>.inst.SpaceBG.SetActive (true);
		if( MonoSingleton<MainManager>.inst.audio.clip.name != "title_bgm" )
			MonoSingleton<MainManager>.inst.TitleBGMPlay ();
		Invoke ("Btn_Start", 5f);
	}
}
