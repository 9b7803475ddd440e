using UnityEngine;

/// <summary>
/// The ship's engines, read while the terminal is closed and the pilot is aboard: the up arrow
/// held takes off if landed, then flies forward; the down arrow lands.
/// </summary>
public class shipMovement : MonoBehaviour {

	// engines on
	public static bool hovering = true;
	public float speed = 5f;

	void Update () {
		if (!typing.typeMode && !warpFov.disembarked) {
			if (Input.GetKey (KeyCode.UpArrow)) {
				if (hovering) {
					transform.Translate (Vector3.forward * speed * Time.deltaTime);
				} else {
					hovering = true;
				}
			} else if (Input.GetKeyDown (KeyCode.DownArrow)) {
				hovering = false;
			}
		}
	}
}
