/*
 * On every enable, all ARM_RIGHTCOUNT parts are reactivated and reshuffled. A random subset then
 * fills ARM_RIGHTPosition, the other parts are hidden, and each chosen part is placed at a random
 * low spot.
 */
using UnityEngine;

public class ARM_RIGHT : MonoBehaviour {
	
	public Transform[] ARM_RIGHTCOUNT;
	public Transform[] ARM_RIGHTPosition = new Transform[3];
	int[] array;

	float screenX;
	
	void Start () 
	{
		
	}
	
	void Suffle ()
	{
        int temporary = 0;
        int randomNumber = 0;
        for (int i = ARM_RIGHTCOUNT.Length; i > 1; i--)
        {
            randomNumber = Random.Range(0, i);
			
            temporary = array[randomNumber];
            array[randomNumber] = array[i - 1];
            array[i - 1] = temporary;
        }
		// ARM_RIGHTCOUNT must hold at least ARM_RIGHTPosition.Length parts, or this loop and the
		// next read past the end of array.
		for (int i=0; i<ARM_RIGHTPosition.Length; i++)
		{
			ARM_RIGHTPosition[i] = ARM_RIGHTCOUNT[array[i]];
		}
		
		for (int i=ARM_RIGHTPosition.Length; i<ARM_RIGHTCOUNT.Length; i++)
		{
			ARM_RIGHTCOUNT[array[i]].gameObject.SetActive(false);
		}
		
		for (int i=0; i<ARM_RIGHTPosition.Length; i++)
		{
			// x is drawn in plus or minus screenX/3 and then tripled, giving a range of -screenX
			// to screenX. The int Range gives y of -17 or -16 only.
			ARM_RIGHTPosition[i].transform.position = ARM_RIGHTPosition[i].transform.position.sXY(Random.Range(-screenX / 3, screenX / 3) * 3, Random.Range (-17, -15));	
		}
	}
	
	void OnEnable ()
	{
		screenX = MonoSingleton<MainManager>.inst.ScreenX;
		
		array = new int[ARM_RIGHTCOUNT.Length];
		for (int i=0; i<ARM_RIGHTCOUNT.Length; i++)
		{
			ARM_RIGHTCOUNT[i].gameObject.SetActive(true);
			array[i] = i;
		}
		Suffle();
	}
}
