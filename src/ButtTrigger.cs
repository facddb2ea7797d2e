using UnityEngine;

public class ButtTrigger : MonoBehaviour
{
    private GameObject _pencil;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {

        //reset its velocity 
        if (_pencil != null)
        {
            // Once a Pen-tagged object has entered, it is stopped on every frame from then on,
            // because _pencil is never cleared.
            _pencil.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //if its an pencil 
        if(other.CompareTag("Pen"))
        {
            //reset
            _pencil = other.gameObject;
        }
    }
}
