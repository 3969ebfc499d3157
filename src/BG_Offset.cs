/*
 * Scrolls the renderer's main texture sideways at ScrollSpeed units per second. Once the offset
 * passes 1, it wraps back to zero.
 */
using UnityEngine;

public class BG_Offset : MonoBehaviour {
	
	private float Offset = 0f;
	public float ScrollSpeed = 0.1f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		Offset += Time.deltaTime * ScrollSpeed;
		
		// With ScrollSpeed at 0.1, a wrap happens about every ten seconds.
		if(Offset > 1f) 
		{
			renderer.material.mainTextureOffset = new Vector2(0, 0);
			Offset = 0f;
		}

		else
		{
			renderer.material.mainTextureOffset = new Vector2(Offset, 0);
		}
	}
	
	public void ResetOffset()
	{
		renderer.material.mainTextureOffset = new Vector2(0, 0);
		Offset = 0f;
	}
}
