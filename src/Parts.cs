/*
 * On each enable, shows a random subset of the parts and scatters them near the bottom. It
 * activates every PartsCOUNT entry, shuffles an index array, copies the first PartsPosition.Length
 * picks into PartsPosition, hides the rest and gives each chosen part a random position.
 */
using UnityEngine;

public class Parts : MonoBehaviour
{
    public Transform[] PartsCOUNT;

    private float screenX;
    private int[] array;

    public Transform[] PartsPosition = new Transform[3];

    void Start()
    {
    }

    void Suffle()
    {
        int index = 0;
        int RandomNum = 0;
        for (int i = PartsCOUNT.Length; i > 1; i--)
        {
            // The pick stays inside the unshuffled prefix 0..i-1.
            RandomNum = Random.Range(0, i);
            index = array[RandomNum];
            array[RandomNum] = array[i - 1];
            array[i - 1] = index;
        }

        // This needs at least PartsPosition.Length entries in PartsCOUNT; the slots take the first
        // indices of the shuffled array.
        for (int i = 0; i < PartsPosition.Length; i++)
        {
            PartsPosition[i] = PartsCOUNT[array[i]];
        }

        for (int i = PartsPosition.Length; i < PartsCOUNT.Length; i++)
        {
            PartsCOUNT[array[i]].gameObject.SetActive(false);
        }

        for (int i = 0; i < PartsPosition.Length; i++)
        {
            // The bounds are rounded before doubling. With screenX 10, ±3.33 rounds to ±3, so x
            // lies within -6..6. The int y range gives only -17 or -16.
            PartsPosition[i].transform.position = PartsPosition[i].transform.position.sXY(Random.Range(Mathf.Round(-screenX / 3), Mathf.Round(screenX / 3)) * 2f, Random.Range(-17, -15));
        }
    }

    void OnEnable()
    {
        screenX = MonoSingleton<MainManager>.inst.ScreenX;

        // A fresh in-order array each enable keeps the shuffle independent of the last visit.
        array = new int[PartsCOUNT.Length];
        for (int i = 0; i < PartsCOUNT.Length; i++)
        {
            PartsCOUNT[i].gameObject.SetActive(true);
            array[i] = i;
        }
        Suffle();
    }
}
