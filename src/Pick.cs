using UnityEngine;

/// <summary>
/// Camera-side pick-up. It highlights the BaseSelectable at the screen centre within 3 units; a
/// left click picks it up and the next left click throws it.
/// </summary>
public class Pick : MonoBehaviour {

    [SerializeField]
    private float _distancePickedObjToPlayer = 0.65f;

    public Vector3 LookDirection;

    [SerializeField]                    //this is to use it inside of the unity editor
    private float _throwStrength = 300.0f;

    [SerializeField]
    public LayerMask PickLayerMask;
    private Camera _camera;
    private bool _pickActive;
    private BaseSelectable _selectedActor;

    void Awake()
    {
        _camera = GetComponent<Camera>();                //the camera component 
    }

	void Start ()
    {

        _selectedActor = null;
    }
	
	void Update ()
    {
        //set the LookDirection

        //screen to world 
        Vector3 screenToWordPoint = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, _camera.nearClipPlane));
        
        //get the world position
        LookDirection = screenToWordPoint - transform.position;

      

        //normalize it
        LookDirection.Normalize();


        //cast a raycast to find selectables
        RaycastHit hit;

        // LookDirection runs from the camera through the screen-centre point on the near plane.
        // Only layers in PickLayerMask are tested, up to 3 units.
        if (Physics.Raycast(new Ray(transform.position, LookDirection), out hit, 3.0f, PickLayerMask.value))
        {
            //no selected actor
            if(_selectedActor == null)
            {

                //get the selectable script
                var selectable = hit.collider.GetComponent<BaseSelectable>();  //BaseSelectable script to just get the objects with it

                //if it was hit
                if (selectable != null)
                {
                    // While something is already selected, new hits are ignored, so focus never
                    // jumps to another object.
                    _selectedActor = selectable;
                }

                //selectable not null then highlight it
                if (_selectedActor != null)
                {
                    _selectedActor.OnFocusStart();
                }
                
            }
        }
        else
        {
            //no hit
            if(_selectedActor != null && _pickActive == false)
            {
                // A held object keeps its selection even when the ray loses it, because this runs
                // only when _pickActive is false.
                _selectedActor.OnFocusEnd();
                _selectedActor = null;
            }
        }


        //click on the selected actor
        if(Input.GetMouseButtonDown(0) && _selectedActor != null)
        {
            _pickActive = !_pickActive;         //toggle

            //while it is held it is not destroyed automatically
            if(_pickActive == true)
            {
                // Cancels any pending auto-destroy so the object is not removed while in hand.
                _selectedActor.SetAutoDestroy(false);
            }

            //throw it
            if (_pickActive == false)
            {
                var body = _selectedActor.GetComponent<Rigidbody>();

                if (body != null)
                {
                    // The force uses ForceMode.Acceleration, so mass is ignored. Example: with a
                    // 0.02 s fixed step, 300 forward plus 40 up adds 6 m/s forward and 0.8 m/s up.
                    body.isKinematic = false;

                    //forward and put some height 
                    body.AddForce(LookDirection * _throwStrength + new Vector3(0, 40, 0), ForceMode.Acceleration);
                    body.GetComponent<BaseSelectable>().wasThrownByPlayer = true;
                }
                _selectedActor.OnFocusEnd();
                _selectedActor = null;
            }
        }


        //if it's being picked up
        if(_pickActive == true && _selectedActor != null)
        {
            var body = _selectedActor.GetComponent<Rigidbody>();

            if(body != null)
            {
                // The object is kinematic while held so physics does not fight the per-frame
                // placement, which puts it 0.65 beyond the near-plane point.
                body.isKinematic = true;            //set it to kini since you have it in your hands
                Vector3 pos = screenToWordPoint + _distancePickedObjToPlayer * LookDirection;
                body.transform.position = pos;
            }
        }
	}

    public bool GetPickActive()
    {
        return _pickActive;
    }

    public BaseSelectable GetSelectedObject()
    {
        // Returns an object only while it is held, not while it is merely highlighted.
        if(_pickActive == true)
        {
            return _selectedActor;
        }

        return null;
    }
}
