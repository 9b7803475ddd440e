using UnityEngine;


// pops up if esc is pressed, quits if return is pressed while it is shown

public class wannaquit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		camera.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		// Web player builds never open the quit prompt.
		if (Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer)
		{
			// Escape opens the prompt; it needs another key press to quit.
			if (Input.GetKeyDown(KeyCode.Escape)&&!camera.enabled)
			{
				camera.enabled=true;
			}
			else if (Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.KeypadEnter)) {
				if (camera.enabled)
				{
					
					// quit if already open
					Application.Quit();
					Debug.Log ("quit");
				}
			}
			else if (Input.anyKeyDown&&camera.enabled)
			{
				camera.enabled=false;
			}
			
			
		}
	}
}
