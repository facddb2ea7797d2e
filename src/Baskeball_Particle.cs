using UnityEngine;

public class Baskeball_Particle : MonoBehaviour {

    private ParticleSystem[] _particleSystems;
    private ParticleSystem.Particle[] _particles;

	// Use this for initialization
	void Start ()
    {
        _particleSystems = GetComponentsInChildren<ParticleSystem>();


    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    void OnTriggerEnter(Collider ohter)
    {
        // Touches only the first three child particle systems, in GetComponentsInChildren order,
        // so this object needs at least three of them.
        for(int i = 0; i < 3; i++)
        {
            _particleSystems[i].startSize = 0.1f;

            _particleSystems[i].Play();

            //set the start over time to current
            _particleSystems[i].startLifetime = _particleSystems[i].startLifetime;
        }


    }
}
