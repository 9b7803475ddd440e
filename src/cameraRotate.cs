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
			// Decays in the same tenth steps; since the steps are exact, the rate returns to zero.
			actualRotate-=rotationSpeed/10f;
		} else if (actualRotate < 0){
			actualRotate+=rotationSpeed/10f;
		}

		transform.Rotate(0,actualRotate,0);
	}
}
