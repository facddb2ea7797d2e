using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCounter : MonoBehaviour
{

    public float TimePerRound = 60.0f;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // This timer is separate from Countdown. Each loads build index 0 when it reaches zero.
        TimePerRound -= Time.deltaTime;

        if (TimePerRound <= 0)
        {
            Application.LoadLevel(0);
        }	
	}
}
