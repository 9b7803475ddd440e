/*
 * On the Jump button, shrinks the indicator to a tenth of its size and regrows it to the start
 * scale. It then keeps easing a line and a marker toward the direction from planetGen.coordinates
 * to warpCoordPrompt.nextCoord. The state string moves from "hidden" to "appear" to
 * "showDistance".
 */
using UnityEngine;

public class distanceIndicator : MonoBehaviour {

	private Vector3 iniTransformScale;
	private Vector3 iniCircleScale;

	private string currentState= "hidden";
	public LineRenderer lineDirection;
	private Vector3 linePosition = Vector3.zero;
	public Transform cible;

	// Use this for initialization
	void Start () {
		iniTransformScale = transform.localScale;
		iniCircleScale = transform.Find("circle").localScale;
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetButtonDown("Jump")){
			iniDisplay();
		}
		if(currentState == "appear"){
			transform.localScale = Vector3.Lerp(transform.localScale,iniTransformScale,0.1f);
			// A 0.1 lerp only approaches the target, so the scale snaps once within 0.01.
			if(transform.localScale.x>iniTransformScale.x-0.01f){
				transform.localScale = iniTransformScale;
				currentState = "showDistance";
			}
		}else if(currentState == "showDistance"){
			// The direction is eased 10% per frame. The marker lerps once more from the updated
			// linePosition, so it leads the line slightly and is scaled by the indicator's x
			// scale.
			lineDirection.SetPosition(1,Vector3.Lerp(linePosition,(warpCoordPrompt.nextCoord-planetGen.coordinates).normalized,0.1f));
			linePosition = Vector3.Lerp(linePosition,(warpCoordPrompt.nextCoord-planetGen.coordinates).normalized,0.1f);
			cible.position=transform.position+Vector3.Lerp(linePosition,(warpCoordPrompt.nextCoord-planetGen.coordinates).normalized,0.1f)*transform.localScale.x;
		}
	}

	void  iniDisplay(){
		cible.position = Vector3.zero;
		linePosition = Vector3.zero;
		lineDirection.SetPosition(1,Vector3.zero);
		transform.localScale = Vector3.one*0.1f;
		currentState = "appear";
	}
}
