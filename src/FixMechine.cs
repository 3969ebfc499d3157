using UnityEngine;

public class FixMechine : MonoBehaviour
{
    public AudioClip MechineClip;
    /// <summary>
    /// One of these is picked at random on each Dirty entry; the int overload of Random.Range
    /// excludes its maximum, so the index stays within 0..Length-1.
    /// </summary>
    public AudioClip[] CleanerClip;
    public AudioClip MonkeyClip;

    void OnTriggerEnter(Collider Other)
    {
        // The three blocks are not exclusive branches, but each needs a different tag, so at most
        // one of them runs per call.
        if (Other.tag == "Spark" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "FixMechine")
        {
            if (audio != null)
            {
                audio.clip = MechineClip;
                audio.Play();
            }

            MonoSingleton<MainManager>.inst.EyeHappy();

            transform.parent.transform.GetComponent<InterActionController>().Action();
        }
        if (Other.tag == "Dirty" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "Cleaner")
        {
            if (audio != null)
            {
                audio.clip = CleanerClip[Random.Range(0, CleanerClip.Length)];
                audio.Play();
            }

            MonoSingleton<MainManager>.inst.EyeHappy();

            transform.parent.transform.GetComponent<InterActionController>().Action();
        }
        if (Other.tag == "Bolt" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "Monkey")
        {
            if (audio != null)
            {
                audio.clip = MonkeyClip;
                audio.Play();
            }

            MonoSingleton<MainManager>.inst.EyeHappy();

            transform.parent.transform.GetComponent<InterActionController>().Action();
        }
    }

    void OnTriggerStay(Collider Other)
    {
        if (Other.tag == "Spark" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "FixMechine")
        {
            // Alpha falls by fixedDeltaTime/2 per physics step. With a 0.02 s step, each call
            // subtracts 0.01, so going from 1 to below 0.3 takes about 71 steps, roughly 1.4 s of
            // contact.
            if (Other.GetComponent<tk2dSprite>().color.a > 0)
            {
                Other.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, Time.fixedDeltaTime / 2);

                // This restarts the clip chosen on entry whenever it ends, so the sound repeats
                // for as long as contact lasts.
                if (audio.isPlaying == false)
                {
                    audio.Play();
                }

                // Action is only re-sent when isPlay is false, so the animation is not restarted
                // on every physics step.
                if (!transform.parent.transform.GetComponent<InterActionController>().isPlay)
                {
                    transform.parent.transform.GetComponent<InterActionController>().Action();
                }
            }
            // This is tested after the fade in the same call, so the step that crosses 0.3 also
            // finishes the item.
            if (Other.GetComponent<tk2dSprite>().color.a < 0.3f)
            {
                transform.parent.transform.GetComponent<InterActionController>().InitAction();

                // Sparks report their first child's position passed through pZ(-5), while Dirty
                // and Bolt items report their own position through pZ(-2).
                MonoSingleton<RecycleManager>.inst.OnSuching(Other.transform.GetChild(0).position.pZ(-5));

                if (audio != null)
                {
                    audio.Stop();
                }

                Other.gameObject.SetActive(false);

                MonoSingleton<FixUFOManager>.inst.Check();
            }
        }
        if (Other.tag == "Dirty" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "Cleaner")
        {
            if (Other.GetComponent<tk2dSprite>().color.a > 0)
            {
                Other.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, Time.fixedDeltaTime / 2);

                if (audio.isPlaying == false)
                {
                    audio.Play();
                }

                if (!transform.parent.transform.GetComponent<InterActionController>().isPlay)
                {
                    transform.parent.transform.GetComponent<InterActionController>().Action();
                }
            }
            if (Other.GetComponent<tk2dSprite>().color.a < 0.3f)
            {
                if (audio != null)
                {
                    audio.Stop();
                }

                transform.parent.transform.GetComponent<InterActionController>().InitAction();

                // Here the sound stops before InitAction; the Spark branch does the same two steps
                // in the opposite order.
                MonoSingleton<RecycleManager>.inst.OnSuching(Other.transform.position.pZ(-2));

                Other.gameObject.SetActive(false);

                MonoSingleton<FixUFOManager>.inst.Check();
            }
        }
        if (Other.tag == "Bolt" && MonoSingleton<FixUFOManager>.inst.b_Target && transform.parent.name == "Monkey")
        {
            if (Other.GetComponent<tk2dSprite>().color.a > 0)
            {
                Other.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, Time.fixedDeltaTime / 2);

                if (audio.isPlaying == false)
                {
                    audio.Play();
                }

                if (!transform.parent.transform.GetComponent<InterActionController>().isPlay)
                {
                    transform.parent.transform.GetComponent<InterActionController>().Action();
                }
            }
            if (Other.GetComponent<tk2dSprite>().color.a < 0.3f)
            {
                if (audio != null)
                {
                    audio.Stop();
                }

                transform.parent.transform.GetComponent<InterActionController>().InitAction();

                MonoSingleton<RecycleManager>.inst.OnSuching(Other.transform.position.pZ(-2));

                Other.gameObject.SetActive(false);

                MonoSingleton<FixUFOManager>.inst.Check();
            }
        }
    }

    /// <summary>
    /// This runs for any collider that leaves, whatever its tag or the parent's name.
    /// </summary>
    void OnTriggerExit(Collider Other)
    {
        MonoSingleton<MainManager>.inst.EyePlay();

        transform.parent.transform.GetComponent<InterActionController>().InitAction();

        if (audio != null)
        {
            audio.Stop();
        }
    }
}
