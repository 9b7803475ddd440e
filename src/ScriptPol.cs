/*
 * Turns mouse drags made with the left button held into rotation of a separate target transform:
 * horizontal motion yaws it and vertical motion pitches it. Each frame, this object's own rotation
 * then eases toward that target.
 */
using UnityEngine;

public class ScriptPol : MonoBehaviour {
	public Transform newTransform;
	public float rotationSpeed = 100;
	public float reactivitay = 0.8f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetAxis ("Mouse X") != 0f && Input.GetMouseButton (0)) {
			newTransform.Rotate (0, rotationSpeed * Time.deltaTime * Input.GetAxis ("Mouse X"), 0);
		}

		if (Input.GetAxis ("Mouse Y") != 0f && Input.GetMouseButton (0)) {
			
			newTransform.Rotate (-rotationSpeed * Time.deltaTime * Input.GetAxis ("Mouse Y"), 0, 0);
		}

		// reactivitay is the lerp fraction applied each frame. At 0.8 the object closes 80% of the
		// remaining angle per frame, and 1 would snap straight to the target.
		transform.rotation = Quaternion.Lerp(transform.rotation,newTransform.rotation,reactivitay);
			
	}
}
