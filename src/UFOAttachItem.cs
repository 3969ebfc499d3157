/*
 * A part that the player drags onto the slot held in target. Pressing the tk2d item saves the
 * part's pose and makes it follow the pointer. Releasing it near the target snaps it there, hides
 * the target and reports to FixUFO2 through UFOCheck; otherwise the saved pose is restored.
 * Handlers are added in OnEnable and removed in OnDisable, so a re-enable never subscribes them
 * twice.
 */
using UnityEngine;

public class UFOAttachItem : MonoBehaviour {

	public tk2dUIItem touchItem;
	public Camera uiCamera;

	public Transform target;
	Transform tMoveTarget;
	Vector3 vecMove;

	Vector3 OriPosition;
	Quaternion OriRotation;
	Vector3 OriScale;
	bool ActionOn;

	public float minDistance = 5;

	public bool Select;

	public AudioClip Catch;

	void OnEnable()
	{
		if (touchItem == null)
		{
			touchItem = GetComponent<tk2dUIItem>();
			if (touchItem == null)
			{
				Debug.LogWarning("need 'tk2dUIItem'.");
			}
		}
		touchItem.OnDownUIItem += HandleOnDownUIItem;
		touchItem.OnReleaseUIItem += HandleOnReleaseUIItem;
		transform.localRotation = Quaternion.Euler(Vector3.back * Random.Range(-40, 40));
		// Random.Range(-2, 2) on ints yields -2 to 1, so x is one of -18, -9, 0 or 9, and y is -17
		// to -11.
		transform.localPosition = new Vector3(Random.Range(-2,2)*9, Random.Range(-17, -10), 0);
	}

	void OnDisable()
	{
		touchItem.OnDownUIItem -= HandleOnDownUIItem;
		touchItem.OnReleaseUIItem -= HandleOnReleaseUIItem;
	}

	void HandleOnReleaseUIItem(tk2dUIItem obj)
	{
		// Once matched, the target is inactive, so later releases skip the check.
		if(target.gameObject.activeSelf && target.transform.parent.gameObject.activeSelf)
		{
			CheckMatching();
		}

		// After a match the target is hidden, so the piece keeps its snapped position instead of
		// being restored.
		if(tMoveTarget != null && target.gameObject.activeSelf)
		{
			tMoveTarget.localPosition = OriPosition;
			tMoveTarget.localRotation = OriRotation;
			tMoveTarget.localScale = OriScale;
		}

		tMoveTarget = null;
	}

	void HandleOnDownUIItem(tk2dUIItem obj)
	{
		// Saved before the rotation and scale are changed below, so that release can undo them.
		OriPosition = transform.localPosition;
		OriRotation = transform.localRotation;
		OriScale = transform.localScale;
		if(target.gameObject.activeSelf)
		{
			audio.PlayOneShot(Catch);
		}
		tMoveTarget = obj.transform;

		tMoveTarget.localRotation = target.localRotation;
		tMoveTarget.localScale = Vector3.one;

	}

	void Update()
	{
		#region Move
		if (tMoveTarget != null && target.gameObject.activeSelf)
		{
			vecMove = uiCamera.ScreenToWorldPoint(Input.mousePosition).sZ(100f);
			// The part is held 3 units above the pointer.
			tMoveTarget.position = vecMove + Vector3.up*3f;
		}
		#endregion

		if(ActionOn && !gameObject.audio.isPlaying)
		{
			gameObject.SetActive(false);
		}
	}

	void CheckMatching()
	{
		// Vector2.Distance ignores z. For example, (0,0) and (3,4) are 5 apart, which fails the
		// default minDistance of 5 because the test is strict.
		if(Vector2.Distance(tMoveTarget.position, target.position) < minDistance)
		{
			if(transform.position != target.position.pZ(-10f)) 
			{
				transform.position = target.position.pZ(-10f);
			}

			target.gameObject.SetActive(false);

			MonoSingleton<FixUFO2>.inst.UFOCheck();

			if(audio != null)
			{
				audio.Play();
			}
		}
	}

	Vector3 Move(Vector3 start, Vector3 end, float timer)
	{
		return (end - start) * timer + start;
	}

	Vector3 Scale(Vector3 start, Vector3 end, float timer)
	{
		return (end - start) * timer + start;
	}


}
