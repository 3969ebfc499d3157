/*
 * On each enable, shows a random subset of the head objects and scatters them near the bottom. It
 * activates every HEADCOUNT entry and shuffles an index array. The first HEADPosition.Length picks
 * are copied into HEADPosition and the rest are hidden. Each chosen head then gets a random x and
 * y.
 */
using UnityEngine;

public class HEAD : MonoBehaviour
{
    public Transform[] HEADCOUNT;

    private float screenX;
    private int[] array;

    public Transform[] HEADPosition = new Transform[3];

    void Start()
    {

    }

    void Suffle()
    {
        int index = 0;
        int RandomNum = 0;
        // Fisher-Yates shuffle of the index array; Range(0, i) picks below i with equal odds.
        for (int i = HEADCOUNT.Length; i > 1; i--)
        {
            RandomNum = Random.Range(0, i);
            index = array[RandomNum];
            array[RandomNum] = array[i - 1];
            array[i - 1] = index;
        }

        // For example, with 5 heads and 3 slots, a shuffled array of [3,0,4,1,2] fills the slots
        // with heads 3, 0 and 4 and hides heads 1 and 2.
        for (int i = 0; i < HEADPosition.Length; i++)
        {
            HEADPosition[i] = HEADCOUNT[array[i]];
        }

        for (int i = HEADPosition.Length; i < HEADCOUNT.Length; i++)
        {
            HEADCOUNT[array[i]].gameObject.SetActive(false);
        }

        for (int i = 0; i < HEADPosition.Length; i++)
        {
            // x is a float in ±screenX/3 multiplied by 3, so it spans ±screenX. The int
            // Range(-17,-15) excludes -15, so y is only ever -17 or -16.
            HEADPosition[i].transform.position = HEADPosition[i].transform.position.sXY(Random.Range(-screenX / 3, screenX / 3) * 3, Random.Range(-17, -15));
        }
    }

    void OnEnable()
    {
        screenX = MonoSingleton<MainManager>.inst.ScreenX;

        // The array is rebuilt in order on each enable, so every shuffle starts fresh and heads
        // hidden last time come back.
        array = new int[HEADCOUNT.Length];
        for (int i = 0; i < HEADCOUNT.Length; i++)
        {
            HEADCOUNT[i].gameObject.SetActive(true);
            array[i] = i;
        }
        Suffle();
    }
}
