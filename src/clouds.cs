using UnityEngine;

/// <summary>
/// Holds an atmosphere reference but has no behaviour.
/// </summary>
public class clouds : MonoBehaviour {

	public Transform atmosphere;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
