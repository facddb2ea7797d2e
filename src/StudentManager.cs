/*
 * Collects the scene's ThrowAtPlayer components in Awake. On the first SetAllActive call only, it
 * calls SetActive on each one that still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class StudentManager : MonoBehaviour
{
    List<ThrowAtPlayer> _students;
    bool hasActivated;

    public void SetAllActive()
    {
        if (hasActivated == false)
        {
            foreach (var studen in _students)
            {
                if (studen != null)
                {
                    studen.SetActive();
                }
            }
            hasActivated = true;
        }
    }

    void Awake()
    {
        _students = new List<ThrowAtPlayer>(FindObjectsOfType<ThrowAtPlayer>());
    }
}
