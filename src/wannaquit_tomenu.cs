/*
 * Shows a quit-to-menu confirmation through the attached camera, which starts disabled. Escape
 * turns it on, Enter while it is on resets shared static state and loads scene 0, and any other
 * key turns it off again.
 */
using UnityEngine;

public class wannaquit_tomenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
		camera.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && camera.enabled != true) {
			if (camera.enabled) {
                Debug.Log("not supposed to happen like ever");
            }
            else {
                camera.enabled = true;
            }
		}
		else if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			// Statics survive the scene load, so they are reset before it.
			if(camera.enabled) {
                typing.hideAllTexts = false;
				typing.warpCoord = false;
				typing.typeMode = false;
				typing.entryLog = false;
				warpFov.currentScenery = null;
				warpFov.disembarked = false;
				warpFov.fovBoost = false;
				animEvents.sceneryText = "";
				planetGen.initiateRegen = false;
				spaceShip.warp = false;
				shipMovement.hovering = true;
                typeLog.logEntries.Clear();
				Application.LoadLevel(0);
                Debug.Log("toMenu");
			}
		}
		else if(Input.anyKeyDown) {
            // Escape while the camera is showing lands here too.
            if (camera.enabled) {
                camera.enabled = false;
            }
		} 
	}
}
