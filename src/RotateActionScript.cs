using UnityEngine;

/// <summary>
/// Turns the object by Amount degrees about z. It turns step by step, so two of them on one object
/// add up.
/// </summary>
public class RotateActionScript : ActionScript
{
	public float Amount;

	protected override void Begin()
	{
	}

	protected override void Apply(float from, float to)
	{
		transform.localRotation = transform.localRotation * Quaternion.Euler(0f, 0f, Amount * (to - from));
	}
}
