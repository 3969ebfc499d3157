using UnityEngine;

/// <summary>
/// Moves the object's local position to vMoveTargetPosition; a finished move stands exactly on it.
/// </summary>
public class MoveActionScript : ActionScript
{
	public Vector3 vMoveTargetPosition;

	Vector3 vStart;

	protected override void Begin()
	{
		vStart = transform.localPosition;
	}

	protected override void Apply(float from, float to)
	{
		transform.localPosition = to >= 1f ? vMoveTargetPosition : vStart + (vMoveTargetPosition - vStart) * to;
	}
}
