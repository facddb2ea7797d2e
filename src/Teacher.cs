using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Patrols between objects tagged "LeftEnd" and "RightEnd", turning in place whenever the forward
/// raycast finds no trigger, and shrinks the "Confiscated" object over about two seconds after a
/// collision.
/// </summary>
public class Teacher : MonoBehaviour
{
    public float _moveSpeed;
    private Vector3 rightEnd;
    private Vector3 leftEnd;
    public RaycastHit objectHit;
    private Vector3 forward;
    private Vector3 castStart;
    private GameObject Confisc;
    public float RotationSpeed = 120f;
    private bool spin = true;
    private Stopwatch _timer = new Stopwatch();

    // Use this for initialization
    void Start() {   // get the start and end vector of their patrol path from the hierarchy
        rightEnd = GameObject.FindGameObjectWithTag("RightEnd").transform.position;
        leftEnd = GameObject.FindGameObjectWithTag("LeftEnd").transform.position;
        Confisc = GameObject.FindGameObjectWithTag("Confiscated");
        // The confiscated object starts hidden at zero scale.
        Confisc.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
            
        forward = transform.forward * 10; // forward vector used for the raycast
        castStart = transform.position + transform.up;  // the raycast will cast for another object from the top of the teachers head
        // While the timer runs the teacher spins twice as fast as a normal turn, and the raycast
        // below is skipped so he neither walks nor changes spin.
        if (_timer.IsRunning == true)
        {

            transform.Rotate(new Vector3(0.0f, -0.02f, 0.0f) * RotationSpeed);
            // Shrinking 0.001 per frame has no floor, so the scale can go negative before the 2000
            // ms reset forces it back to zero.
            Confisc.transform.localScale -= new Vector3(0.001f, 0.001f, 0.001f);
            if (_timer.ElapsedMilliseconds > 2000)
            {
                Confisc.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                _timer.Stop();
                // Reset, not only Stop, so the next collision starts a fresh two-second window.
                _timer.Reset();
            }
        }
        if (Physics.Raycast(castStart, forward, out objectHit, 10) && !(_timer.IsRunning))

        {
            UnityEngine.Debug.DrawRay(castStart, forward, Color.green);
            if (objectHit.collider.isTrigger == true)
            {
                if (objectHit.collider.tag == "LeftEnd") // if the end of his path is the leftEnd
                {
                    // Within one step of that end he counts as there; otherwise he keeps moving.
                    if (Vector3.Distance(transform.position, rightEnd) <= _moveSpeed)
                    {
                        spin = true;  // then he wont move but turn around
                    }
                    else
                    {
                        spin = false; // then he will move to his destination
                        transform.Translate(Vector3.right * _moveSpeed);
                    }
                }
                if (objectHit.collider.tag == "RightEnd") // if the end of his path is the rightEnd
                {
                    if (Vector3.Distance(transform.position, leftEnd) <= _moveSpeed)
                    {
                        spin = true;  // then he wont move but turn around
                    }
                    else
                    {
                        spin = false; // then he will move to his destination
                        transform.Translate(-Vector3.right * _moveSpeed);
                    }
                }
            }
            else spin = true;
        }
        // spin keeps its last value when the raycast misses, so a miss after a turn leaves him
        // turning.
        if (spin) // if he should turn around
        {
            transform.Rotate(new Vector3(0.0f, -0.01f, 0.0f) * RotationSpeed);

        }
    }
    void OnCollisionEnter(Collision other)
    {
        // Start on a running Stopwatch keeps counting, so repeated hits inside the window do not
        // extend it.
        _timer.Start();
        Destroy(other.transform.gameObject);
    }
}
