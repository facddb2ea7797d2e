using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VRHotfix : MonoBehaviour
{

    public EnableCardboard _card;
    // Use this for initialization
    void Start()
    {
        // Enables Cardboard VR once at scene start; with none in the scene this call throws.
        _card = FindObjectOfType<EnableCardboard>();

        _card.CardboardButtonClicked();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
