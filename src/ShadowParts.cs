/*
 * Copies the robot's currently assembled parts onto a shadow and plays particle bursts as shadow
 * pieces disappear. OnEnable finds the active child under each of ARM_LEFT, ARM_RIGHT, HEAD, BODY
 * and FOOT and copies its sprites' spriteIds onto the matching S_ sprites. Update watches the
 * shadow pieces and, when one goes inactive, starts its Particle coroutine once, guarded by the
 * matching Eff_ flag. OnDisable hides all effects and clears the flags, so the next enable can
 * fire them again.
 */
using UnityEngine;
using System.Collections;

public class ShadowParts : MonoBehaviour
{
    public tk2dSprite S_ARM_LEFT;
    public tk2dSprite S_ARM_LEFT_HAND;
    public tk2dSprite S_ARM_RIGHT;
    public tk2dSprite S_ARM_RIGHT_HAND;
    public tk2dSprite S_HEAD0;
    public tk2dSprite S_HEAD1;
    public tk2dSprite S_BODY;
    public tk2dSprite S_FOOT;

    public Transform ARM_LEFT;
    public Transform ARM_RIGHT;
    public Transform HEAD;
    public Transform BODY;
    public Transform FOOT;

    /// <summary>
    /// These hold the sprites of the active parts found in OnEnable; they are used only as the
    /// source of the spriteId copy.
    /// </summary>
    private tk2dSprite R_ARM_LEFT;
    private tk2dSprite R_ARM_LEFT_HAND;
    private tk2dSprite R_ARM_RIGHT;
    private tk2dSprite R_ARM_RIGHT_HAND;
    private tk2dSprite R_HEAD0;
    private tk2dSprite R_HEAD1;
    private tk2dSprite R_BODY;
    private tk2dSprite R_FOOT;

    /// <summary>
    /// Each flag is set when its burst starts and stays true until OnDisable, so each burst plays
    /// at most once per enable even while the piece stays hidden.
    /// </summary>
    bool Eff_Left;
    bool Eff_Right;
    bool Eff_Head;
    bool Eff_Foot;
    bool Eff_Body;

    public GameObject[] E_Left;
    public GameObject[] E_Right;
    public GameObject[] E_Head;
    public GameObject[] E_Foot;
    public GameObject[] E_Body;

    void OnEnable()
    {
        // If several children are active, the last one found wins. Each active arm needs a child
        // named "arm" that has its own child named "hand".
        for (int i = 0; i < ARM_LEFT.childCount; i++)
        {
            if (ARM_LEFT.GetChild(i).gameObject.activeSelf == true)
            {
                R_ARM_LEFT = ARM_LEFT.GetChild(i).FindChild("arm").GetComponent<tk2dSprite>();
                R_ARM_LEFT_HAND = ARM_LEFT.GetChild(i).FindChild("arm").FindChild("hand").GetComponent<tk2dSprite>();
            }
        }
        for (int i = 0; i < ARM_RIGHT.childCount; i++)
        {
            if (ARM_RIGHT.GetChild(i).gameObject.activeSelf == true)
            {
                R_ARM_RIGHT = ARM_RIGHT.GetChild(i).FindChild("arm").GetComponent<tk2dSprite>();
                R_ARM_RIGHT_HAND = ARM_RIGHT.GetChild(i).FindChild("arm").FindChild("hand").GetComponent<tk2dSprite>();
            }
        }
        for (int i = 0; i < HEAD.childCount; i++)
        {
            if (HEAD.GetChild(i).gameObject.activeSelf == true)
            {
                // The active head needs children named Head_0 and Head_1.
                R_HEAD0 = HEAD.GetChild(i).FindChild("Head_0").GetComponent<tk2dSprite>();
                R_HEAD1 = HEAD.GetChild(i).FindChild("Head_1").GetComponent<tk2dSprite>();
            }
        }
        for (int i = 0; i < BODY.childCount; i++)
        {
            if (BODY.GetChild(i).gameObject.activeSelf == true)
            {
                R_BODY = BODY.GetChild(i).GetComponent<tk2dSprite>();
            }
        }
        for (int i = 0; i < FOOT.childCount; i++)
        {
            if (FOOT.GetChild(i).gameObject.activeSelf == true)
            {
                R_FOOT = FOOT.GetChild(i).GetComponent<tk2dSprite>();
            }
        }

        // The copy needs every R_ sprite to have been found above; it makes the shadow show the
        // same pieces as the assembled robot.
        S_ARM_LEFT.spriteId = R_ARM_LEFT.spriteId;
        S_ARM_LEFT_HAND.spriteId = R_ARM_LEFT_HAND.spriteId;
        S_ARM_RIGHT.spriteId = R_ARM_RIGHT.spriteId;
        S_ARM_RIGHT_HAND.spriteId = R_ARM_RIGHT_HAND.spriteId;
        S_HEAD0.spriteId = R_HEAD0.spriteId;
        S_HEAD1.spriteId = R_HEAD1.spriteId;
        S_BODY.spriteId = R_BODY.spriteId;
        S_FOOT.spriteId = R_FOOT.spriteId;
    }

    void Update()
    {
        // Arms and head are tested through the sprite's parent group, while body and foot are
        // tested through the sprite's own object.
        if (S_ARM_LEFT.transform.parent.gameObject.activeSelf == false && Eff_Left == false)
        {
            // The coroutine sets its flag before its first yield, and that part runs inside
            // StartCoroutine, so the next frame's check already sees the flag and does not start a
            // second burst.
            StartCoroutine("ParticleLeft");
        }

        if (S_ARM_RIGHT.transform.parent.gameObject.activeSelf == false && Eff_Right == false)
        {
            StartCoroutine("ParticleRight");
        }

        if (S_HEAD0.transform.parent.gameObject.activeSelf == false && Eff_Head == false)
        {
            StartCoroutine("ParticleHead");
        }

        if (S_FOOT.gameObject.activeSelf == false && Eff_Foot == false)
        {
            StartCoroutine("ParticleFoot");
        }

        if (S_BODY.gameObject.activeSelf == false && Eff_Body == false)
        {
            StartCoroutine("ParticleBody");
        }
    }

    /// <summary>
    /// Every effect object is hidden here, including any burst still within its 1.4 s wait, and
    /// then all flags are cleared.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < E_Left.Length; i++)
        {
            E_Left[i].SetActive(false);
        }
        for (int i = 0; i < E_Right.Length; i++)
        {
            E_Right[i].SetActive(false);
        }
        for (int i = 0; i < E_Head.Length; i++)
        {
            E_Head[i].SetActive(false);
        }
        for (int i = 0; i < E_Foot.Length; i++)
        {
            E_Foot[i].SetActive(false);
        }
        for (int i = 0; i < E_Body.Length; i++)
        {
            E_Body[i].SetActive(false);
        }
        Eff_Body = false;
        Eff_Foot = false;
        Eff_Head = false;
        Eff_Left = false;
        Eff_Right = false;
    }

    /// <summary>
    /// Each burst shows its effects for 1.4 s and then hides them; the flag is deliberately left
    /// set.
    /// </summary>
    IEnumerator ParticleLeft()
    {
        Eff_Left = true;
        for (int i = 0; i < E_Left.Length; i++)
        {
            E_Left[i].SetActive(true);
        }
        yield return new WaitForSeconds(1.4f);
        for (int i = 0; i < E_Left.Length; i++)
        {
            E_Left[i].SetActive(false);
        }
    }

    IEnumerator ParticleRight()
    {
        Eff_Right = true;
        for (int i = 0; i < E_Right.Length; i++)
        {
            E_Right[i].SetActive(true);
        }
        yield return new WaitForSeconds(1.4f);
        for (int i = 0; i < E_Right.Length; i++)
        {
            E_Right[i].SetActive(false);
        }
    }

    IEnumerator ParticleHead()
    {
        Eff_Head = true;
        for (int i = 0; i < E_Head.Length; i++)
        {
            E_Head[i].SetActive(true);
        }
        yield return new WaitForSeconds(1.4f);
        for (int i = 0; i < E_Head.Length; i++)
        {
            E_Head[i].SetActive(false);
        }
    }

    IEnumerator ParticleFoot()
    {
        Eff_Foot = true;
        for (int i = 0; i < E_Foot.Length; i++)
        {
            E_Foot[i].SetActive(true);
        }
        yield return new WaitForSeconds(1.4f);
        for (int i = 0; i < E_Foot.Length; i++)
        {
            E_Foot[i].SetActive(false);
        }
    }

    IEnumerator ParticleBody()
    {
        Eff_Body = true;
        for (int i = 0; i < E_Body.Length; i++)
        {
            E_Body[i].SetActive(true);
        }
        yield return new WaitForSeconds(1.4f);
        for (int i = 0; i < E_Body.Length; i++)
        {
            E_Body[i].SetActive(false);
        }
    }
}
