/*
 * Sets the renderer's material alpha to zero at start, then flickers it. About every
 * FlickerFrequency seconds, it lowers all color channels and alpha by 0.1 for one frame.
 */
using UnityEngine;

public class BeamerFlicker : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Color newColor = GetComponent<Renderer>().material.color;
        newColor.a = 0;
        GetComponent<Renderer>().material.color = newColor;
    }
	
	
    bool _justHasFlickered;
    float flickerCounter;
    public float FlickerFrequency = 0.2f;
    bool _isActive = true;

    void SetActive()
    {
        _isActive = true;
    }

    /// <summary>
    /// The restore check runs before the timer check, so a dip applied in one frame is undone in
    /// the next. For example, at 60 fps with 0.2 s, a dip lands about every 13 frames.
    /// </summary>
    void Update()
    {
        if (_isActive)
        {

            //flickering
            if (_justHasFlickered == true)
            {
                Color newColor = GetComponent<Renderer>().material.color;
                newColor += new Color(0.1f, 0.1f, 0.1f, 0.1f);
                GetComponent<Renderer>().material.color = newColor;
                _justHasFlickered = false;

            }
            flickerCounter += Time.deltaTime;
            if (flickerCounter > FlickerFrequency)
            {
                Color newColor = GetComponent<Renderer>().material.color;
                newColor -= new Color(0.1f, 0.1f, 0.1f, 0.1f);
                GetComponent<Renderer>().material.color = newColor;
                flickerCounter = 0;
                _justHasFlickered = true;
            }

        }
    }
}
