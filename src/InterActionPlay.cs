/*
 * Starts or resets every InterActionController on the same GameObject. The cached array is
 * refreshed only when at least one controller is found; otherwise the earlier array is reused.
 */
using UnityEngine;

public class InterActionPlay : MonoBehaviour {
	
	InterActionController[] InterActionStart;
	
	public void ActionPlay ()
	{
		if (GetComponent<InterActionController>() != null)
		{
			InterActionStart = GetComponents<InterActionController>();
		}
			
		if (InterActionStart.Length > 0)
		{
			foreach (InterActionController ii in InterActionStart)
			{
				ii.Action();
			}
		}
	}

	public void ActionStop ()
	{
		if (GetComponent<InterActionController>() != null)
		{
			InterActionStart = GetComponents<InterActionController>();
		}
			
		if (InterActionStart.Length > 0)
		{
			foreach (InterActionController ii in InterActionStart)
			{
				ii.InitAction();
			}
		}
	}
	
}
