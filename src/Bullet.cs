using UnityEngine;

/// <summary>
/// A TNT of the Shooting pool. IsActive while it flies; it is free again once it hits something.
/// </summary>
public class Bullet : MonoBehaviour
{
    public bool IsActive;

    void OnCollisionEnter(Collision collision)
    {
        IsActive = false;
    }
}
