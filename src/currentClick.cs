/*
 * Forwards this slot's index to ControllRectSnap and raises its click flag so the panel snaps
 * here.
 */
using UnityEngine;

public class currentClick : MonoBehaviour {

    public int index;

    public GameObject obj;
	
    public void click()
    {
        obj.GetComponent<ControllRectSnap>().index = index;
        obj.GetComponent<ControllRectSnap>().click = true;
    }
}
