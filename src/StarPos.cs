/*
 * Scatters the background stars at random over the camera's view, each scaled between a quarter
 * and full size.
 */
using UnityEngine;

public class StarPos : MonoBehaviour {
	public Transform[] BG_Star;
	Vector3 ScreenSize;
	public float ScreenY_min;

	void Start() {
		ScreenSize = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		float screenX = ScreenSize.x / 4;
		float screenY = ScreenSize.y / 4;

		// A value of -1 mirrors the top edge, so a top edge at y 6 gives -6 to 6. Other values are
		// in quarter units because the result is multiplied by 4.
		if( ScreenY_min == -1 ) ScreenY_min = -screenY;

		for (int i = 0; i < BG_Star.Length; i++) {
			BG_Star[i].transform.localPosition = BG_Star[i].transform.localPosition.sXY(Random.Range(-screenX, screenX) * 4, Random.Range( ScreenY_min, screenY) * 4);
			BG_Star[i].transform.localScale = Vector3.one * Random.Range(0.25f, 1f );
		}
	}
}
