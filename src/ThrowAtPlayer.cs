/*
 * Throws randomly chosen ammo prefabs at the player from a point fixed in Awake, once SetActive is
 * called. One coroutine waits a random time, throws if the player's look direction allows, then
 * starts itself again, so throwing repeats until Stop. Any collision with this object asks the
 * StudentManager to activate all students.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowAtPlayer : MonoBehaviour
{
    [SerializeField]
    private float _maxThrowWaitingTime = 10f;
    [SerializeField]
    private float _throwForce = 20f;
    [SerializeField]
    private Vector3 _projectileSpawnOffset = new Vector3(0f, 2f, 1f);

    public List<GameObject> _ammoTypes = new List<GameObject>();

    private StudentManager _sm;
    private Pick _playerRef;
    private Vector3 _projectileSpawnPos;
    private bool _isActive;

    public void SetActive()
    {
        if (!_isActive)
        {
            _isActive = true;
            StartCoroutine(ThrowObjectAt(_playerRef.transform.position));
        }
    }

    void OnCollisionEnter(Collision other)
    {
        _sm.SetAllActive();
    }

    private IEnumerator ThrowObjectAt(Vector3 at)
    {
        // Random.value lies in [0,1], so with the default of 10 the wait is between 0 and 10
        // seconds.
        float waitingTimeRandom = Random.value * _maxThrowWaitingTime;

        yield return new WaitForSeconds(waitingTimeRandom);

        //Choose direction towards player.
        Vector3 vectorToPlayer = _playerRef.transform.position - _projectileSpawnPos + new Vector3(0f, 0f, 0.75f);
        // The distance is kept before normalizing: a player 5 units away gets 5 * 100 = 500
        // acceleration along the unit direction.
        float force = vectorToPlayer.magnitude;

        vectorToPlayer.Normalize();

        float dot = Vector3.Dot(vectorToPlayer, _playerRef.LookDirection);

        // A non-negative dot means LookDirection has no component pointing back toward the spawn
        // point; otherwise no projectile is made this round.
        if (dot >= 0)
        {
            //Instantiate random object as a projectile.
            int rndIndex = Random.Range(0, _ammoTypes.Count);
            GameObject projectile = Instantiate(_ammoTypes[rndIndex], _projectileSpawnPos, Quaternion.identity) as GameObject;

            projectile.GetComponent<BaseSelectable>().SetAutoDestroy(true);

            Rigidbody rb = projectile.GetComponent<Rigidbody>();
            rb.AddForce(vectorToPlayer * force * 100f, ForceMode.Acceleration);
        }

        // Each run starts the next, so _isActive in SetActive is what stops a second chain from
        // running alongside.
        StartCoroutine(ThrowObjectAt(at));
        yield return null;
    }

    public void Stop()
    {
        CancelInvoke();

        StopAllCoroutines();
        _isActive = false;
    }

    private void Awake()
    {
        _playerRef = FindObjectOfType<Pick>();
        // The spawn position is computed once, so moving this object later does not move where
        // projectiles appear.
        _projectileSpawnPos = transform.position + _projectileSpawnOffset;
        _sm = FindObjectOfType<StudentManager>();

        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_Apple") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_Globe") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_InkBottle") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_LunchBox") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_Paper") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_Pencil") as GameObject);
        _ammoTypes.Add(Resources.Load("Prefabs/Ammo_PencilCase") as GameObject);
    }
}
