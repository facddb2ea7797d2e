/*
 * Rotates the object while the right mouse button is held, pitching around its own right axis and
 * yawing around world up.
 */
using UnityEngine;


public class FlatCamControls : MonoBehaviour
{

    [SerializeField]
    public float _turnSpeed = 4.0f;

    private Vector3 mouseOrigin;
    private bool isRotating;


    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            mouseOrigin = Input.mousePosition;
            isRotating = true;
        }

        if (!Input.GetMouseButton(1))
            isRotating = false;

        if (isRotating)
        {
            // The offset is measured from the press point, not the last frame, so the turn rate
            // grows with drag distance. A drag of half the screen width gives 0.5 × 4 = 2 degrees
            // per frame.
            Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);

            transform.RotateAround(transform.position, transform.right, -pos.y * _turnSpeed);
            transform.RotateAround(transform.position, Vector3.up, pos.x * _turnSpeed);

        }
    }
}
