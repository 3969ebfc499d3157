/*
 * Plays the feeding-stage sounds: random bite and finish clips, a hunger cry repeated every 5
 * seconds, and a thank-you sequence. The thank-you sequence animates the robot while its clip
 * plays, then resets it and calls FixManager.FixClear.
 */
using UnityEngine;
using System.Collections;

public class EatAudioManager : MonoSingleton<EatAudioManager> {
	
	public AudioClip[] EatClip;
	public AudioClip[] EatEndClip;
	public AudioClip BottleClip;
	public AudioClip thankyou;
	public AudioClip[] ThankyouClip;
	
	public AudioClip Catch;
	
	public AudioClip Hungry;
	
	InterActionController Head_1;
	MoveActionScript Head_1_move;
	
	InterActionController Hand_Left;
	InterActionController Hand_Right;
	InterActionController Hand_Left_Hand;
	InterActionController Hand_Right_Hand;

	bool Thanks;
	
	public void EatSound ()
	{
		audio.PlayOneShot(EatClip[Random.Range(0, EatClip.Length)]);
	}
	public void EatSound2 ()
	{
		audio.PlayOneShot(BottleClip);
	}
	public void TrumSound ()
	{
		audio.PlayOneShot(EatEndClip[Random.Range(0, EatEndClip.Length)]);
	}	
	
	/// <summary>
	/// Loops until stopped. StopCoroutine with a string only ends runs started by that same string,
	/// and FixManager.Btn_Map starts this one by name.
	/// </summary>
	public IEnumerator HungrySound ()
	{
		while (true)
		{
			audio.PlayOneShot(Hungry);
			yield return new WaitForSeconds(5.0f);
		}
	}
	void OnEnable ()
	{
		// Cleared on enable, so a thank-you run cut off by disabling does not block the next one.
		Thanks = false;
	}
	public IEnumerator ThankyouSound ()
	{
		// Thanks makes any repeat start a no-op until the running sequence finishes.
		if (Thanks) yield break;
		
		Thanks = true;
		
		StopCoroutine("HungrySound");
		
		
		MonoSingleton<MainManager>.inst.ActionStop();
		MonoSingleton<MainManager>.inst.FixRobot.GetComponent<InterActionPlay>().ActionPlay();
		
		audio.clip = ThankyouClip[Random.Range(0, ThankyouClip.Length)];
		audio.Play();
		
		
		Head_1 = MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Head").FindChild("Head_1").GetComponent<InterActionController>();
		Head_1_move = MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Head").FindChild("Head_1").GetComponent<MoveActionScript>();
		
		Head_1_move.fEndTime = -1f;
		
		Head_1.Action();
		
		MonoSingleton<MainManager>.inst.RandomAction();
		
		MonoSingleton<MainManager>.inst.EyeHappy();
		
		
		MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Head").GetComponent<InterActionController>().Action();
		
		// Waits for the chosen clip plus half a second; for example, a 2 s clip keeps the robot
		// animating for 2.5 s.
		yield return new WaitForSeconds(audio.clip.length + 0.5f);
		
		MonoSingleton<MainManager>.inst.FixRobot.GetComponent<InterActionPlay>().ActionStop();
		
		
		MonoSingleton<MainManager>.inst.ActionStop();
		
		MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Head").GetComponent<InterActionController>().InitAction();
		
		MonoSingleton<FixManager>.inst.Robot_FIX.collider.enabled = true;
		
		MonoSingleton<MainManager>.inst.EyePlay();
		
		Thanks = false;
		
		Head_1.InitAction();
		
    // FixClear arms FixManager.Btn_FixUFO, so the UFO scene can open only after this sequence
    // completes.
    MonoSingleton<FixManager>.inst.FixClear();
	}
}
