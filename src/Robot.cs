/*
 * On enable, moves each RobotPosition to a random x between the mirrored screen edges, found as
 * the right edge's world x minus a margin of 3, and to a y of -17 or -16.
 */
using UnityEngine;

public class Robot : MonoBehaviour
{
    public Transform[] RobotPosition;
    private float screenX;

    void Start()
    {
    }

    void OnEnable()
    {
        screenX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 3f;
        for (int i = 0; i < RobotPosition.Length; i++)
        {
            RobotPosition[i].transform.position = RobotPosition[i].transform.position.sXY(Random.Range(-screenX, screenX), Random.Range(-17, -15));
        }
    }
}
