using UnityEngine;

public class FOOT : MonoBehaviour {
	
	public Transform[] FOOTCOUNT;
	public Transform[] FOOTPosition = new Transform[3];
	int[] array;

	float screenX;
	
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Keeps FOOTPosition.Length random parts and hides the others. FOOTCOUNT needs at least that
	/// many entries.
	/// </summary>
	void Suffle ()
	{
        int temporary = 0;
        int randomNumber = 0;
        for (int i = FOOTCOUNT.Length; i > 1; i--)
        {
            randomNumber = Random.Range(0, i);
			
            temporary = array[randomNumber];
            array[randomNumber] = array[i - 1];
            array[i - 1] = temporary;
        }
		for (int i=0; i<FOOTPosition.Length; i++)
		{
			FOOTPosition[i] = FOOTCOUNT[array[i]];
		}
		
		for (int i=FOOTPosition.Length; i<FOOTCOUNT.Length; i++)
		{
			FOOTCOUNT[array[i]].gameObject.SetActive(false);
		}
		
		for (int i=0; i<FOOTPosition.Length; i++)
		{
			// x is spread within ±screenX. y is -17 or -16, since the integer Random.Range never
			// returns -15.
			FOOTPosition[i].transform.position = FOOTPosition[i].transform.position.sXY(Random.Range(-screenX / 3, screenX / 3) * 3, Random.Range (-17, -15));	
		}
	}
	
	/// <summary>
	/// Shows all parts again, because the previous shuffle hid the ones not picked.
	/// </summary>
	void OnEnable ()
	{
		screenX = MonoSingleton<MainManager>.inst.ScreenX;
		
		array = new int[FOOTCOUNT.Length];
		for (int i=0; i<FOOTCOUNT.Length; i++)
		{
			FOOTCOUNT[i].gameObject.SetActive(true);
			array[i] = i;
		}
		Suffle();
	}
}
