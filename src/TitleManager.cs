/*
 * Shows the start button after one second and loops a UFO beep while the title runs; starting
 * hides the title, shows the prologue and adds a top-centre banner.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {
	public GameObject Btn;

	public AudioSource UFO_beep;

	void Btn_Start() {
		MonoSingleton<MainManager>.inst.Title.SetActive (false);
		MonoSingleton<MainManager>.inst.PrologScene.SetActive (true);

		AdMobPluginManager.CreateAdmob (AdMobPluginManager.AdMobPosition.TopCenter);
	}

	void Start() {
		Invoke ("BtnIn", 1.0f);

		StartCoroutine ("UFO_BeepAudio");
	}


	void BtnIn() {
		Btn.SetActive (true);
	}

	IEnumerator UFO_BeepAudio() {
		while ( true ) {
			UFO_beep.Play();
			// Each beep plays for two thirds of the clip, so a 3 s clip sounds for 2 s, followed
			// by 0.5 s of silence.
			yield return new WaitForSeconds( UFO_beep.clip.length / 1.5f);
			UFO_beep.Stop();
			yield return new WaitForSeconds( 0.5f);
		}
	}
}
