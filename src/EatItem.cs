/*
 * Drag-to-feed food item that works once FixManager.b_EatObject is set. Each time the item comes
 * within minDistance of FixManager.mouse, Eat_EFF takes a bite: it raises EatManager.EnergeValue,
 * swaps the sprite, and plays sounds and effects. After its last bite the item hides itself, or it
 * starts the thank-you sequence once energy passes 1.
 */
using UnityEngine;
using System.Collections;

public class EatItem : MonoBehaviour
{
	public tk2dUIItem touchItem;
	public Camera uiCamera;
	public Transform target;
	Transform tMoveTarget;
	
	Vector3 vecMove;
	Quaternion OriRotation;
	
	tk2dSprite Eat;
	
	public tk2dClippedSprite Energe;
	
	public InterActionController face2;
	
	bool b_Eat;
	
	bool Drop;
	
	public float minDistance = 5f;
	
	/// <summary>
	/// Bite counter used in the sprite name. It starts at 1 and Eat_EFF raises it to at most 5, so
	/// an item gives four bites before it hides itself.
	/// </summary>
	int eatcount = 1;

	void OnEnable()
	{
		if (touchItem == null)
		{
			touchItem = GetComponent<tk2dUIItem> ();
			if (touchItem == null)
			{
				Debug.LogWarning ("need 'tk2dUIItem'.");
			}
		}
		
		uiCamera = Camera.main;
		
		target = MonoSingleton<FixManager>.inst.mouse.transform;
		
		Eat = GetComponent<tk2dSprite>();
		
		for (int i=0; i<2; i++)
		{
			// EatEff2 comes from a field initializer, so it already exists when OnEnable runs.
			// Here it caches the animators of the first two EatEff objects.
			EatEff2[i] = MonoSingleton<FixManager>.inst.EatEff[i].GetComponent<tk2dSpriteAnimator>();
		}
		
		touchItem.OnDownUIItem += HandleOnDownUIItem;
		touchItem.OnReleaseUIItem += HandleOnReleaseUIItem;
	}
	
	void OnDisable()
	{
		touchItem.OnDownUIItem -= HandleOnDownUIItem;
		touchItem.OnReleaseUIItem -= HandleOnReleaseUIItem;
	}
	
	void HandleOnReleaseUIItem (tk2dUIItem obj)
	{
		if (target.gameObject.activeSelf || MonoSingleton<FixManager>.inst.b_EatObject) Drop = true;
		if (target.gameObject.activeSelf)
		{
			MonoSingleton<MainManager>.inst.EyePlay();
		}
		
		tMoveTarget = null;
		
		MonoSingleton<FixManager>.inst.b_Object = false;
		
		for (int i=0; i<2; i++)
		{
			MonoSingleton<FixManager>.inst.EatEff[i].SetActive(false);
		}
	}
	
	void HandleOnDownUIItem (tk2dUIItem obj)
	{
		// Presses are ignored until FixManager.Btn_Map sets b_EatObject, so food cannot be dragged
		// before the robot is built.
		if (!MonoSingleton<FixManager>.inst.b_EatObject)
		{
			return;
		}
		
		Drop = false;
		
		face2 = MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Head").FindChild("Head_1").GetComponent<InterActionController>();

		Energe = MonoSingleton<FixManager>.inst.Robot_FIX.FindChild("Body").FindChild("energe").GetComponent<tk2dClippedSprite>();
		
		OriRotation = transform.localRotation;
		
		if (audio != null)
		{
			audio.Play();
		}
		
		tMoveTarget = obj.transform;	
		
		MonoSingleton<FixManager>.inst.b_Object = true;
	}
	
	tk2dSpriteAnimator[] EatEff2 = new tk2dSpriteAnimator[2];
	
	void Update()
	{
		if (tMoveTarget != null)
		{
			vecMove = uiCamera.ScreenToWorldPoint(Input.mousePosition).sZ(100);
			
			tMoveTarget.position = vecMove + Vector3.up * 5f;
			tMoveTarget.localRotation = target.localRotation;
			
			if (Vector2.Distance(tMoveTarget.position, target.position) < minDistance)
			{
				// b_Eat stays true for the 0.8 s a bite runs. Bites therefore do not overlap, but
				// they repeat while the item stays in range.
				if (!b_Eat && target.gameObject.activeSelf)
				{
					StartCoroutine("Eat_EFF");
				}
				
			}
		}
		
		
		if (Drop)
		{
			if (transform.position.y > -16f)
			{
				transform.position = transform.position.pY( -0.5f);
			}
				
		}
		
		if (Drop)
		{
			if (transform.position.y <= -16f)
			{
				transform.localRotation = OriRotation;
			}
		}
	}
	
	
	
	IEnumerator Eat_EFF ()
	{
		if (MonoSingleton<EatManager>.inst.EnergeValue < 1.0f)
		{
			b_Eat = true;
			
			if (eatcount < 5)
			{
				eatcount ++;
			}
			// Energy starts at 0 in EatManager.OnEnable and each bite adds 0.09. That gives about
			// 0.99 after 11 bites, so the 12th bite is the first to pass 1.
			MonoSingleton<EatManager>.inst.EnergeValue += 0.09f;
			Energe.ClipRect = new Rect(0,0, 1, MonoSingleton<EatManager>.inst.EnergeValue);
			
			// The sprite name is the object name plus "0" and the count; for example, a can on its
			// second bite shows can02.
			Eat.spriteId = Eat.GetSpriteIdByName(gameObject.name + "0" + eatcount);
			
			if (gameObject.name == "can")
			{
				MonoSingleton<EatAudioManager>.inst.EatSound();
			}
			else if (gameObject.name == "bottle")
			{
				MonoSingleton<EatAudioManager>.inst.EatSound2 ();
			}
			
						
			face2.Action();
			
			for (int i=0; i<2; i++)
			{
				MonoSingleton<FixManager>.inst.EatEff[i].SetActive(true);
				
				EatEff2[i].Play();
			}
			
			MonoSingleton<MainManager>.inst.EyeHappy();
			
			MonoSingleton<MainManager>.inst.FixRobot.GetComponent<InterActionPlay>().ActionPlay();
			
			yield return new WaitForSeconds(0.8f);
			
			MonoSingleton<MainManager>.inst.FixRobot.GetComponent<InterActionPlay>().ActionStop();
			
			MonoSingleton<EatAudioManager>.inst.TrumSound();
			
			MonoSingleton<MainManager>.inst.EyePlay();
			
			for (int i=0; i<2; i++)
			{
				MonoSingleton<FixManager>.inst.EatEff[i].SetActive(false);
			}
			
			b_Eat = false;
		}
		// Runs after the bite. Hiding the mouse here makes the activeSelf test stop the thank-you
		// hand-off from starting twice.
		if (MonoSingleton<EatManager>.inst.EnergeValue > 1.0f && 
			MonoSingleton<FixManager>.inst.mouse.activeSelf
		)
		{
			MonoSingleton<FixManager>.inst.mouse.SetActive(false);
			MonoSingleton<FixManager>.inst.b_Object = false;
			
			MonoSingleton<MainManager>.inst.EyeHappy();
			
			MonoSingleton<EatAudioManager>.inst.StartCoroutine("ThankyouSound");
			
			
			gameObject.SetActive(false);
			
		}
		
		// The item is used up while energy is still under 1, so it hides and the robot stays
		// hungry.
		if (eatcount == 5
		    && MonoSingleton<EatManager>.inst.EnergeValue < 1.0f
			)
		{
			MonoSingleton<FixManager>.inst.b_Object = false;
			gameObject.SetActive(false);
		}
	}
		
	Vector3 Move(Vector3 start, Vector3 end, float timer)
    {
        return ((end - start) * timer) + start;
    }

	Vector3 Scale(Vector3 start, Vector3 end, float timer)
    {
        return ((end - start) * timer) + start;
    }
}
