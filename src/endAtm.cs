using UnityEngine;

public class endAtm : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows only half the texture, the upper half by its UV offset.
		renderer.material.mainTextureScale = new Vector2(1,0.5f);
		renderer.material.mainTextureOffset = new Vector2(0,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Points its forward along the main camera's up, like the atmosphere layer.
		transform.rotation = Quaternion.LookRotation(Camera.main.transform.up,Camera.main.transform.forward);
	}
}
