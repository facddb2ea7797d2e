using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreAbleObject : MonoBehaviour {

    public bool AlreadyScored;

    //scoring points several times 

    public bool CanScoreMultiple;
    public float delayBetweenMultipleScores = 0.5f;

    public int Score;

    

    bool delayRunning;

   
    public Score _sc;


    void Awake()
    {
        // Looks up the first Score in the scene once. OnScore needs one to exist.
        _sc = FindObjectOfType<Score>();
    }


    /// <summary>
    /// The first hit on a single-score target adds Score. For a multi-score target, a hit adds Score
    /// whenever no delay is running, and then starts the delay.
    /// </summary>
    public void OnScore()
    {
        if (AlreadyScored == false)
        {
            AlreadyScored = true;
            //score!
            if (CanScoreMultiple == false)
               _sc.AddToScore(Score);
        }

        if(CanScoreMultiple == true && delayRunning == false)
        {
            _sc.AddToScore(Score);
            StartCoroutine(MultipleScoreDelay());
        }
    }


    //delay time in between scores
    IEnumerator MultipleScoreDelay()
    {
        delayRunning = true;
        // Clearing CanScoreMultiple during the wait also sends BaseSelectable down its
        // single-score branch.
        CanScoreMultiple = false;

        yield return new WaitForSeconds(delayBetweenMultipleScores);

        delayRunning = false;
        CanScoreMultiple = true;
    }



}
