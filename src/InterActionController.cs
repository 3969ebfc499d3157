using UnityEngine;

/// <summary>
/// Plays all action scripts of its object together. InitPosition and InitScale start as the
/// object's own local values, taken when it first wakes or acts. Each time its object is enabled
/// it goes back to that pose, so a scene entered again starts as it did; with interaction ENABLE
/// the actions then start by themselves.
/// </summary>
public class InterActionController : MonoBehaviour
{
	public INTERACTION interaction = INTERACTION.CLICK;

	public Vector3 InitPosition;
	public Vector3 InitScale;
	Quaternion InitRotation;
	bool bInit;

	public bool isPlay
	{
		get
		{
			foreach (ActionScript action in GetComponents<ActionScript>())
			{
				if (action.isPlay) return true;
			}
			return false;
		}
	}

	void Awake()
	{
		TakeInit();
	}

	void OnEnable()
	{
		InitAction();
		if (interaction == INTERACTION.ENABLE)
		{
			Action();
		}
	}

	void TakeInit()
	{
		if (bInit) return;
		bInit = true;
		InitPosition = transform.localPosition;
		InitScale = transform.localScale;
		InitRotation = transform.localRotation;
	}

	public void Action()
	{
		TakeInit();
		foreach (ActionScript action in GetComponents<ActionScript>())
		{
			action.Play();
		}
	}

	public void Stop()
	{
		TakeInit();
		foreach (ActionScript action in GetComponents<ActionScript>())
		{
			action.Stop();
		}
	}

	public void InitAction()
	{
		Stop();
		transform.localPosition = InitPosition;
		transform.localScale = InitScale;
		transform.localRotation = InitRotation;
	}
}
