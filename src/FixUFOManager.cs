/*
 * Runs the repair screen. On enable it shows a top ad banner, resets every repair part, starts the
 * repair music, parents the shared robot here and hides some broken pieces at random. Update lets
 * the player drag objects tagged Mechine, Monkey or Cleaner and puts each back where it was picked
 * up on release. Each call to Check counts the parts still active under tBody, tDirty and tBolt.
 * When none remain, Check removes the ad, moves the robot into the UFO and starts Btn_Next, which
 * plays the takeoff and switches to the game scene.
 */
using UnityEngine;
using System.Collections;

public class FixUFOManager : MonoSingleton<FixUFOManager>
{
	public Transform tBody;
	public Transform tDirty;
	public Transform tBolt;
	public GameObject[] BrokenBody;
	Transform tMouseTarget;
	public bool b_Target;

	public InterActionPlay tUFO;
	public GameObject UFOFIRE;
	public InterActionController BG;
	public GameObject BodyLight;
	Transform t_Robot;
	InterActionController Head_1;
	InterActionPlay Hand_Left;
	InterActionPlay Hand_Right;
	public InterActionController Wall_left;
	public InterActionController Wall_Right;

	public AudioClip[] FixAudioClip;
	public AudioClip CatchClip;
	Vector3 Oripos;

	public void FixAudioPlay()
	{
		// The integer Random.Range excludes the maximum, so every clip index from 0 to Length - 1
		// can be picked.
		audio.PlayOneShot(FixAudioClip[Random.Range(0, FixAudioClip.Length)]);
	}

	public void Check()
	{
		MonoSingleton<MainManager>.inst.OneAction();
		// A part counts as repaired once its GameObject is inactive, so Check_all ends as the
		// number of parts left.
		int Check_all = 0;
		FixAudioPlay();

		for(int i = 0; i<tBody.childCount;i++)
		{
			if(tBody.GetChild(i).gameObject.activeSelf)
				Check_all++;
		}
		for(int i = 0; i<tDirty.childCount;i++)
		{
			if(tDirty.GetChild(i).gameObject.activeSelf)
				Check_all++;
		}

		for(int i = 0; i<tBolt.childCount;i++)
		{
			if(tBolt.GetChild(i).gameObject.activeSelf)
				Check_all++;
		}

		if(Check_all == 0)
		{
			AdMobPluginManager.DestroyAdmob();

			BodyLight.SetActive(true);

			MonoSingleton<MainManager>.inst.EyeHappy();
			// The robot becomes a child of the UFO, so the local position, scale and rotation
			// below are relative to the UFO, and the robot moves with it.
			t_Robot.parent = tUFO.transform;
			t_Robot.localPosition = new Vector3(0,3.5f,40f);
			t_Robot.localScale = Vector3.one * 0.5f;
			t_Robot.localRotation = Quaternion.identity;

			// Started by name, so it can also be stopped by name.
			StartCoroutine("Btn_Next");

		}
	}



	void OnEnable()
	{
		AdMobPluginManager.CreateAdmob(AdMobPluginManager.AdMobPosition.TopCenter);
		InitFixUFO();
		MonoSingleton<MainManager>.inst.ModBGMPlay();
		t_Robot = MonoSingleton<MainManager>.inst.FixRobot;
		// The same robot is reparented by UFO_Move, which also disables its collider, so here it
		// is parented to this object and its collider is enabled again.
		t_Robot.parent = transform;
		t_Robot.position = new Vector3(-18f, -13f, 140);
		t_Robot.localScale = Vector3.one * 0.7f;
		t_Robot.collider.enabled = true;

		for(int i = 0; i<BrokenBody.Length; i++)
		{
			// Random.Range(0, 10) gives 0 to 9 and only 6 to 9 pass, so each piece is hidden with
			// a chance of 4 in 10.
			if(Random.Range(0,10) > 5)
			{
				BrokenBody[i].SetActive(false);
			}
		}
	}

	void Update()
	{
		#region MouseDown
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit))
			{
				// Only these three tags can be picked up; a hit on anything else is ignored.
				if(hit.collider.tag == "Mechine" || hit.collider.tag == "Monkey" || hit.collider.tag == "Cleaner")
				{
					audio.PlayOneShot(CatchClip);
					// The start position is kept so that release, or leaving the scene, can put
					// the object back.
					Oripos = hit.transform.position;
					tMouseTarget = hit.transform;
					b_Target = true;
				}
			}
		}
		#endregion
		#region MouseUp
		if(Input.GetMouseButtonUp(0))
		{
			if(tMouseTarget != null)
			{
				// Every drag ends by snapping the object back, so a drag never moves an object for
				// good.
				tMouseTarget.position = Oripos;
			}
			
			tMouseTarget = null;
			b_Target = false;
		}
		#endregion
		#region MouseHold
		if(tMouseTarget != null)
		{
			if(tMouseTarget.tag == "Mechine")
			{
				// Each tag gets its own fixed offset from the pointer's world point.
				tMouseTarget.position = Camera.main.ScreenToWorldPoint(Input.mousePosition).sZ(90f) + Vector3.zero.sXY(-2f, 4f);
			}
			else if(tMouseTarget.tag == "Monkey")
			{
				tMouseTarget.position = Camera.main.ScreenToWorldPoint(Input.mousePosition).sZ(90f) + Vector3.zero.sXY(-7f, 1f);
			}
			else if(tMouseTarget.tag == "Cleaner")
			{
				tMouseTarget.position = Camera.main.ScreenToWorldPoint(Input.mousePosition).sZ(90f) + Vector3.zero.sY(2f);
			}
		}
		#endregion
	}

	IEnumerator Btn_Next()
	{
		if(audio != null)
		{
			audio.Play();
		}
		Wall_left.Action();
		Wall_Right.Action();

		yield return new WaitForSeconds(1f);

		if(tUFO.audio != null)
		{
			tUFO.audio.Play();
		}
		MonoSingleton<MainManager>.inst.RandomAction();
		UFOFIRE.SetActive(true);
		BG.Action();

		yield return new WaitForSeconds(1f);

		tUFO.ActionPlay();

		yield return new WaitForSeconds(2.5f);
		// A drag still in progress when the scene changes is returned to its start.
		if(tMouseTarget != null)
		{
			tMouseTarget.position = Oripos;
			tMouseTarget = null;
		}

		// GameScene is enabled last, after this scene has been switched off.
		MonoSingleton<MainManager>.inst.SkyBG.SetActive(true);
		MonoSingleton<MainManager>.inst.FixUFOScene.SetActive(false);
		MonoSingleton<MainManager>.inst.GameScene.SetActive(true);
	}

	/// <summary>
	/// Reactivates every child of tBody, tDirty and tBolt and sets it to white, so the next Check
	/// counts all of them again. OnEnable calls this before anything else.
	/// </summary>
	public void InitFixUFO()
	{
		if(tUFO.audio != null)
		{
			tUFO.audio.Stop();
		}

		UFOFIRE.SetActive(false);

		for(int i = 0; i<tBody.childCount; i++)
		{
			tBody.GetChild(i).gameObject.SetActive(true);
			tBody.GetChild(i).GetComponent<tk2dSprite>().color		= Color.white;
		}

		for(int i = 0; i<tDirty.childCount; i++)
		{
			tDirty.GetChild(i).gameObject.SetActive(true);
			tDirty.GetChild(i).GetComponent<tk2dSprite>().color		= Color.white;
		}

		for(int i = 0; i<tBolt.childCount; i++)
		{
			tBolt.GetChild(i).gameObject.SetActive(true);
			tBolt.GetChild(i).GetComponent<tk2dSprite>().color		= Color.white;
		}

		BodyLight.SetActive(false);
	}
}
