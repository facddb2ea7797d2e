/*
 * Plays Frames as a looping flipbook texture on the renderer's material and sets its alpha to 0.75
 * at start. It also flickers the material: every FlickerFrequency seconds, it drops all channels
 * by 0.1 for one frame and restores them on the next.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlipBookAnimation : MonoBehaviour
{
    public List<Texture2D> Frames = new List<Texture2D>();  //whe tetures are linked to a paticular frame
    public float FramesPerSecond = 10.0f;

    bool _justHasFlickered;
    float flickerCounter;
    public float FlickerFrequency = 0.2f;
    bool _isActive = true;

    public void SetActive()
    {
        _isActive = true;
    }

    void Start()
    {
        Color newColor = GetComponent<Renderer>().material.color;
        newColor.a = 0.75f;
        GetComponent<Renderer>().material.color = newColor;
    }

    void Update()
    {
        if (_isActive)
        {
            // The frame comes from Time.time, so every instance shows the same frame no matter
            // when it started. For example, 2.35 s × 10 fps gives 23, and with 8 frames 23 % 8 =
            // 7. An empty list makes the modulo throw.
            int index = (int)(Time.time * FramesPerSecond) ;        //this variable is the index of a texture in the list
            index = index % Frames.Count;                           //loop back around when we get to the end of the list
            GetComponent<Renderer>().material.mainTexture = Frames[index];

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
