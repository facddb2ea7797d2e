/*
 * Reloads the scene at build index 0, whichever scene is currently open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	
   public void Reload()
    {
        SceneManager.LoadScene(0);
    }
}
