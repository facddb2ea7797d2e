/*
 * On its first collision, enables every object in Objects; the _isActive flag makes later
 * collisions do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetActiveOnCollision : MonoBehaviour
{
    public List<GameObject> Objects = new List<GameObject>();
    bool _isActive;

    void OnCollisionEnter(Collision collision)
    {
        if (_isActive == false)
        {
            _isActive = true;

            foreach (GameObject go in Objects)
            {
                go.SetActive(true);
            }
        }
    }


}
