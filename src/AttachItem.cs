/*
 * Lets the player drag a part onto its target slot. A press starts the drag and sets
 * FixManager.b_Object, Update keeps the part under the pointer, and release runs CheckMatching. A
 * matched part snaps onto the target, hides it, and is reparented under Robot_FIX. Once no
 * Shadow_Robot child is active, FixManager.Btn_Map runs.
 */
using UnityEngine;

public class AttachItem : MonoBehaviour
{
	public tk2dUIItem touchItem;
	public Camera uiCamera;
	public Transform target;
	Transform tMoveTarget;
	
		
	Vector3 vecMove;
	float startZposition;
	Vector3 OriPosition;
	Quaternion OriRotation;
	bool ActionOn;
	
	public bool Select;
	
	public float minDistance = 5f;
		
		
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
		
		touchItem.OnDownUIItem += HandleOnDownUIItem;
		touchItem.OnReleaseUIItem += HandleOnReleaseUIItem;
		
		startZposition = transform.position.z;
		
		// This is turned on again at every enable, because CheckMatching turns the collider off so
		// a snapped part cannot be picked up again.
		collider.enabled = true;
	}
	
	void OnDisable()
	{
		touchItem.OnDownUIItem -= HandleOnDownUIItem;
		touchItem.OnReleaseUIItem -= HandleOnReleaseUIItem;
	}
	
	void HandleOnReleaseUIItem (tk2dUIItem obj)
	{
		if (target.gameObject.activeSelf && target.transform.parent.gameObject.activeSelf)
		{
			CheckMatching();
		}
		
		if (tMoveTarget != null && target.gameObject.activeSelf)
		{
			tMoveTarget.localRotation = OriRotation;
		}
			
		tMoveTarget = null;
			
		MonoSingleton<FixManager>.inst.b_Object = false;
	}
	
	void HandleOnDownUIItem (tk2dUIItem obj)
	{
		OriPosition = transform.position;
		OriRotation = transform.localRotation;
		tMoveTarget = obj.transform;	
		
		if (target.gameObject.activeSelf)
		{
			audio.PlayOneShot(MonoSingleton<EatAudioManager>.inst.Catch);
		}
		MonoSingleton<FixManager>.inst.b_Object = true;
	}
	
	void Update()
	{
		if (tMoveTarget == null)
		{
			// While not held, the part is passed through pY each frame until y drops to -16. Parts
			// tagged Robot, or whose target is already hidden, stay where they are.
			if (transform.position.y > -16f && tag != "Robot" && target.gameObject.activeSelf)
			{
				transform.position = transform.position.pY( -0.5f);
			}
		}
		
		if (tMoveTarget != null && target.gameObject.activeSelf)
		{
			vecMove = uiCamera.ScreenToWorldPoint(Input.mousePosition).sZ(100);
			
			// The part floats 3 units above the pointer and copies the target's rotation. The
			// release handler restores the rotation saved on press.
			tMoveTarget.position = vecMove + Vector3.up *3f;
			
			tMoveTarget.localRotation = target.localRotation;
		}
		
		if (ActionOn && !gameObject.audio.isPlaying)
		{
			gameObject.SetActive(false);
		}
	}
	
	void CheckMatching ()
	{
		// Vector2.Distance drops z, so only x and y count. For example, a part 4 units from the
		// target snaps with the default minDistance of 5.
		if (Vector2.Distance(tMoveTarget.position, target.position) < minDistance)
		{
			if (transform.position != target.position.pZ(-10)) transform.position = target.position.pZ(-10);
			target.gameObject.SetActive(false);
			collider.enabled = false;
			audio.Play();
			transform.parent = MonoSingleton<FixManager>.inst.Robot_FIX;
			
			for (int i=0; i<MonoSingleton<FixManager>.inst.Shadow_Robot.transform.childCount; i++)
			{
				if (MonoSingleton<FixManager>.inst.Shadow_Robot.transform.GetChild(i).gameObject.activeSelf)
				{
					return;
				}
			}
			MonoSingleton<FixManager>.inst.Btn_Map ();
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
