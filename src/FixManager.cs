/*
 * Runs the repair stage. OnEnable resets flags, shows every shadow part, and shuffles HidePos into
 * SetPos. Update then swaps the intro SubCamera for the robot once the camera reaches y 0.
 * AttachItem calls Btn_Map when every shadow part is filled, which wires the built robot into
 * MainManager and opens feeding. EatAudioManager later calls FixClear, which lets Btn_FixUFO
 * switch to the UFO scene.
 */
using UnityEngine;
using System.Collections;

public class FixManager : MonoSingleton<FixManager> {
	
	public GameObject SubCamera;
	
	/// <summary>
	/// True while a part or food item is being dragged; AttachItem and EatItem set it on press and
	/// clear it on release.
	/// </summary>
	public bool b_Object;

	public InterActionController Menual;
	public InterActionPlay Monster_Menual;
	
	MoveActionScript Monster_Map;

	public GameObject Shadow_Robot;
	
	public GameObject mouse;

	public Transform Robot;

	public Transform UFO;

	public InterActionController Btn_FIX;

	public Transform Robot_FIX;
			
	public Transform[] HidePos;
	public Transform[] SetPos;
		
	int[] array;
	
	public Transform ShadowPartsManager;
	
	/// <summary>
	/// Gates EatItem presses. Btn_Map sets it and OnEnable clears it.
	/// </summary>
	public bool b_EatObject;
		
	bool b_FixUFO;
	
	public GameObject[] EatEff;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// This is an exact float test, so the switch happens only on a frame where the camera's y
		// is exactly 0f.
		if (SubCamera.transform.position.y == 0f && SubCamera.activeSelf)
		{
			Robot.gameObject.SetActive(true);
			SubCamera.SetActive(false);
			
			AdMobPluginManager.DestroyAdmob();
		}
	}
	
	void OnEnable()
	{
		if (!MonoSingleton<MainManager>.inst.SkyBG.activeSelf)
		{
			MonoSingleton<MainManager>.inst.SkyBG.SetActive(true);
		}
		
		Shadow_Robot.SetActive(false);
		
		for (int i=0; i<ShadowPartsManager.childCount; i++)
		{
			ShadowPartsManager.GetChild(i).gameObject.SetActive(true);
		}
		
		SetNum = 0;
		
		b_EatObject = false;
		
		b_Object = false;
		
		b_FixUFO = false;
		
		// Kept off until the thank-you sequence in EatAudioManager turns it back on.
		Robot_FIX.collider.enabled = false;
		
		Monster_Map = Monster_Menual.GetComponent<MoveActionScript>();
		Monster_Map.vMoveTargetPosition = Vector3.zero.sYZ(5f, 165.0f);
		
		// array and SetPos are rebuilt on each enable, so Suffle starts from identity order and
		// SetPosition starts from slot 0.
		array = new int[HidePos.Length];
		SetPos = new Transform[HidePos.Length];
		for (int i=0; i<HidePos.Length; i++)
		{
			array[i] = i;
		}
		Suffle();
		
		SubCamera.SetActive(true);
		MonoSingleton<MainManager>.inst.FixBGMPlay();
	}
	
	void OnDisable()
	{
		Robot.gameObject.SetActive(false);
	}
	
	IEnumerator Btn_menual ()
	{
		// Ignored while the intro camera is still active.
		if (SubCamera.activeSelf) yield break;
		
		Menual.Stop();
		
		Monster_Menual.gameObject.SetActive(true);
		Monster_Menual.ActionPlay();
		
		yield return new WaitForSeconds(0.3f);
		
		Shadow_Robot.SetActive(true);
	}
		
	public void Btn_Map ()
	{
		MonoSingleton<MainManager>.inst.ALL_Head = Robot_FIX.FindChild("Head").GetComponent<InterActionController>();
		MonoSingleton<MainManager>.inst.Head_1 = Robot_FIX.FindChild("Head").FindChild("Head_1").GetComponent<InterActionController>();
		MonoSingleton<MainManager>.inst.Hand_Left = Robot_FIX.FindChild("ARM_LEFT").FindChild("arm").GetComponent<InterActionController>();
		MonoSingleton<MainManager>.inst.Hand_Left_Hand = Robot_FIX.FindChild("ARM_LEFT").FindChild("arm").FindChild("hand").GetComponent<InterActionController>();
		MonoSingleton<MainManager>.inst.Hand_Right = Robot_FIX.FindChild("ARM_RIGHT").FindChild("arm").GetComponent<InterActionController>();
		MonoSingleton<MainManager>.inst.Hand_Right_Hand = Robot_FIX.FindChild("ARM_RIGHT").FindChild("arm").FindChild("hand").GetComponent<InterActionController>();
		// Eye0 and Eye1 are optional; when one is missing, MainManager keeps whichever eye it
		// already had.
		if (Robot_FIX.FindChild("Head").FindChild("Eye0") != null) MonoSingleton<MainManager>.inst.Eye0 = Robot_FIX.FindChild("Head").FindChild("Eye0").GetComponent<tk2dSpriteAnimator>();
		if (Robot_FIX.FindChild("Head").FindChild("Eye1") != null) MonoSingleton<MainManager>.inst.Eye1 = Robot_FIX.FindChild("Head").FindChild("Eye1").GetComponent<tk2dSpriteAnimator>();
		
		MonoSingleton<MainManager>.inst.EyePlay();
		
		// The int overload returns 0 or 1, so each arm is picked half the time. The left arm
		// rotates by 50 and 100, the right by -60 and -100.
		if (Random.Range(0, 2) == 0)
		{
			MonoSingleton<MainManager>.inst.Hand_Left.GetComponent<RotateActionScript>().Amount = 50;
			MonoSingleton<MainManager>.inst.Hand_Left_Hand.GetComponent<RotateActionScript>().Amount = 100;
			
			MonoSingleton<MainManager>.inst.Hand_Left.Action();
			MonoSingleton<MainManager>.inst.Hand_Left_Hand.Action();
		}
		else
		{
			MonoSingleton<MainManager>.inst.Hand_Right.GetComponent<RotateActionScript>().Amount = -60;
			MonoSingleton<MainManager>.inst.Hand_Right_Hand.GetComponent<RotateActionScript>().Amount = -100;
			
			MonoSingleton<MainManager>.inst.Hand_Right.Action();
			MonoSingleton<MainManager>.inst.Hand_Right_Hand.Action();
		}
		// Started by name so that EatAudioManager's StopCoroutine("HungrySound") can end the loop.
		MonoSingleton<EatAudioManager>.inst.StartCoroutine("HungrySound");
		
		mouse.SetActive(true);
		
		b_EatObject = true;
		
		MonoSingleton<MainManager>.inst.RotateSet();
		
		Monster_Map.vMoveTargetPosition = Monster_Map.transform.position.sX( 50f );
		
		Monster_Menual.ActionPlay();
	}
	
	public void FixClear ()
	{
		b_FixUFO = true;
		Btn_FIX.Action();
	}
	
	Vector3 Move(Vector3 start, Vector3 end, float timer)
    {
        return ((end - start) * timer) + start;
    }
	
	void Btn_X ()
	{
		Menual.Action();
		Shadow_Robot.SetActive(false);
		Monster_Menual.gameObject.SetActive(false);
	}
	
	
	void Btn_FixUFO ()
	{
		// Does nothing until FixClear has run.
		if (!b_FixUFO) return;
		
		Robot_FIX.GetComponent<InterActionPlay>().ActionStop();
		
		MonoSingleton<MainManager>.inst.ActionStop();
			
		MonoSingleton<MainManager>.inst.EyePlay();
				
		MonoSingleton<MainManager>.inst.FixUFOScene.SetActive(true);
		MonoSingleton<MainManager>.inst.FixScene.SetActive(false);
				
	}
	
	/// <summary>
	/// For i from Length down to 2, swaps array[i-1] with an index below i, each with equal odds.
	/// </summary>
	void Suffle ()
	{
		int temporary = 0;
        int randomNumber = 0;
        for (int i = HidePos.Length; i > 1; i--)
        {
            randomNumber = Random.Range(0, i);
			
            temporary = array[randomNumber];
            array[randomNumber] = array[i - 1];
            array[i - 1] = temporary;
        }
		
		// SetPos[i] is the HidePos at shuffled index array[i]. For example, with three slots and
		// array [2, 0, 1], SetPos[0] is HidePos[2].
		for (int i=0; i<HidePos.Length; i++)
		{
			SetPos[i] = HidePos[array[i]];
		}
	}
	
	int SetNum;
	
	public void SetPosition (Transform Pos)
	{
		// Each call hands out the next shuffled slot. SetNum resets only in OnEnable, so more
		// calls than HidePos.Length throw IndexOutOfRangeException.
		Pos.position = SetPos[SetNum++].position;
	}
}
