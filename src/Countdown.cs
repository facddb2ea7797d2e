using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    private Text _text;
    private float _time;
    private int _minutes;

    // Use this for initialization
    void Start()
    {
        _time = 60.0f;
        _text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        _time -= Time.deltaTime;
        //round to seconds
        _text.text = ((int)_time).ToString();

        _minutes = ((int)_time / 60);

        // Example: _time 75.4 gives _minutes 1 and seconds 15, shown as 01:15. The leading zero is
        // always prepended, and the seconds always have two digits (00:05).
        _text.text = "0" + _minutes + ":" + ((int)_time - (_minutes * 60)).ToString("00");

        if(_time <= 0.0f)
        {
            // Runs every frame while _time is at or below zero, and loads build index 0.
            Application.LoadLevel(0);
        }

    }
}
