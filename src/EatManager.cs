using UnityEngine;

public class EatManager : MonoSingleton<EatManager> {

	public float EnergeValue;

	public GameObject pf_EatObject;
	
	GameObject EatObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each activation resets energy and spawns a fresh eat object under this manager. OnDisable
	/// destroys it, so only one exists per activation.
	/// </summary>
	void OnEnable()
	{
		EnergeValue = 0f;
		
		EatObject = Instantiate (pf_EatObject) as GameObject;
		EatObject.transform.parent = transform;
		EatObject.transform.localPosition = Vector3.zero;
	}
	
	void OnDisable()
	{
		Destroy(EatObject);
	}
}
