/*
 * Sets up and plays the second UFO repair scene. OnEnable shows decorations from DecoManager
 * flags, moves the shared FixRobot under this object and reactivates every fin under Ship_Fin.
 * UFOCheck runs once per repair: it plays a random clip and counts the fins still active. When
 * none are left, it hides the fin group, lights the body and starts GameGOGO. GameGOGO opens the
 * walls, seats the robot in the UFO, launches it, and about 4.5 seconds later swaps this scene for
 * the game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FixUFO2 : MonoSingleton<FixUFO2>
{
    public InterActionController BG;

    #region UFO
    public InterActionPlay tUFO;
    public GameObject UFOFIRE;

    public Transform Ship_Fin;
    public GameObject BodyLight;
    Transform t_Robot;
    #endregion

    #region Wall
    public InterActionController Wall_left;
    public InterActionController Wall_Right;
    #endregion

    #region Deco
    public GameObject Deco1;
    public GameObject Deco2;
    public GameObject Deco3;
    #endregion

    public AudioClip[] FixAudioClip;

    void OnEnable()
    {
        AdMobPluginManager.CreateAdmob(AdMobPluginManager.AdMobPosition.TopCenter);

        MonoSingleton<MainManager>.inst.ModBGMPlay();

        // All three are switched off first, so only the flags set now decide what shows, not the
        // state from an earlier visit.
        Deco1.SetActive(false);
        Deco2.SetActive(false);
        Deco3.SetActive(false);
        if (MonoSingleton<DecoManager>.inst.Deco1)
        {
            Deco1.SetActive(true);
        }
        if (MonoSingleton<DecoManager>.inst.Deco2)
        {
            Deco2.SetActive(true);
        }
        if (MonoSingleton<DecoManager>.inst.Deco3)
        {
            Deco3.SetActive(true);
        }

        MonoSingleton<MainManager>.inst.EyePlay();

        t_Robot = MonoSingleton<MainManager>.inst.FixRobot;
        // The robot is reparented before it is placed; position is set in world space, while scale
        // and rotation are set relative to this object.
        t_Robot.parent = transform;
        t_Robot.collider.enabled = true;
        t_Robot.position = new Vector3(-18f, -14f, 140);
        t_Robot.localScale = Vector3.one * 0.7f;
        t_Robot.localRotation = Quaternion.identity;

        Ship_Fin.gameObject.SetActive(true);
        // The group and each child are reactivated, so UFOCheck's count starts from the full set
        // of fins.
        for (int i = 0; i < Ship_Fin.childCount; i++)
        {
            Ship_Fin.GetChild(i).gameObject.SetActive(true);
        }

        UFOFIRE.SetActive(false);
        BodyLight.SetActive(false);
    }

    public void UFOCheck()
    {
        audio.PlayOneShot(FixAudioClip[Random.Range(0, FixAudioClip.Length)]);

        MonoSingleton<MainManager>.inst.OneAction();
        int remainingFins = 0;
        // Only each fin's own active flag counts; with three fins and two hidden, remainingFins is
        // 1 and the ship stays grounded.
        for (int i = 0; i < Ship_Fin.childCount; i++)
        {
            if (Ship_Fin.GetChild(i).gameObject.activeSelf)
            {
                remainingFins++;
            }
        }

        if (remainingFins == 0)
        {
            Ship_Fin.gameObject.SetActive(false);
            BodyLight.SetActive(true);
            BG.Action();

            MonoSingleton<MainManager>.inst.EyeHappy();

            // 비행선 움직이기
            StartCoroutine("GameGOGO");
        }
    }

    /// <summary>
    /// Timeline: the walls open, the robot moves into the UFO after 1 s, launch and fire follow
    /// after another 1 s, and the scene switches 2.5 s later.
    /// </summary>
    IEnumerator GameGOGO()
    {
        if (audio != null)
        {
            audio.Play();
        }

        AdMobPluginManager.DestroyAdmob();

        Wall_left.Action();
        Wall_Right.Action();

        yield return new WaitForSeconds(1f);

        if (tUFO.audio != null)
        {
            tUFO.audio.Play();
        }

        MonoSingleton<MainManager>.inst.RandomAction();

        // Parenting the robot to tUFO makes it travel with the ship; the local values below are
        // relative to the UFO.
        t_Robot.parent = tUFO.transform;
        t_Robot.localRotation = Quaternion.identity;
        t_Robot.localPosition = new Vector3(0, -0.5f, 40);
        t_Robot.localScale = Vector3.one * 0.5f;

        yield return new WaitForSeconds(1f);

        tUFO.ActionPlay();

        UFOFIRE.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        MonoSingleton<MainManager>.inst.SkyBG.SetActive(true);
        MonoSingleton<MainManager>.inst.FixUFOScene2.SetActive(false);
        MonoSingleton<MainManager>.inst.GameScene.SetActive(true);
    }
}
