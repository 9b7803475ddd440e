using UnityEngine;

/// <summary>
/// Mouse turns instantly; arrow keys ramp a turn rate up or down in tenths of rotationSpeed.
/// </summary>
public class cameraRotate : MonoBehaviour {

	public float rotationSpeed = 5f;

	private float actualRotate;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (Input.GetAxis ("Mouse X") != 0f && !warpFov.disembarked) {
			transform.Rotate(0,rotationSpeed*Input.GetAxis ("Mouse X"),0);
		}
		if (Input.GetKey ("left") && !warpFov.disembarked) {
			if (actualRotate < rotationSpeed){
				actualRotate+=rotationSpeed/10f;
			}
		} else  if (Input.GetKey ("right") && !warpFov.disembarked) {
			if (actualRotate > -rotationSpeed){
				actualRotate-=rotationSpeed/10f;
			}
		} else if (actualRotate > 0){
			// Decays in the same tenth steps, stopping at zero since a tenth may be inexact.
			actualRotate=Mathf.Max(actualRotate-rotationSpeed/10f,0f);
		} else if (actualRotate < 0){
			actualRotate=Mathf.Min(actualRotate+rotationSpeed/10f,0f);
		}

		transform.Rotate(0,actualRotate,0);
	}
}
