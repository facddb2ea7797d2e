/*
 * Toggles global physics gravity between zero and its value at Start whenever the trigger's
 * delegate fires, at most once per three seconds of accumulated frame time.
 */
using UnityEngine;

public class TestInvoke : MonoBehaviour
{
    public InvokeMethodTrigger invokeTrigger;

    Vector3 _normalGravity;

    float _time;

    // Use this for initialization
    void Start ()
    {
        invokeTrigger.myMultiDelegate += DisableGravity;

        _normalGravity = Physics.gravity;
    }

    void DisableGravity()
    {
        // Calls within three seconds of the last toggle do nothing, including any in the first
        // three seconds after start.
        if (_time >= 3)
        {
            _time = 0;

            if (Physics.gravity == _normalGravity)
            {
                Physics.gravity = new Vector3(0, 0, 0);
            }
            else
            {
                Physics.gravity = _normalGravity;
            }
        }
    }

    void OnDestroy()
    {
        invokeTrigger.myMultiDelegate -= DisableGravity;
    }

    // Update is called once per frame
    void Update ()
    {
        _time += Time.deltaTime;
    }
}
