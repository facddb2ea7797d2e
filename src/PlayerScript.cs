using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    bool _isTeacherLooking;
    bool _isStudentLooking;
    public bool HasPen = true;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void SetTeacherLooking(bool isLooking)
    {
        _isTeacherLooking = isLooking;
    }

    /// <summary>
    /// A student calls this on every frame it turns, so within a frame the last caller's value
    /// wins.
    /// </summary>
    public void SetStudentLooking(bool isLooking)
    {
        _isStudentLooking = isLooking;
    }
}
