/*
 * Lets the player draw on a copy of this object's texture by aiming the main camera and holding
 * the left mouse button. Update does its work on every fifth frame. It raycasts from the camera,
 * turns the hit's texture coordinate into pixels, and draws from the previous sample with DrawLine
 * when a Paper-tagged collider is hit. Clicking the first child while Pick reported nothing held
 * destroys this object and spawns ScrammbedPaper above it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteText : MonoBehaviour 
{

    Texture2D _tex;       public GameObject ScrammbedPaper;

    Vector2 _lastPos;
    RaycastHit _hit;
    Ray _ray;
    Pick _pickScript;

    bool _isWriting;
    int _counter;
    PlayerScript _playerScript;

    // Use this for initialization
    void Start()
    {
        _playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();

        _tex = Instantiate(GetComponent<Renderer>().material.GetTexture("_MainTex") as Texture2D);
        _pickScript = Camera.main.GetComponent<Pick>();
    }

    bool hasObject = false;
    // Update is called once per frame
    void Update()
    {
        _counter++;
        // The counter cycles 0 to 4, so sampling and drawing run on one frame in five.
        _counter %= 5;

        if (_counter == 0)
        {
            _ray = new Ray();
            _ray.origin = Camera.main.transform.position;
            _ray.direction = Camera.main.transform.forward;
            bool rayForTexture = Physics.Raycast(_ray, out _hit, 10);

            // textureCoord is in [0,1] and is meaningful only for a MeshCollider hit; for example
            // (0.5, 0.25) on a 512x256 texture becomes pixel (256, 64).
            var rayPoint = _hit.textureCoord;
            rayPoint.x *= _tex.width;
            rayPoint.y *= _tex.height;

            // Writing lasts while the mouse button is held and the ray hits something.
            _isWriting = rayForTexture && Input.GetMouseButton(0);

            if (_isWriting)
            {
                if (_hit.collider.CompareTag("Paper"))
                {
                    {
                        DrawLine(_tex, (int)_lastPos.x, (int)_lastPos.y, (int)rayPoint.x, (int)rayPoint.y, Color.black);
                        _tex.Apply();
                    }
                }

            }

            // The point is stored even when not writing, so a new stroke joins the spot aimed at
            // one sample earlier.
            _lastPos = rayPoint;
            GetComponent<Renderer>().material.SetTexture("_MainTex", _tex);

            // hasObject was read at the end of the previous sample, so this check uses Pick's
            // state from five frames before.
            if (!hasObject && Input.GetMouseButton(0) && rayForTexture && _hit.collider.gameObject == transform.GetChild(0).gameObject)
            {
                Debug.Log("Hit");
                Destroy(gameObject);
                Instantiate(ScrammbedPaper, transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity);
            }

            hasObject = _pickScript.GetPickActive();
        }


    }

    /// <summary>
    /// Bresenham line walking from (x0,y0) toward (x1,y1); the caller passes the previous point
    /// first, so drawing starts at the new point. Each step paints a 2x2 block, and the loop stops
    /// one pixel short of the end.
    /// </summary>
    void DrawLine(Texture2D tex, int x1, int y1, int x0, int y0, Color col)
    {
        int dy = y1 - y0;
        int dx = x1 - x0;
        int stepx, stepy;

        if (dy < 0) { dy = -dy;  stepy = -1; }
        else { stepy = 1; }
        if (dx < 0) { dx = -dx;  stepx = -1; }
        else { stepx = 1; }
        dy <<= 1;
        dx <<= 1;

        float fraction = 0;

        tex.SetPixel(x0, y0, col);
        // Shallow lines step x every iteration and move y when the error turns non-negative; the
        // else branch swaps the roles for steep lines.
        if (dx > dy)
        {
            // For (0,0) to (4,2), the doubled dx is 8 and dy is 4, so fraction starts at 0. Steps
            // then reach (1,1), (2,1) and (3,2), and the loop stops at distance 1.
            fraction = dy - (dx >> 1);
            while (Mathf.Abs(x0 - x1) > 1)
            {
                if (fraction >= 0)
                {
                    y0 += stepy;
                    fraction -= dx;
                }
                x0 += stepx;
                fraction += dy;
                tex.SetPixel(x0, y0, col);
                tex.SetPixel(x0 - 1, y0, col);
                tex.SetPixel(x0 - 1, y0 - 1, col);
                tex.SetPixel(x0, y0 - 1, col);
            }

        }
        else
        {
            fraction = dx - (dy >> 1);
            while (Mathf.Abs(y0 - y1) > 1)
            {
                if (fraction >= 0)
                {
                    x0 += stepx;
                    fraction -= dy;
                }
                y0 += stepy;
                fraction += dx;
                tex.SetPixel(x0, y0, col);
                tex.SetPixel(x0 - 1, y0, col);
                tex.SetPixel(x0 - 1, y0 - 1, col);
                tex.SetPixel(x0, y0 - 1, col);
            }

        }
    }

}
