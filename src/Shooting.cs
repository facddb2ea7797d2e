using UnityEngine;

public class Shooting : MonoBehaviour
{
    public Transform DetonatorSmall;
    Camera _mainCamera;
    public GameObject _Hitmark;
    public GameObject _Tnt;
    bool _IsShot;
    float _Timer;

    public GameObject TNTParent;
    GameObject[] TNTList;
    // Start is called before the first frame update
    void Start()
    {
        _mainCamera = GetComponent<Camera>();


        // Caches the pool of shots from TNTParent's children, in sibling order; children added
        // later are not included.
        TNTList = new GameObject[TNTParent.transform.childCount];
        for (int i = 0; i < TNTList.Length; i++)
        {
            TNTList[i] = TNTParent.transform.GetChild(i).gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this fires on the A key or on a touch that just began.
        if (Input.GetKeyDown(KeyCode.A) || Input.touchCount > 0 && 
            Input.touches[0].phase == TouchPhase.Began)
        {
            for (int i = 0; i < TNTList.Length; i++)
            {
                // Each pooled child needs a Bullet component; the first inactive one is reused.
                if (!TNTList[i].GetComponent<Bullet>().IsActive)
                {
                    GameObject tnt = TNTList[i];

                    tnt.GetComponent<Bullet>().IsActive = true;

                    tnt.transform.position = transform.position;
                    tnt.transform.rotation = Quaternion.identity;
                    // Launches from the camera's position along its forward direction at 50 units
                    // per second.
                    tnt.GetComponent<Rigidbody>().velocity = transform.forward * 50;
                    // Returning here fires exactly one shot per press.
                    return;
                }
            }
            // Reached only when every pooled shot is active, or the pool is empty.
            Debug.Log("To many Shots Fired");
        }
    }
}
