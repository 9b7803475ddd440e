using UnityEngine;

/// <summary>
/// Keeps this transform turned to its target each frame while enabled.
/// </summary>
public class lookAt : MonoBehaviour {

	public Transform target;

	void LateUpdate () {
		transform.LookAt (target);
	}
}
