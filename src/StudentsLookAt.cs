/*
 * Makes a student turn toward the player at random intervals and then turn back. While turning
 * toward the player it tells PlayerScript a student is looking. Once the timer reaches 6, it turns
 * back and reports false. A collision while not looking starts the turn on the next frame.
 */
using UnityEngine;

public class StudentsLookAt : MonoBehaviour
{

    public float RotationSpeed = 120f;

    float _timer;

    GameObject _player;

    float _angle;

    float _currentAngle;

    bool _looksAtYou;

    int _sign = 1;

    float _frequenzy;

    // Use this for initialization
    void Start ()
    {
        _player = GameObject.Find("Player");

        Vector3 playerToStudent = transform.position - _player.transform.position;

        // This is the turn target, computed before Start resets the rotation to identity. _sign
        // sets the turn direction from the side of the student the player stands on.
        _angle = Vector3.Angle(transform.forward, playerToStudent);

        UnityEngine.Random.seed = System.Environment.TickCount;

        if (_player.transform.position.x >= transform.position.x)
        {
            _sign = 1;
        }
        else
        {
            _sign = -1;
        }

        _frequenzy = UnityEngine.Random.Range(10, 25);

        _timer = UnityEngine.Random.Range(0, 10);

        transform.rotation = Quaternion.Euler(0, 0, 0);
    }
	
	// Update is called once per frame
	void Update ()
    {

        Debug.DrawLine(transform.position, transform.position + transform.forward * 5.0f);


        // The timer grows by a random 0 to 9 units per second, about 4.5 on average, so a
        // frequency of 20 takes roughly 4.4 s.
        _timer += UnityEngine.Random.Range(0, 10) * Time.deltaTime;

        if (_timer >= _frequenzy && _looksAtYou == false)
        {
            _player.GetComponent<PlayerScript>().SetStudentLooking(true);
            transform.Rotate(transform.up, _sign * RotationSpeed * Time.deltaTime, Space.World);
            _currentAngle += RotationSpeed * Time.deltaTime;
            if (_currentAngle >= _angle)
            {
                // Snaps to the exact angle because the per-frame steps overshoot it. For example,
                // a 150-degree target at 120 degrees per second takes about 1.25 s.
                transform.rotation = Quaternion.Euler(0, _sign * _angle, 0);
                _looksAtYou = true;
                _timer = 0;
                _frequenzy = UnityEngine.Random.Range(5, 25);
            }
        }
        else if (_timer >= 6.0f && _looksAtYou == true)
        {
            _player.GetComponent<PlayerScript>().SetStudentLooking(false);
            transform.Rotate(transform.up, _sign * -RotationSpeed * Time.deltaTime, Space.World);
            _currentAngle -= RotationSpeed * Time.deltaTime;
            if (_currentAngle <= 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                _looksAtYou = false;
                _timer = 0;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if(_looksAtYou == false)
        {
            _timer = _frequenzy;
        }
    }
}
