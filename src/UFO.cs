/*
 * Scales the UFO by current distance over its distance to Earth when it was enabled, so halfway
 * there it is at 0.5 scale; particles emit for 4.5 s after each enable.
 */
using UnityEngine;

public class UFO : MonoBehaviour {
	public Transform Earth;

	float f_StartDistance, f_CurrentDistance;

	public ParticleEmitter UFOParticle;

	void Start() {
	}

	void Update() {
		f_CurrentDistance = Vector2.Distance( transform.position, Earth.position);
		transform.localScale = (Vector3.one) * (1 - (f_StartDistance - f_CurrentDistance)/f_StartDistance);
	}

	void OnEnable() {
		UFOParticle.emit = true;

		f_StartDistance = Vector2.Distance( transform.position, Earth.position);
		if( audio != null ) audio.Play();

		Invoke ("UFO_paritcleStop", 4.5f);
	}

	void UFO_paritcleStop() {
		UFOParticle.emit = false;
	}
}
