/*
 * While the left mouse button is held, and FixManager neither shows SubCamera nor has b_Object
 * set, casts a ray through the pointer each frame and acts on every hit by its tag. Leaves play
 * their animation and a sound. "Robot" and "Eat" items are untagged, moved in z, rescaled and
 * passed to RecycleManager.OnSuching. "Object" hits restart ObjectMove's SuchTag coroutine.
 */
using UnityEngine;

public class Such : MonoBehaviour
{
    public AudioClip LeafSound;
    public AudioClip Stone;
    public AudioClip SuchItem;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButton(0) && !MonoSingleton<FixManager>.inst.SubCamera.activeSelf && !MonoSingleton<FixManager>.inst.b_Object)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // RaycastAll returns every collider along the ray, not just the nearest, so stacked
            // objects all react in the same frame.
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);

            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.tag == "Leaf")
                {
                    // Sound starts only when the leaf's animation and this source are both idle,
                    // so holding the button does not restart it; Play on the animator is still
                    // called every frame.
                    if (hits[i].transform.GetComponent<tk2dSpriteAnimator>().Playing == false)
                    {
                        if (audio.isPlaying == false)
                        {
                            audio.Play();
                        }
                    }
                    hits[i].transform.GetComponent<tk2dSpriteAnimator>().Play();
                }
                if (hits[i].collider.tag == "Robot")
                {
                    // Untagging comes first, so later frames of the same hold skip this item and
                    // it is collected only once.
                    hits[i].collider.tag = "Untagged";
                    hits[i].transform.position = hits[i].transform.position.pZ(-50);
                    hits[i].transform.localScale = Vector3.one;

                    MonoSingleton<RecycleManager>.inst.OnSuching(hits[i].transform.position.pZ(2));

                    audio.PlayOneShot(SuchItem);
                }
                // Eat items also need b_EatObject and, unlike Robot items, play no sound here.
                if (hits[i].collider.tag == "Eat" && MonoSingleton<FixManager>.inst.b_EatObject)
                {
                    hits[i].collider.tag = "Untagged";
                    hits[i].transform.position = hits[i].transform.position.pZ(-40);
                    hits[i].transform.localScale = Vector3.one;

                    MonoSingleton<RecycleManager>.inst.OnSuching(hits[i].transform.position.pZ(2));
                }

                if (hits[i].collider.tag == "Object")
                {
                    // Stopping before starting makes SuchTag restart from its beginning on every
                    // frame the pointer stays over the object.
                    hits[i].transform.GetComponent<ObjectMove>().StopCoroutine("SuchTag");
                    hits[i].transform.GetComponent<ObjectMove>().StartCoroutine("SuchTag");
                }
            }
        }
    }
}
