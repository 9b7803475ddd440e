/*
 * Pins this object to the anchor and eases its rotation 20% per physics step toward the ship;
 * while disembarked it is left free.
 */
using UnityEngine;

public class cameraAnchor : MonoBehaviour {

	public Transform anchor;
	public Transform spaceShipMove;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		if(!warpFov.disembarked){
			transform.position = anchor.position;
			transform.rotation = Quaternion.Lerp(transform.rotation,spaceShipMove.rotation,0.2f);
		}

	}

}
