// Stand-in for the Cardboard VR SDK's camera components: plain components with the members that
// src/EnableCardboard.cs switches. No stereo rendering or head tracking.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    public bool VRModeEnabled;
}

public class StereoController : MonoBehaviour { }

public class CardboardHead : MonoBehaviour { }
