using UnityEngine;

/// <summary>
/// This is a separate thing from the BaseSelectable.AutoDestroy bool, which drives removal through
/// SetAutoDestroy.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
