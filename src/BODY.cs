/*
 * On enable, all BODYCOUNT parts are reactivated and their index list is reset and shuffled. The
 * first BODYPosition.Length picks become the visible bodies, the others are hidden, and each pick
 * goes to a random low position.
 */
using UnityEngine;

public class BODY : MonoBehaviour {
	
	public Transform[] BODYCOUNT;
	public Transform[] BODYPosition = new Transform[3];
	int[] array;

	float screenX;
	
	void Start () 
	{
		
	}
	
	void Suffle ()
	{
        int temporary = 0;
        int randomNumber = 0;
        for (int i = BODYCOUNT.Length; i > 1; i--)
        {
            randomNumber = Random.Range(0, i);
			
            temporary = array[randomNumber];
            array[randomNumber] = array[i - 1];
            array[i - 1] = temporary;
        }
		// BODYCOUNT needs at least as many entries as BODYPosition, or array is read out of range.
		for (int i=0; i<BODYPosition.Length; i++)
		{
			BODYPosition[i] = BODYCOUNT[array[i]];
		}
		
		for (int i=BODYPosition.Length; i<BODYCOUNT.Length; i++)
		{
			BODYCOUNT[array[i]].gameObject.SetActive(false);
		}
		
		for (int i=0; i<BODYPosition.Length; i++)
		{
			// x covers -screenX to screenX after the times-3 scaling. y is -17 or -16, since the
			// int Range excludes -15.
			BODYPosition[i].transform.position = BODYPosition[i].transform.position.sXY(Random.Range(-screenX / 3, screenX / 3) * 3, Random.Range (-17, -15));	
		}
	}
	
	void OnEnable ()
	{
		screenX = MonoSingleton<MainManager>.inst.ScreenX;
		
		array = new int[BODYCOUNT.Length];
		for (int i=0; i<BODYCOUNT.Length; i++)
		{
			BODYCOUNT[i].gameObject.SetActive(true);
			array[i] = i;
		}
		Suffle();
	}
}
