using UnityEngine;

/// <summary>
/// This demonstrates the onSpinLeft, onSpinRight and onStopSpinning 
/// messages sent by the included tk2dButton script.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	private float spinSpeed = 0.0f;
	
	void Update()
	{
		// Rotate takes degrees, so 4 turns about 4 degrees per second around the up axis.
		transform.Rotate( Vector3.up, spinSpeed * Time.deltaTime );
	}
	
	void SpinLeft()
	{
		spinSpeed = 4;
	}

	void SpinRight()
	{
		spinSpeed = -4;
	}
	
	void StopSpinning()
	{
		spinSpeed = 0;
	}
}
