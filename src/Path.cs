using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Moves the teacher between objects tagged LeftEnd and RightEnd, and turns it on the spot until
/// its ray hits one of the end triggers.
/// </summary>
public class Path : MonoBehaviour
{
    public float _moveSpeed;                //_moveSpeed of the teacher.  if faster than teacher, will get teacher to run up to end and get caught
    public float RotationSpeed = 120f;      //rotationSpeed of the teacher

    Vector3 rightEnd;                       //position
    Vector3 leftEnd;
    public RaycastHit objectHit;
    Vector3 forward;
    Vector3 castStart;


    bool spin = true;

    void Start()
    {
        //get the ends of the paths
        rightEnd = GameObject.FindGameObjectWithTag("RightEnd").transform.position;
        // Objects tagged RightEnd and LeftEnd must exist when Start runs, or the lookup throws.
        leftEnd = GameObject.FindGameObjectWithTag("LeftEnd").transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        forward = transform.forward * 10;         //create a direction vector
        // The ray starts one unit up along the local up axis, so it does not begin inside the
        // teacher's own collider.
        castStart = transform.position + transform.up;                  //this is to avoid being inside a collider 
                
        // The ray is limited to 10 units.
        if (Physics.Raycast(castStart, forward, out objectHit, 10))          //given the position, check if there is a collider, passing it to objectHit 
        {
            //just for debugging
            Debug.DrawRay(castStart, forward, Color.green);

            if (objectHit.collider.isTrigger)       //if the ray collided with a trigger
            {
                // Seeing LeftEnd moves the teacher along its right axis, and seeing RightEnd moves
                // it the opposite way.
                if (objectHit.collider.tag == "LeftEnd")     //if its the left end go right
                {
                    //if the end is within one step then spin
                    if (Vector3.Distance(transform.position, rightEnd) <= _moveSpeed)
                    {
                        spin = true;
                    }
                    else
                    {
                        spin = false;
                        // The step is _moveSpeed per frame and is not scaled by deltaTime, so
                        // travel speed follows the frame rate.
                        transform.Translate(Vector3.right * _moveSpeed);
                    }
                }

                if (objectHit.collider.tag == "RightEnd")    //else go left
                {
                    if (Vector3.Distance(transform.position, leftEnd) <= _moveSpeed)
                    {
                        spin = true;
                    }
                    else
                    {
                        spin = false;
                        transform.Translate(-Vector3.right * _moveSpeed);
                    }

                }
            }
            else
            {
                // A hit on a non-trigger sets spin. When the ray hits nothing, spin keeps the
                // value from the last frame.
                spin = true;                    //if it's not the ray collided with a trigger, spin
            }
        }
        // Example: RotationSpeed 120 turns the teacher 1.2 degrees per frame, in the negative
        // direction about y.
        if (spin == true)
        {
            //spin the gameobject around its yaxis
            transform.Rotate(new Vector3(0f, -0.01f, 0f) * RotationSpeed);
        }

    }

    void OnCollision()
    {
    }
}
