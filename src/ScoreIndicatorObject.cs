/*
 * A short-lived score popup: it shows score, faces the camera horizontally, drifts upward while
 * its text and background grow, then destroys itself after LifeTime seconds.
 */
using UnityEngine;

public class ScoreIndicatorObject : MonoBehaviour {


    public Vector3 LookAtPos;
    
    
    
    public TextMesh text;
    public GameObject background;
    public int score;
    public float LifeTime = 0.25f;



	// Use this for initialization
	void Start ()
    {
        // score must be set before Start runs; the spawner sets it right after Instantiate, in the
        // same frame.
        text.text = score.ToString();
        
        LookAtPos = Camera.main.transform.position;
        
        LookAtPos.y = transform.position.y;
        
        transform.LookAt(LookAtPos);
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        
        Invoke("DestroyWrapper", LifeTime);
	}

    void DestroyWrapper()
    {
        Destroy(gameObject);
    }
	
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(new Vector3(0f, 0.3f, 0f) * Time.deltaTime);
        text.transform.localScale += new Vector3(0.25f, 0.25f, 0.25f) * Time.deltaTime;
        background.transform.localScale += new Vector3(0.3f, 0.3f, 0.3f) * Time.deltaTime;

        //stop it from rotating
        LookAtPos.y = transform.position.y;
        // Keeping the target at the object's own height limits the turn to the Y axis. The
        // 180-degree rotation after it reverses the facing that LookAt gives.
        transform.LookAt(LookAtPos);

        //make it correct
        transform.Rotate(new Vector3(0f, 180f, 0f));


    }
}
