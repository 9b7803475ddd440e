using UnityEngine;

/// <summary>
/// Shows its renderer only while typing mode is on.
/// </summary>
public class commandList : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		if(typing.typeMode){
			if(!renderer.enabled){
				renderer.enabled = true;
			}
		}else{
			if(renderer.enabled){
				renderer.enabled = false;
			}
		}
	}
}
