/*
 * Acts as the scene-wide hub that other scripts reach through MonoSingleton<MainManager>.inst. It
 * holds the scene roots, backgrounds, music clips and the robot's head and arm controllers, which
 * other scripts switch on and off. A robot touch restarts the RobotAction coroutine, which plays a
 * random clip, shows happy eyes and calls RandomAction. Two seconds later it stops every part and
 * snaps it back to zero rotation. RandomAction writes rotation amounts into each part's first
 * RotateActionScript and then calls Action on that part. All music shares this object's one
 * AudioSource, and each play method swaps its clip and restarts it.
 */
using UnityEngine;
using System.Collections;

public class MainManager : MonoSingleton<MainManager> {
	public GameObject Title, PrologScene, FixScene, FixUFOScene, GameScene, FixUFOScene2, EndingScene;

	public float ScreenX;

	public AudioClip TitleBGM, PlayBGM, GameBGM, ModBGM;

	public Transform FixRobot;
	public InterActionController ALL_Head, Head_1, Hand_Left, Hand_Left_Hand, Hand_Right, Hand_Right_Hand;
	public tk2dSpriteAnimator Eye0, Eye1;
	public int UFOState = 0;
	public AudioClip[] FixClip;

	/// <summary>
	/// Both slots stay null until RotateSet fills the array. The arm reset methods index slots 0
	/// and 1, so RotateSet must run first and each part needs at least two RotateActionScript
	/// components.
	/// </summary>
	RotateActionScript[] RotateArmLeft = new RotateActionScript[2]; 		// 왼팔
	RotateActionScript[] RotateArmHand_L = new RotateActionScript[2];		 // 왼손
	RotateActionScript[] RotateArmRight = new RotateActionScript[2];		 // 오른팔
	RotateActionScript[] RotateArmHand_R = new RotateActionScript[2] ;		 // 오른손
	public bool InitCloud = false;

	public Transform ArmLeft, ArmRight, Body, Foot, Head;

	// 배경화면 정리
	public GameObject SkyBG, SpaceBG, ADDDUNG;

	/// <summary>
	/// Replaces each array with every RotateActionScript on its part; a part with none keeps the
	/// empty two-slot array.
	/// </summary>
	public void RotateSet() {
		if( Hand_Left.GetComponent<RotateActionScript> () != null ) {
			RotateArmLeft = Hand_Left.GetComponents<RotateActionScript> ();
		}
		if( Hand_Left_Hand.GetComponent<RotateActionScript> () != null ) {
			RotateArmHand_L = Hand_Left_Hand.GetComponents<RotateActionScript> ();
		}
		if( Hand_Right.GetComponent<RotateActionScript>() != null ) {
			RotateArmRight = Hand_Right.GetComponents<RotateActionScript> ();
		}
		if( Hand_Right_Hand.GetComponent<RotateActionScript>() !=null) {
			RotateArmHand_R = Hand_Right_Hand.GetComponents<RotateActionScript> ();
		}
	}

	void HandUp() {
		Hand_Left.Stop ();
		Hand_Left_Hand.Stop ();
	}

	// 팔손 초기위치
	void ArmLeftInit() {
		Hand_Left.Stop ();
		Hand_Left_Hand.Stop ();

		// Slot 1 gets a zero amount and no looping, while slot 0 turns the arm back by its current
		// z angle in 0.2 s; an arm at 30 degrees gets -30.
		RotateArmLeft [1].Amount = 0f;
		RotateArmLeft [0].Amount = -Hand_Left.transform.localEulerAngles.z;
		RotateArmLeft [0].fTime = 0.2f;
		RotateArmLeft [1].looptype = LOOPTYPE.none;
		
		RotateArmHand_L [1].Amount = 0f;
		// The hand turns back by its own angle, which is measured from the arm.
		RotateArmHand_L [0].Amount = -(Hand_Left_Hand.transform.localEulerAngles.z);
		RotateArmHand_L [0].fTime = 0.2f;
		RotateArmHand_L [1].looptype = LOOPTYPE.none;

		Hand_Left.Action ();
		Hand_Left_Hand.Action ();
	}
	// 팔손 초기위치
	void ArmRightInit() {
		Hand_Right.Stop ();
		Hand_Right_Hand.Stop ();

		RotateArmRight [1].Amount = 0f;
		// As on the left side, each part turns back by its own z angle.
		RotateArmRight [0].Amount = -Hand_Right.transform.localEulerAngles.z;
		RotateArmRight [0].fTime = 0.2f;
		RotateArmRight [1].looptype = LOOPTYPE.none;
		
		RotateArmHand_R [1].Amount = 0f;
		RotateArmHand_R [0].Amount = -(Hand_Right_Hand.transform.localEulerAngles.z);
		RotateArmHand_R [0].fTime = 0.2f;
		RotateArmHand_R [1].looptype = LOOPTYPE.none;

		Hand_Right.Action ();
		Hand_Right_Hand.Action ();
	}

	void Awake() {
		Application.targetFrameRate = 60;
		
		Input.multiTouchEnabled = false;

		// World x of the screen's right edge at screen y 0, less 3 units; a right edge at x 8
		// gives 5.
		ScreenX = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x - 3;

		// Starts the ad session and creates the Android quit-message object once, when the manager
		// wakes.
		AdFrescaManager.AdFrescaStartSession();

		MonoSingleton<AndroidQuitMessage>.inst.Create();
	}

	void Start() {
		Application.targetFrameRate = 60;
		
		Input.multiTouchEnabled = false;
	}

	// 로봇 랜덤 액션(터치시)
	public void RandomAction() {
		// If Head_1 is unassigned, this and the other pose methods do nothing.
		if (Head_1 == null) {
			return;
		}

		Head_1.Action ();
		ALL_Head.Action ();

		// 로봇 액션
		int random = Random.Range (0, 6);
		// The integer Random.Range excludes 6, so values run from 0 to 5. A 0 moves the left side,
		// 1 the right, and 2 and 3 move both sides at other angles. Both 4 and 5 fall to the last
		// branch, which makes that pose twice as likely.
		if (random == 0) {
			Hand_Left.GetComponent<RotateActionScript> ().Amount = -40;
			Hand_Left_Hand.GetComponent<RotateActionScript> ().Amount = -150;
			Hand_Left.Action ();
			Hand_Left_Hand.Action ();
		} else if (random == 1) {
			Hand_Right.GetComponent<RotateActionScript> ().Amount = 40;
			Hand_Right_Hand.GetComponent<RotateActionScript> ().Amount = 150;
			Hand_Right.Action ();
			Hand_Right_Hand.Action ();
		} else if (random == 2) {
			MonoSingleton<MainManager>.inst.Hand_Left.GetComponent<RotateActionScript>().Amount = 50;
			MonoSingleton<MainManager>.inst.Hand_Left_Hand.GetComponent<RotateActionScript>().Amount = 100;
			MonoSingleton<MainManager>.inst.Hand_Left.Action();
			MonoSingleton<MainManager>.inst.Hand_Left_Hand.Action();
			Hand_Right.GetComponent<RotateActionScript> ().Amount = 40;
			Hand_Right_Hand.GetComponent<RotateActionScript> ().Amount = 150;
			Hand_Right.Action ();
			Hand_Right_Hand.Action ();
		} else if( random == 3) {
			MonoSingleton<MainManager>.inst.Hand_Right.GetComponent<RotateActionScript>().Amount =-60;
			MonoSingleton<MainManager>.inst.Hand_Right_Hand.GetComponent<RotateActionScript>().Amount = -100;
			MonoSingleton<MainManager>.inst.Hand_Right.Action();
			MonoSingleton<MainManager>.inst.Hand_Right_Hand.Action();
			Hand_Left.GetComponent<RotateActionScript> ().Amount = -40;
			Hand_Left_Hand.GetComponent<RotateActionScript> ().Amount = -150;
			Hand_Left.Action ();
			Hand_Left_Hand.Action ();
		}
		else {
			Hand_Left.GetComponent<RotateActionScript> ().Amount = -40;
			Hand_Left_Hand.GetComponent<RotateActionScript> ().Amount = -150;
			Hand_Left.Action ();
			Hand_Left_Hand.Action ();
			Hand_Right.GetComponent<RotateActionScript> ().Amount = 40;
			Hand_Right_Hand.GetComponent<RotateActionScript> ().Amount = 150;
			Hand_Right.Action ();
			Hand_Right_Hand.Action ();
		}
	}

	// 로봇 액션 끄기
	public void ActionStop() {
		if (Head_1 == null) {
			return;
		}

		Head_1.InitAction ();
		ALL_Head.InitAction ();
		
		Hand_Left.InitAction ();
		Hand_Left_Hand.InitAction ();
		Hand_Right.InitAction ();
		Hand_Right_Hand.InitAction ();
	}

	// 1회 액션
	public void OneAction() {
		// Stopping the named coroutine first restarts the 1.5 s timer on repeated calls instead of
		// running several at once.
		StopCoroutine ("EnumAction");
		StartCoroutine("EnumAction");
	}

	/// <summary>
	/// Unlike ActionStop, which calls InitAction, this stops each part and sets its local rotation
	/// straight to identity.
	/// </summary>
	void ActionStopped() {
		if (Head_1 == null) {
			return;
		}

		Head_1.Stop ();
		Head_1.transform.localRotation = Quaternion.identity;
		ALL_Head.Stop ();
		ALL_Head.transform.localRotation = Quaternion.identity;
		
		Hand_Left.Stop ();
		Hand_Left.transform.localRotation = Quaternion.identity;
		Hand_Left_Hand.Stop ();
		Hand_Left_Hand.transform.localRotation = Quaternion.identity;
		
		Hand_Right.Stop ();
		Hand_Right.transform.localRotation = Quaternion.identity;
		Hand_Right_Hand.Stop ();
		Hand_Right_Hand.transform.localRotation = Quaternion.identity;
	}

	IEnumerator EnumAction() {
		RandomAction();
		yield return new WaitForSeconds( 1.5f);
		ActionStop();
	}


	/// <summary>
	/// Restarts the title music each time the manager is enabled.
	/// </summary>
	void OnEnable() {
		TitleBGMPlay();
	}


	public void FixBGMPlay() {
		audio.clip = PlayBGM;
		audio.Play();
	}
	public void TitleBGMPlay() {
		audio.clip = TitleBGM;
		audio.Play();
	}
	public void GameBGMPlay() {
		audio.clip = GameBGM;
		audio.Play();
	}
	public void ModBGMPlay() {
		audio.clip = ModBGM;
		audio.Play();
	}

	// 엔딩 액션
	public void EndingAction() {
		if (Head_1 == null) {
			return;
		}
		
		Head_1.Action ();
		
		Hand_Left.Action ();
		Hand_Left_Hand.Action ();
		Hand_Right.Action ();
		Hand_Right_Hand.Action ();
	}

	public void EyePlay() {
		if (Eye0 != null) Eye0.Play("eye2");
		if (Eye1 != null) Eye1.Play("eye2");
	}

	public void EyeStop() {
		if (Eye0 != null) Eye0.Play("eye1");
		if (Eye1 != null) Eye1.Play("eye1");
	}

	public void EyeHappy() {
		if (Eye0 != null) Eye0.Play("eye3");
		if (Eye1 != null) Eye1.Play("eye3");
	}
	
	void Btn_Title() {
		Application.LoadLevel ("monster");
	}

	public void RobotTouch() {
		// While FixScene is active, a touch only starts the thank-you coroutine on the audio
		// manager; otherwise the robot's reaction restarts from the beginning.
		if (FixScene.activeSelf) {
			MonoSingleton<EatAudioManager>.inst.StartCoroutine("ThankyouSound");
			return;
		}
		else {
			StopCoroutine("RobotAction");
			StartCoroutine("RobotAction");
		}
	}

	IEnumerator RobotAction() {
		// Plays any clip from FixClip, which must hold at least one, over the music without
		// replacing the current clip.
		audio.PlayOneShot (FixClip [Random.Range (0, FixClip.Length)]);
		ALL_Head.Action ();
		EyeHappy();
		RandomAction();
		yield return new WaitForSeconds( 2f);
		// After two seconds the head is reinitialised, the eyes go back to the eye2 clip, and all
		// parts are stopped and zeroed.
		ALL_Head.InitAction ();
		EyePlay();
		ActionStopped ();
	}
}
