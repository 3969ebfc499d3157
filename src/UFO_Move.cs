/*
 * Runs the climb game. On enable it shows a bottom ad banner; resets the camera, smoke, rotation
 * and position; takes the shared robot as a child; reattaches every UFO_Part; hides decorations
 * not yet collected; and starts the music and flame. Update has three states: falling after a
 * wreck, a 1.5 second automatic start, and player control, where a held button moves the UFO with
 * pY(0.2f) and a horizontal drag steers it. A height above 144 ends the game in the ending scene.
 * Cloud hits knock off parts, and the hit after three lost parts starts the fall that leads to
 * FixUFOScene2.
 */
using UnityEngine;
using System.Collections;

public class UFO_Move : MonoBehaviour {

	Transform Robot;

	public Transform GameCamera;
	public tk2dSpriteAnimator Fire;
	public Transform[] UFO_Parts;

	Vector3 ScreenSize;

	InterActionController UFO_Action;
	RotateActionScript UFO_Rotate;

	bool touchEvent;

	float StartTime;
	bool GameClear;

	public GameObject Deco1;
	public GameObject Deco2;
	public GameObject Deco3;

	bool b_Down;

	public AudioClip[] ThudnerClip;
	public AudioClip Drop;
	public AudioClip UFO_UP;
	public AudioClip ClothClip;	//아이템 얻을 때 오디오

	public GameObject[] Smoke;

	int UFO_Life;
	void Start()
	{
		// Computed once from the top-right screen corner and used to keep the UFO 3 units inside
		// the horizontal edges.
		ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
	}

	Vector3 vecOriPos;
	Vector3 vecUpdatePos;
	float m_fInputPos;
	public GameObject BGCamera;
	bool b_Left;
	bool b_right;

	void OnEnable()
	{
		AdMobPluginManager.CreateAdmob(AdMobPluginManager.AdMobPosition.BottomCenter);
		BGCamera.SetActive(false);
		if(!MonoSingleton<MainManager>.inst.SkyBG.activeSelf)
		{
			MonoSingleton<MainManager>.inst.SkyBG.SetActive(true);
		}
		#region InitBasicSetting
		UFO_Action		= GetComponent<InterActionController>();
		UFO_Rotate		= GetComponent<RotateActionScript>();
		GameCamera.transform.position = Vector3.zero.sZ(-10f);

		for(int i = 0; i<Smoke.Length; i++)
		{
			Smoke[i].SetActive(false);
		}

		UFO_Rotate.Amount = 0f;

		Robot = MonoSingleton<MainManager>.inst.FixRobot;
		// The robot is parented to the UFO with its collider off; FixUFOManager turns the collider
		// back on in its own scene.
		Robot.parent = transform;

		Robot.collider.enabled = false;
		Robot.localPosition = Vector3.zero.sZ(80f);
		Robot.localScale = Vector3.one * 0.5f;
		Robot.localRotation = Quaternion.identity;

		touchEvent = false;
		GameClear = false;
		UFO_Life = 0;
		StartTime = 0;


		transform.localRotation = Quaternion.identity;
		transform.position = new Vector3(0,-16,0);

		// Parts knocked off in an earlier round were moved to the parent, so they are put back
		// here and their actions stopped.
		for(int i = 0; i<UFO_Parts.Length; i++)
		{
			UFO_Parts[i].parent = transform;
			UFO_Parts[i].GetComponent<InterActionPlay>().ActionStop();
		}
		#endregion InitBasicSetting
		#region ItemSetting
		// Only decorations whose DecoManager flag is set stay visible. The triggers below set the
		// flags, and DecoManager.InitDeco clears them.
		if(!MonoSingleton<DecoManager>.inst.Deco1)
		{
			Deco1.SetActive(false);
		}
		if(!MonoSingleton<DecoManager>.inst.Deco2)
		{
			Deco2.SetActive(false);
		}
		if(!MonoSingleton<DecoManager>.inst.Deco3)
		{
			Deco3.SetActive(false);
		}
		#endregion ItemSetting
		
		MonoSingleton<MainManager>.inst.GameBGMPlay();

		#region Effect
		Fire.gameObject.SetActive(true);
		Fire.Play();
		#endregion Effect
	}

	void OnDisable()
	{
		// Cleared so that the next enable starts in normal flight rather than falling.
		b_Down 				= false;
		BGCamera.SetActive(true);
		AdMobPluginManager.DestroyAdmob();
	}

	void Update()
	{
		#region Down
		// Falling state: the UFO is moved by pY(-1f) every frame, ignoring input, until y is below
		// -16, when the repair scene is shown.
		if(b_Down)
		{
			Fire.gameObject.SetActive(false);
			transform.position = transform.position.pY(-1f);
			// The camera follows the UFO only between heights 0 and 120; below 0 and above 120 it
			// is held at fixed positions built from Vector3.zero.
			if(GameCamera.transform.position.y <= 120f)
			{
				if(transform.position.y < 0f)
				{
					GameCamera.transform.position = Vector3.zero.sZ(-50f);
				}
				else
				{
					GameCamera.transform.position = transform.position.sXZ(0, -50f);
				}
			}
			else
			{
				if(transform.position.y < 120f)
				{
					GameCamera.transform.position = transform.position.sXZ(0, -50f);
				}
			}

			if(transform.position.y > 120f)
			{
				GameCamera.transform.position = Vector3.zero.sYZ(120, -50f);
			}

			if(transform.position.y < -16f)
			{
				MonoSingleton<MainManager>.inst.GameScene.SetActive(false);
				MonoSingleton<MainManager>.inst.FixUFOScene2.SetActive(true);
			}

		}
		else
		{
		#endregion Down
		#region Touch
		// A press cancels the automatic start at once, because touchEvent is set before the check
		// below.
		if ( Input.GetMouseButtonDown( 0 ) ) 
		{
			vecOriPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			touchEvent = true;

			Fire.gameObject.SetActive(true);
			Fire.Play();
			if(audio != null)
			{
				audio.clip = UFO_UP;
				audio.Play();
			}
		}
		#endregion
		#region Start
		// Automatic start: while StartTime is under 1.5 seconds the UFO is moved by pY(0.1f) each
		// frame, and after that control passes to the player.
		if(!touchEvent)
		{
			if(!Fire.gameObject.activeSelf)
			{
				Fire.gameObject.SetActive(true);
				Fire.Play();
			}
			StartTime += Time.deltaTime;

			if(StartTime < 1.5f)
			{
				transform.position = transform.position.pY(0.1f);
			}
			else
			{
				touchEvent = true;
			}
		}
		#endregion
		else
		{
			if(GameCamera.transform.position.y <= 120f)
			{
				if(transform.position.y < 0f)
				{
					GameCamera.transform.position = Vector3.zero.sZ(-50f);
				}
				else
				{
					GameCamera.transform.position = transform.position.sXZ(0, -50f);
				}
			}
			else
			{
				if(transform.position.y < 120f)
				{
					GameCamera.transform.position = transform.position.sXZ(0, -50f);
				}
			}

			if(transform.position.y > 120f)
			{
				GameCamera.transform.position = Vector3.zero.sYZ(120, -50f);
			}

			if (Input.GetMouseButton(0)) 
			{
				vecUpdatePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				// This is the rounded horizontal drag from the press point. A drag of 2.6 rounds
				// to 3 and steers right. A drag of 1.4 rounds to 1, which matches none of the
				// three branches, so the current tilt is kept.
				m_fInputPos  = Mathf.Round(vecUpdatePos.x - vecOriPos.x);

				transform.position = transform.position.pY(0.2f);

				if(m_fInputPos > 1f)
				{
					// b_right makes the tilt and action restart happen once per drag to the right
					// rather than every frame; the sideways move still runs every frame.
					if(!b_right)
					{
						UFO_Action.Stop();
						b_right = true;

						transform.localRotation = Quaternion.Euler(0,0,-10);
						UFO_Action.Action();
					}


					transform.position = transform.position.pX(0.3f);
				}
				else
				{
					b_right = false;
				}


				if(m_fInputPos < -1f)
				{
					if(!b_Left)
					{
						UFO_Action.Stop();
						b_Left = true;
						
						transform.localRotation = Quaternion.Euler(0,0,10);
						UFO_Action.Action();
					}
	


					transform.position = transform.position.pX(-0.3f);
				}
				else
				{
					b_Left = false;
				}

				// This runs on every frame the rounded drag is 0, restarting UFO_Action each time.
				if(m_fInputPos < 1f && m_fInputPos > -1f)
				{
					UFO_Action.Stop();
					transform.localRotation = Quaternion.identity;
					UFO_Action.Action();
				}


				// Clamps x to 3 units inside the screen edge taken from ScreenSize.
				if(transform.position.x > ScreenSize.x - 3f)
				{
					transform.position = transform.position.sX(ScreenSize.x - 3f);
				}

				if(transform.position.x < -ScreenSize.x + 3f)
				{
					transform.position = transform.position.sX(-ScreenSize.x + 3f);
				}
			}
			else
			{
				if(audio != null)
				{
					audio.Pause();
				}
				if(Fire.gameObject.activeSelf)
				{
					Fire.gameObject.SetActive(false);
				}

				// After release, the UFO is moved by pY(-0.2f) unless the game is clear. At or
				// below -16 it is reset with sY(-16f), and the automatic start is armed again.
				if(transform.position.y > -16f)
				{
					if(!GameClear)
						transform.position = transform.position.pY(-0.2f);
				}
				else
				{
					transform.position = transform.position.sY(-16f);
					touchEvent = false;
					transform.localRotation = Quaternion.identity;
					StartTime = 0;
				}
			}


			// GameClear makes the switch happen only once and also stops the drop above. UFO_Life,
			// from 0 to 3, counts the parts lost.
			if(transform.position.y > 144f && !GameClear)
			{
				GameClear = true;
				MonoSingleton<MainManager>.inst.UFOState = UFO_Life;
				MonoSingleton<MainManager>.inst.GameScene.SetActive(false);
				MonoSingleton<MainManager>.inst.EndingScene.SetActive(true);
			}
		}
		}
	}

	void OnTriggerEnter(Collider Other)
	{
		if(Other.tag == "Cloud")
		{
			audio.PlayOneShot(ThudnerClip[Random.Range(0, ThudnerClip.Length)]);
			Other.gameObject.SetActive(false);
			StartCoroutine("ThunderAction");

			// Each of the first three hits detaches UFO_Parts[UFO_Life] to the parent, plays its
			// action and raises the rotation amount by the new count: 1, then 2, then 3, for a
			// total of 6. UFO_Parts therefore needs at least three entries and Smoke at least two.
			if(UFO_Life < 3)
			{
				MonoSingleton<MainManager>.inst.EyePlay();
				UFO_Parts[UFO_Life].parent = transform.parent.transform;

				UFO_Parts[UFO_Life++].GetComponent<InterActionPlay>().ActionPlay();
				UFO_Rotate.Amount += UFO_Life;

				if(UFO_Life == 2)
				{
					Smoke[0].SetActive(true);
				}

				UFO_Action.Stop();
				UFO_Action.Action();
			}
			else
			{
				// The fourth hit starts the fall. UFO_Life stays at 3, so any later hit takes this
				// branch again.
				Smoke[1].SetActive(true);
				MonoSingleton<MainManager>.inst.EyeStop();
				b_Down = true;
				audio.clip = Drop;
				audio.Play();

				// ThunderAction is started and stopped by name, so the fall cancels its pending
				// ActionStop.
				StopCoroutine("ThunderAction");
				MonoSingleton<MainManager>.inst.RandomAction();
			}
		}

		#region Deco
		// Each Deco trigger records its flag in DecoManager, so the item is shown on later
		// enables.
		if(Other.tag == "Deco1")
		{
			audio.PlayOneShot(ClothClip);
			MonoSingleton<DecoManager>.inst.Deco1 = true;
			Other.gameObject.SetActive(false);
			Deco1.SetActive(true);
		}
		if(Other.tag == "Deco2")
		{
			audio.PlayOneShot(ClothClip);
			MonoSingleton<DecoManager>.inst.Deco2 = true;
			Other.gameObject.SetActive(false);
			Deco2.SetActive(true);
		}
		if(Other.tag == "Deco3")
		{
			audio.PlayOneShot(ClothClip);
			MonoSingleton<DecoManager>.inst.Deco3 = true;
			Other.gameObject.SetActive(false);
			Deco3.SetActive(true);
		}
		#endregion Deco
	}
	
	/// <summary>
	/// Calls RandomAction on MainManager and, one second later, ActionStop.
	/// </summary>
	IEnumerator ThunderAction()
	{
		MonoSingleton<MainManager>.inst.RandomAction();

		yield return new WaitForSeconds(1f);

		MonoSingleton<MainManager>.inst.ActionStop();
	}
}
