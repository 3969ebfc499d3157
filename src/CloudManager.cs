/*
 * Each time this object is enabled, every cloud in Cloud gets a random horizontal placement and a
 * random size, and then its interaction is restarted. Both component arrays are rebuilt on each
 * enable in the same order as Cloud, so index i always refers to the same cloud.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour {

	public Transform[] Cloud;
	ScaleActionScript[] scale_Cloud;
	InterActionController[] Action_Cloud;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		// MainManager's InitCloud flag is shared, so all clouds are switched on only at the first
		// enable. A cloud deactivated later stays off on the next enable.
		if(!MonoSingleton<MainManager>.inst.InitCloud)
		{
			MonoSingleton<MainManager>.inst.InitCloud = true;
			for(int i = 0; i<Cloud.Length; i++)
			{
				Cloud[i].gameObject.SetActive(true);
			}
		}
		scale_Cloud		= new ScaleActionScript[Cloud.Length];
		Action_Cloud	= new InterActionController[Cloud.Length];

		float   ScaleValue;

		for(int i = 0; i<Cloud.Length; i++)
		{
			ScaleValue = Random.Range(0.4f, 0.9f);

			Cloud[i].transform.position = Cloud[i].transform.position.sX(Random.Range(-3f, 3f));

			scale_Cloud[i]		= Cloud[i].GetComponent<ScaleActionScript>();
			Action_Cloud[i]		= Cloud[i].GetComponent<InterActionController>();
			Action_Cloud[i].InitScale	= Vector3.one * ScaleValue;
			Action_Cloud[i].InitPosition = Cloud[i].transform.position;
			// The target scale is 0.1 above the start scale. For example, 0.5 grows toward 0.6.
			scale_Cloud[i].vTargetScale = (ScaleValue + 0.1f) * Vector3.one;
		}

		// InitAction and Action run in a second pass, only after InitScale and InitPosition are
		// set for every cloud.
		for(int i = 0; i<Cloud.Length; i++)
		{

			Action_Cloud[i].InitAction();
			Action_Cloud[i].Action();
		}
	}
}
