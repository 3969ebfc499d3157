using UnityEngine;
using System.Collections;

public class UFO_Light : MonoBehaviour {

	public Renderer[] BodyLight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		StartCoroutine("Fix_Light");
	}

	/// <summary>
	/// Loops forever, lighting one renderer at a time for 0.05s in order; it stops only when the
	/// object is disabled.
	/// </summary>
	IEnumerator Fix_Light()
	{
		while (true)
		{
			for(int i = 0; i<BodyLight.Length; i++)
			{
				BodyLight[i].enabled = true;
				yield return new WaitForSeconds(0.05f);
				BodyLight[i].enabled = false;
			}
		}
	}
}
