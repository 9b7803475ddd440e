/*
 * Shows a full-screen scenery text and provides callbacks that change state shared through static
 * fields of warpFov, planetGen and typing. While the static sceneryText is non-empty, typing is
 * disabled; Return clears the text, fires the "open" trigger and restores typing.
 */
using UnityEngine;

public class animEvents : MonoBehaviour {

	public Transform cam;
	public Transform spaceShip;
	public Transform commandsText;
	public Transform log;
	public Transform wannalog;
	public Transform sceneryTextMesh;
	public Transform deathCam;
	public static string sceneryText = "";

		// Use this for initialization
	void Start () {
		log.renderer.enabled = false;
		wannalog.renderer.enabled = false;
		sceneryTextMesh.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Typing is disabled every frame while text is shown, and the mesh text is rewritten only
		// when it differs.
		if(sceneryText != ""){
			cam.GetComponentInChildren<typing>().canType = false;
			if(sceneryTextMesh.GetComponent<TextMesh>().text!=sceneryText){
				sceneryTextMesh.GetComponent<TextMesh>().text = sceneryText;
				sceneryTextMesh.renderer.enabled=true;
			}
			if(Input.GetKeyDown(KeyCode.Return)){
				sceneryText = "";
				sceneryTextMesh.renderer.enabled=false;
				sceneryTextMesh.GetComponent<TextMesh>().text = "";
				transform.GetComponent<Animator>().SetTrigger("open");
				cam.GetComponentInChildren<typing>().canType = true;
			}
		}
	}


	void reGenPlanet(){
		cam.GetComponent<warpFov> ().resetFov ();
		planetGen.initiateRegen = true;
		spaceShip.GetComponent<Animator> ().SetTrigger ("reset");
	}
	/// <summary>
	/// Toggles the disembarked state. Leaving clears the current scenery and restores the ship
	/// commands. Disembarking lists the scenery's name and interaction word, or only stay and leave
	/// when there is no scenery.
	/// </summary>
	void switchScenery(){
		if(warpFov.disembarked){
			warpFov.currentScenery = null;
			warpFov.disembarked = false;
			commandsText.GetComponent<TextMesh>().text = "<color=silver>available commands: </color>disembark<color=silver> - </color>warp<color=silver> - </color>radio";
		}else{
			warpFov.disembarked = true;
			Debug.Log(warpFov.currentScenery);
			if(warpFov.currentScenery!=null){
				commandsText.GetComponent<TextMesh>().text = "<color=silver>You see "+warpFov.currentScenery.transform.parent.GetComponent<scenery>().sceneName+". </color>stay<color=silver> - </color>leave<color=silver> - </color>"+warpFov.currentScenery.transform.parent.GetComponent<scenery>().interaction;
			}else{
				commandsText.GetComponent<TextMesh>().text = "<color=silver>You see nothing. </color>stay<color=silver> - </color>leave";
			}
		}
	}

	/// <summary>
	/// Clears the entry-log flag before displaying, so the shown text is not treated as a log
	/// entry.
	/// </summary>
	void displayText(){
		typing.entryLog = false;
		cam.GetComponentInChildren<typing>().displayText();
	}

	/// <summary>
	/// Requires warpFov.currentScenery to be set.
	/// </summary>
	void interaction(){
		warpFov.currentScenery.transform.parent.GetComponent<scenery>().interact();
	}


	void end(){
		deathCam.GetComponent<Camera>().enabled = true;
	}
	void displayLog(){
		log.renderer.enabled = true;
		wannalog.renderer.enabled = true;
	}
}
