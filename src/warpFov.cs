/*
 * Drives the main camera for the warp and disembark states using static flags set by other
 * scripts. When fovBoost is on, it hides the HUD, narrows the field of view to minFov, fires the
 * fade and ship warp triggers once, then widens to maxFov and clears the flag. When disembarked,
 * it replaces lookAt by snapping to a cameraPoint, and resetFov restores the start state.
 */
using UnityEngine;

public class warpFov : MonoBehaviour {
	public static bool disembarked;
	public static bool fovBoost;
	public static GameObject currentScenery = null;
	
	public float maxFov = 160;
	public float minFov = 52;
	public float vitesseBoost = 10;
	public float vitesseZoom = 0.5f;
	
	private bool zoomin = true;
	
	private float regFov;
	private Vector3 iniPos;
	
	public Transform spaceShip;
	public Transform blackStuff;
	
	public Transform warpCoordIndic;
	public Transform commandsIndic;
	public Transform fuelIndic;

	// Use this for initialization
	void Start () {
		regFov = camera.fieldOfView;
		iniPos = transform.localPosition;
	}
	
	void FixedUpdate () {
		// After disembarking ends, lookAt is re-enabled and the start position restored.
		if(!transform.GetComponent<lookAt>().enabled && !disembarked) {
			transform.GetComponent<lookAt>().enabled = true;
			transform.localPosition = iniPos;
		}
		if(fovBoost) {
			warpCoordIndic.GetComponent<MeshRenderer>().enabled = false;
			commandsIndic.GetComponent<MeshRenderer>().enabled = false;
			fuelIndic.GetComponent<MeshRenderer>().enabled = false;
			typing.hideAllTexts = true;
			// Narrows by vitesseZoom each physics step: from 60 at 0.5, that takes 16 steps to
			// reach 52.
			if(camera.fieldOfView > minFov && zoomin) {
				camera.fieldOfView -= vitesseZoom;
			}
			else {
				// zoomin makes the two triggers fire once; it stays false until resetFov.
				if(zoomin) {
					zoomin = false;
					blackStuff.GetComponent<Animator>().SetTrigger("closeToReopen");
					spaceShip.GetComponent<Animator>().SetTrigger("goWarp");
				}
				if(camera.fieldOfView < maxFov) {
					camera.fieldOfView += vitesseBoost;
				}
				else {
					fovBoost = false;
				}
			}
		}
		else if(disembarked) {
			transform.GetComponent<lookAt>().enabled = false;
			if (currentScenery != null) {
				transform.position = currentScenery.GetComponentInChildren<cameraPoint>().transform.position;
				transform.rotation = currentScenery.GetComponentInChildren<cameraPoint>().transform.rotation;
			}
			else {
				transform.position = spaceShip.GetComponentInChildren<cameraPoint>().transform.position;
				transform.rotation = spaceShip.GetComponentInChildren<cameraPoint>().transform.rotation;
			}
		}
	}
	
	public void resetFov () {
		typing.hideAllTexts = false;
		camera.fieldOfView = regFov;
		zoomin = true;
		fovBoost = false;
		warpCoordIndic.GetComponent<MeshRenderer>().enabled = true;
		commandsIndic.GetComponent<MeshRenderer>().enabled = true;
		fuelIndic.GetComponent<MeshRenderer>().enabled = true;
	}
}
