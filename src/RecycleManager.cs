using UnityEngine;

/// <summary>
/// Shows the suction effect where a thing is pulled, reusing its few effect objects in turn.
/// </summary>
public class RecycleManager : MonoSingleton<RecycleManager>
{
	public GameObject[] SuchEffect;

	int EffectNum;

	public void OnSuching(Vector3 position)
	{
		GameObject effect = SuchEffect[EffectNum];
		EffectNum = (EffectNum + 1) % SuchEffect.Length;

		effect.transform.position = position;
		effect.SetActive(true);
		effect.GetComponent<tk2dSpriteAnimator>().Play();
	}
}
