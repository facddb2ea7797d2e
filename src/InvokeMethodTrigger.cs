/*
 * Calls every method subscribed to myMultiDelegate when a BaseSelectable flagged as thrown by the
 * player enters this trigger. It also calls them once in Awake if anything is already subscribed.
 */
using UnityEngine;

public class InvokeMethodTrigger : MonoBehaviour
{
    public delegate void MultiDelegate();
    public MultiDelegate myMultiDelegate;

    // Use this for initialization
    void Awake ()
    {
        //multicast
		if(myMultiDelegate != null)
        {
            myMultiDelegate();
        }
	}

    void OnTriggerEnter(Collider other)
    {
        var go = other.GetComponent<BaseSelectable>();

        if (go != null)
        {
            if(go.wasThrownByPlayer == true && myMultiDelegate != null)
            {
                myMultiDelegate();
            }
        }
    }
}
