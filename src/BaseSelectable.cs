/*
 * Makes an object highlightable, scoring when thrown, and able to destroy itself. Awake appends a
 * copy of material 0 as an extra renderer slot, and OnFocusStart and OnFocusEnd swap only that
 * slot, so Awake must run before either is called. Once wasThrownByPlayer is set, a collision with
 * a ScoreAbleObject calls its OnScore and may spawn a score popup near the contact point.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSelectable : MonoBehaviour {

    public bool IsSelected;
    Material[] _mats;
    public Material _focusedMaterial;
    int _focusedMaterialIndex;
  

    public bool wasThrownByPlayer;

    public GameObject scoreIndicatorPrefab;
    private Vector3 playerPos;

    public bool AutoDestroy = false;
    public float AutoDestroyDelay = 5f;

    void OnCollisionEnter(Collision collision)
    {
        if (wasThrownByPlayer == true)
        {
            int score = 0;
            var scoreAbleObject = collision.collider.GetComponent<ScoreAbleObject>();

            if (scoreAbleObject != null)
            {
                // Points from this object toward the camera position captured in Awake, so the
                // popup appears one unit closer to the player than the contact.
                Vector3 directionPlayer = playerPos - transform.position;
                directionPlayer.Normalize();

                // During a multi-score target's delay, its CanScoreMultiple is false and
                // AlreadyScored is already true, so a hit then lands here and spawns nothing.
                if (scoreAbleObject.CanScoreMultiple == false)
                {

                    if (scoreAbleObject.AlreadyScored == false)
                    {


                        scoreAbleObject.OnScore();
                        score = scoreAbleObject.Score;
                        var go = Instantiate(scoreIndicatorPrefab, collision.contacts[0].point + directionPlayer, Quaternion.identity) as GameObject;
                        go.GetComponent<ScoreIndicatorObject>().score = scoreAbleObject.Score;

                    }
                }
                else
                {

                    scoreAbleObject.OnScore();
                     score = scoreAbleObject.Score;
                    
                    
                    var go = Instantiate(scoreIndicatorPrefab, collision.contacts[0].point + directionPlayer, Quaternion.identity) as GameObject;
                    go.GetComponent<ScoreIndicatorObject>().score = scoreAbleObject.Score;
                }
            }
        } 
    }


    void Awake ()
    {
        playerPos = Camera.main.transform.position;

        _focusedMaterial = (Material)Resources.Load("Materials/MAT_Outline");
        scoreIndicatorPrefab = (GameObject)Resources.Load("Prefabs/ScoreIndicatorPopUp_1");
        // The materials getter returns an array, so the extended list must be assigned back. For
        // example, one material becomes two, with index 1 holding the duplicate.
        List<Material> newMats = new List<Material>(GetComponent<MeshRenderer>().materials);
        newMats.Add(newMats[0]);
        GetComponent<MeshRenderer>().materials = newMats.ToArray();
        _focusedMaterialIndex = newMats.Count - 1;
        // The focus methods edit this array and then reassign it, because editing the array alone
        // does not change the renderer.
        _mats = GetComponent<MeshRenderer>().materials;
    }

    public void OnFocusStart()
    {
        _mats[_focusedMaterialIndex] = _focusedMaterial;
        GetComponent<MeshRenderer>().materials = _mats;
    }

    public void OnFocusEnd()
    {
        // Restores the focus slot to material 0, the one Awake duplicated into it.
        _mats[_focusedMaterialIndex] = _mats[0]; 
        GetComponent<MeshRenderer>().materials = _mats;
    }

    public void SetAutoDestroy(bool to)
    {
        // Only a change of state does anything, so repeated true calls do not restart the timer.
        // CancelInvoke with no name cancels every pending Invoke on this component.
        if (to && !AutoDestroy)
        {
            AutoDestroy = true;
            Invoke("DestroyWrapper", AutoDestroyDelay);
        }
        else if (!to && AutoDestroy)
        {
            AutoDestroy = false;
            CancelInvoke();
        }
    }

    void DestroyWrapper()
    {
        Destroy(gameObject);
    }
}
