/*
 * Switches a camera between normal and Cardboard stereo view from a UI button, and animates the
 * button sprite toward its last frame while on and its first while off. Start applies the default
 * off state.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableCardboard : MonoBehaviour {

	public GameObject CameraGO;

	public Image CardboardButtonImage;
	public Sprite[] CardboardSprites;

	private float _spriteIndex;
	private bool _isCardboard;

	// Use this for initialization
	void Start () {
		SwitchCardboard ();
	}
	
	void Update () {
		// fading animation
		if (_isCardboard) {
			if (_spriteIndex < CardboardSprites.Length - 1) {
				_spriteIndex += Time.deltaTime * 15f;
			} else {
				_spriteIndex = CardboardSprites.Length - 1;
			}
		} else {
			if (_spriteIndex > 0) {
				_spriteIndex -= Time.deltaTime * 15f;
			} else {
				_spriteIndex = 0;
			}
		}
		// Clamping covers overshoot past either end; for example, 0.1 minus a 1.2 step gives -1,
		// which is drawn as frame 0.
		CardboardButtonImage.sprite = CardboardSprites [Mathf.Clamp ((int)_spriteIndex, 0, CardboardSprites.Length - 1)];
	}

	public void CardboardButtonClicked () {
		_isCardboard = !_isCardboard;
		SwitchCardboard ();
	}

	void SwitchCardboard ()
	{
		Cardboard cardboard = CameraGO.GetComponent<Cardboard> ();
		// Components the camera lacks are skipped.
		if (cardboard != null) {
			cardboard.VRModeEnabled = _isCardboard;
			cardboard.enabled = _isCardboard;
		}
	
		if (CameraGO.GetComponent<StereoController> () != null) {
			CameraGO.GetComponent<StereoController> ().enabled = _isCardboard;
		}

		if (CameraGO.GetComponent<CardboardHead> () != null) {
			CameraGO.GetComponent<CardboardHead> ().enabled = _isCardboard;
		}
	}
}
