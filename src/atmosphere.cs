/*
 * Fades the atmosphere overlay by the ship's distance from the light object and keeps it aligned
 * with the ship's up axis.
 */
using UnityEngine;

public class atmosphere : MonoBehaviour {
	public Transform spaceShipBody;
	public Transform dayLight;
	private Color tempColor = Color.gray;

	// Use this for initialization
	void Start () {
	}

	void LateUpdate () {
		
		// Alpha is half the unreached fraction of sizePlanet. Example: size 100 and distance 40
		// give 0.5 × 60 / 100 = 0.3; at or beyond the size it stays 0.
		tempColor.a = Mathf.Max(0.5f*(planetGen.sizePlanet-Vector3.Distance(spaceShipBody.position,dayLight.position))/planetGen.sizePlanet,0f);
		
		
		renderer.material.SetColor("_TintColor",tempColor);

		transform.rotation = Quaternion.LookRotation(spaceShipBody.up,spaceShipBody.forward);
	}
}
