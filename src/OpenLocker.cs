using UnityEngine;

public class OpenLocker : MonoBehaviour
{
    bool _isOpening;
    float _currentAnlge;

    // Use this for initialization
    void Start ()
    {

        
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(_isOpening == true)
        {
            // The pivot sits 0.025 world units along -x from the door. The door turns 140 degrees
            // per second about world up.
            transform.RotateAround(transform.position - new Vector3(0.025f, 0f, 0f), new Vector3(0, 1, 0), 140 * Time.deltaTime);
            _currentAnlge += 140 * Time.deltaTime;

            // The last step is not clamped, so the door can stop slightly past 140 degrees.
            if (_currentAnlge >= 140)
            {
                _isOpening = false;
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // A door that is already open stays as it is.
        _isOpening = _currentAnlge < 140;
    }
}
