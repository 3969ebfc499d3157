/*
 * Each time this object is enabled, every ARM_LEFTCOUNT part is switched back on and its indices
 * are shuffled. The first ARM_LEFTPosition.Length parts fill the slots, and the rest are switched
 * off.
 */
using UnityEngine;

public class ARM_LEFT : MonoBehaviour {
	
	public Transform[] ARM_LEFTCOUNT;
	public Transform[] ARM_LEFTPosition = new Transform[3];
	int[] array;

	float screenX;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void Suffle ()
	{
        int temporary = 0;
        int randomNumber = 0;
        for (int i = ARM_LEFTCOUNT.Length; i > 1; i--)
        {
            randomNumber = Random.Range(0, i);
			
            temporary = array[randomNumber];
            array[randomNumber] = array[i - 1];
            array[i - 1] = temporary;
        }
		for (int i=0; i<ARM_LEFTPosition.Length; i++)
		{
			ARM_LEFTPosition[i] = ARM_LEFTCOUNT[array[i]];
		}
		
		// With 5 parts and 3 slots, the leftover shuffled indices array[3] and array[4] are the
		// parts that get hidden.
		for (int i=ARM_LEFTPosition.Length; i<ARM_LEFTCOUNT.Length; i++)
		{
			ARM_LEFTCOUNT[array[i]].gameObject.SetActive(false);
		}
		
		for (int i=0; i<ARM_LEFTPosition.Length; i++)
		{
			// The float draw is scaled by 3, so x spans -screenX to screenX. The int overload of
			// Random.Range excludes its max, so y is -17 or -16.
			ARM_LEFTPosition[i].transform.position = ARM_LEFTPosition[i].transform.position.sXY(Random.Range(-screenX / 3, screenX / 3) * 3, Random.Range (-17, -15));	
		}
	}
	
	void OnEnable ()
	{
		screenX = MonoSingleton<MainManager>.inst.ScreenX;
		
		array = new int[ARM_LEFTCOUNT.Length];
		for (int i=0; i<ARM_LEFTCOUNT.Length; i++)
		{
			ARM_LEFTCOUNT[i].gameObject.SetActive(true);
			array[i] = i;
		}
		Suffle();
	}
}
