using UnityEngine;

/// <summary>
/// A place on a planet. Its collider is a child tagged "scenery" with a cameraPoint child; typing
/// the interaction word while there shows the place's own text.
/// </summary>
public class scenery : MonoBehaviour {

	public string sceneName;
	public string interaction;
	public string interactionText;

	public void interact () {
		animEvents.sceneryText = interactionText;
	}
}
