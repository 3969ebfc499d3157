/*
 * Stages the game's ending. When enabled, it switches to the space background, shows the
 * decorations and UFO pieces that apply, and runs the Ending coroutine. That coroutine moves the
 * shared FixRobot from the UFO onto the postcard and then shows the title button. Btn_Title
 * reverses this: it returns the robot's parts to MainManager's slots and switches back to the
 * prolog scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingManager : MonoBehaviour {

    public GameObject Btn_GoTitle;
    public InterActionPlay PostCard;
    public Transform EndingUFO;
    private Transform t_Robot;
    /// <summary>
    /// Pieces shown at the ending, except the first MainManager.inst.UFOState of them, which are
    /// hidden.
    /// </summary>
    public GameObject[] UFOState;

    public GameObject Deco1, Deco2, Deco3;

    /// <summary>
    /// Robot part transforms cached in OnEnable so that Btn_Title can reparent them later.
    /// </summary>
    private Transform ArmLeft;
	private Transform ArmRight;
	private Transform Body;
	private Transform Foot;
	private Transform Head;

    void OnEnable()
    {
        MainManager.inst.ADDDUNG.SetActive(true);

        // Stopping first ensures a re-enable never leaves two string-started Ending coroutines
        // running at once.
        StopCoroutine("Ending");
        StartCoroutine("Ending");

        MainManager.inst.SkyBG.SetActive(false);
        MainManager.inst.SpaceBG.SetActive(true);

        Btn_GoTitle.SetActive(false);

        ArmLeft = MainManager.inst.FixRobot.FindChild("ARM_LEFT");
        ArmRight = MainManager.inst.FixRobot.FindChild("ARM_RIGHT");
        Body = MainManager.inst.FixRobot.FindChild("Body");
        Foot = MainManager.inst.FixRobot.FindChild("Foot");
        Head = MainManager.inst.FixRobot.FindChild("Head");

        for (int i = 0; i < UFOState.Length; i++)
        {
            UFOState[i].SetActive(true);
        }

        // MainManager.inst.UFOState must not exceed UFOState.Length. With three pieces and a value
        // of 2, pieces 0 and 1 are hidden and piece 2 stays visible.
        for (int i = 0; i < MainManager.inst.UFOState; i++)
        {
            UFOState[i].SetActive(false);
        }

        if (DecoManager.inst.Deco1)
        {
            Deco1.SetActive(true);
        }

        if (DecoManager.inst.Deco2)
        {
            Deco2.SetActive(true);
        }

        if (DecoManager.inst.Deco3)
        {
            Deco3.SetActive(true);
        }
    }
    IEnumerator Ending()
    {
        t_Robot = MainManager.inst.FixRobot;
        t_Robot.parent = EndingUFO.transform;
        t_Robot.localRotation = Quaternion.identity;
        t_Robot.localPosition = new Vector3(-0.5f, 0f, 50f);
        t_Robot.localScale = Vector3.one * 0.5f;
        // The robot stays on the UFO for three seconds before it moves onto the postcard.
        yield return new WaitForSeconds(3.0f);


        t_Robot.parent = PostCard.transform;
        t_Robot.localRotation = Quaternion.identity;
        t_Robot.localPosition = new Vector3(-6f, -8f, 0f);
        t_Robot.localScale = Vector3.one * 0.8f;
        PostCard.ActionPlay();
        PostCard.audio.PlayDelayed(1.0f);
        yield return new WaitForSeconds(2.0f);

        // The ad banner and title button appear only after both waits, five seconds after the
        // coroutine starts.
        AdMobPluginManager.CreateAdmob(AdMobPluginManager.AdMobPosition.TopCenter);

        MainManager.inst.RobotTouch();
        Btn_GoTitle.SetActive(true);
    }
    void Btn_Title()
    {
        Deco1.SetActive(false);
        Deco2.SetActive(false);
        Deco3.SetActive(false);

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        // Puts the parts back under MainManager's own transforms, using the references cached in
        // OnEnable.
        ArmLeft.parent = MainManager.inst.ArmLeft;
        ArmRight.parent = MainManager.inst.ArmRight;
        Body.parent = MainManager.inst.Body;
        Foot.parent = MainManager.inst.Foot;
        Head.parent = MainManager.inst.Head;

        MainManager.inst.FixRobot.parent = MainManager.inst.FixScene.transform;
        // Reset to zero so the next ending shows every UFO piece unless the count is raised again.
        MainManager.inst.UFOState = 0;
        MainManager.inst.FixRobot.position = Vector3.zero.sZ(200f);
        MainManager.inst.FixRobot.localRotation = Quaternion.identity;
        MainManager.inst.FixRobot.localScale = Vector3.one;

        DecoManager.inst.InitDeco();

        MainManager.inst.InitCloud = false;

        MainManager.inst.EndingScene.SetActive(false);
        MainManager.inst.PrologScene.SetActive(true);
    }
}
