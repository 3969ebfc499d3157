/*
 * On each enable, hides every part and shows the next one in PartsCOUNT, cycling through them. The
 * index is stored in PlayerPrefs under this object's name, and the shown part is handed to
 * FixManager.SetPosition.
 */
using UnityEngine;

public class RobotParts : MonoBehaviour
{
    public Transform[] PartsCOUNT;
    private int PartsNum;

    void OnEnable()
    {
        for (int i = 0; i < PartsCOUNT.Length; i++)
        {
            PartsCOUNT[i].localScale = Vector3.one.sXY(0.7f, 0.7f);
            PartsCOUNT[i].tag = "Robot";
            PartsCOUNT[i].gameObject.SetActive(false);
        }
        PartsNum = PlayerPrefs.GetInt(name);
        // With 4 parts, a stored 1 becomes 2 and a stored 3 wraps to 0. With no saved key, GetInt
        // returns 0, so the first run shows index 1.
        if (PartsNum < PartsCOUNT.Length - 1)
        {
            PartsNum++;
        }
        else
        {
            PartsNum = 0;
        }
        PlayerPrefs.SetInt(name, PartsNum);
        PartsCOUNT[PartsNum].gameObject.SetActive(true);

        MonoSingleton<FixManager>.inst.SetPosition(PartsCOUNT[PartsNum]);
    }
}
