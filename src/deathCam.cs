/*
 * Runs the end sequence once its camera is enabled: it shows the ship model and backs away from
 * the start position until distanceBackup, then loads the "end" scene. Along the way it fades a
 * child sprite by that distance and enables the child collider only while the sprite is nearly
 * opaque.
 */
using UnityEngine;

public class deathCam : MonoBehaviour {
	private Vector3 posIni;
	public Transform spaceShipModel;

	public float stepbackSpeed = 1f;
	public float distanceBackup = 10f;

	// Use this for initialization
	void Start () {
		camera.enabled = false;
		transform.GetComponentInChildren<BoxCollider>().enabled = false;
		posIni = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

		if(camera.enabled && !spaceShipModel.renderer.enabled){
			spaceShipModel.renderer.enabled = true;
			spaceShipModel.GetChild(0).renderer.enabled = true;
		}

		// Backs away at stepbackSpeed units per second, so the defaults take ten seconds.
		if(camera.enabled && Vector3.Distance(transform.localPosition,posIni)<distanceBackup){
			transform.Translate(-Time.deltaTime*stepbackSpeed*Vector3.forward);
		}else if(camera.enabled){
			Application.LoadLevel("end");
		}
		// With distance 10, alpha falls from 1 at 0 to 0 at 2 and stays 0 up to 5. Past 5 it rises
		// as (d−5)/5 to 1 at 10, and that branch also silences the ambient sound.
		if(Vector3.Distance(transform.localPosition,posIni)<distanceBackup/5){
			transform.GetComponentInChildren<SpriteRenderer>().color = new Color(1f,1f,1f,(distanceBackup/5-Vector3.Distance(transform.localPosition,posIni))/(distanceBackup/5));
		}else if(Vector3.Distance(transform.localPosition,posIni)>distanceBackup*0.5f){
			transform.GetComponentInChildren<SpriteRenderer>().color = new Color(1f,1f,1f,1-(distanceBackup*0.5f - (Vector3.Distance(transform.localPosition,posIni)-distanceBackup*0.5f))/(distanceBackup*0.5f));
			ambienSound.volume = 0f;
		}else{
			transform.GetComponentInChildren<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}

		if(camera.enabled){
			// Between these thresholds the collider keeps its state, and at exactly 0.9 neither
			// branch changes it.
			if(transform.GetComponentInChildren<SpriteRenderer>().color.a < 0.9 && transform.GetComponentInChildren<BoxCollider>().enabled){
				transform.GetComponentInChildren<BoxCollider>().enabled = false;
			}
		}
		if(camera.enabled){
			if(transform.GetComponentInChildren<SpriteRenderer>().color.a > 0.9 && !transform.GetComponentInChildren<BoxCollider>().enabled){
				transform.GetComponentInChildren<BoxCollider>().enabled = true;
			}
		}

	}
}
