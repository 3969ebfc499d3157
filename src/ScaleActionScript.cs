using UnityEngine;

/// <summary>
/// Scales the object's local scale to vTargetScale.
/// </summary>
public class ScaleActionScript : ActionScript
{
	public Vector3 vTargetScale = Vector3.one;

	Vector3 vStart;

	protected override void Begin()
	{
		vStart = transform.localScale;
	}

	protected override void Apply(float from, float to)
	{
		transform.localScale = to >= 1f ? vTargetScale : vStart + (vTargetScale - vStart) * to;
	}
}
