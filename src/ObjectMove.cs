/*
 * Moves an item out to a fixed offset and back. OnEnable finds its components and stores the
 * offset target as EndPos. Releasing the tk2dUIItem sends the item back to InterActionController's
 * InitPosition. SuchTag plays the sound, moves the item to EndPos, and returns it after half a
 * second.
 */
using UnityEngine;
using System.Collections;

public class ObjectMove : MonoBehaviour {

    public tk2dUIItem BGObject;
    private InterActionController BGMoveItem;
    private MoveActionScript BGInit;
    private Vector3 EndPos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        if (BGObject == null)
        {
            BGObject = GetComponent<tk2dUIItem>();
            if (BGObject == null)
            {
                Debug.LogWarning("need 'tk2dUIItem'.");
            }
        }

        BGMoveItem = GetComponent<InterActionController>();
        BGInit = GetComponent<MoveActionScript>();
 
        // An object named "Tree" gets an sXY offset; every other object gets a pX offset from its
        // current local position.
        if (name == "Tree")
            BGInit.vMoveTargetPosition = transform.localPosition.sXY(-2f, -2f);
        else
            BGInit.vMoveTargetPosition = transform.localPosition.pX(-4f);

        EndPos = BGInit.vMoveTargetPosition;

        BGObject.OnReleaseUIItem += UpItem;
    }

    void OnDisable()
    {
        // Removing the handler balances the += in OnEnable, so repeated enables don't stack UpItem
        // calls.
        BGObject.OnReleaseUIItem -= UpItem;
    }

    void UpItem(tk2dUIItem Obj)
    {
        BGMoveItem.Stop();
        BGInit.vMoveTargetPosition = BGMoveItem.InitPosition;
        BGMoveItem.Action();
    }


    public IEnumerator SuchTag()
    {
        if (audio != null && !audio.isPlaying)
        {
            audio.Play();
        }
        BGMoveItem.Stop();
        BGInit.vMoveTargetPosition = EndPos;
        BGMoveItem.Action();

        yield return new WaitForSeconds(0.5f);

        BGMoveItem.Stop();
        BGInit.vMoveTargetPosition = BGMoveItem.InitPosition;
        BGMoveItem.Action();
    }
}
