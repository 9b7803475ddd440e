using UnityEngine;

/// <summary>
/// Generates the place at coordinates when the game starts and after each warp: whether a planet
/// is there, its size, its music and a blank log entry for this visit. The same seed and
/// coordinates always give the same place.
/// </summary>
public class planetGen : MonoBehaviour {

	public static bool initiateRegen;
	public static Vector3 coordinates = Vector3.zero;
	public static bool isPlanet = true;
	public static float sizePlanet;
	// chosen once per run
	public static int seed = Random.Range (0, 1000);

	public float minSize = 50;
	public float maxSize = 150;

	void Start () {
		generate ();
	}

	void Update () {
		if (initiateRegen) {
			generate ();
			initiateRegen = false;
		}
	}

	void generate () {
		System.Random place = new System.Random (seed * 1000000 + (int)(coordinates.x * 10000 + coordinates.y * 100 + coordinates.z));

		// The place where the game starts is a planet; elsewhere one place in four is empty space.
		isPlanet = coordinates == Vector3.zero || place.Next (4) != 0;
		sizePlanet = isPlanet ? minSize + (float)place.NextDouble () * (maxSize - minSize) : 0;
		renderer.enabled = isPlanet;
		transform.localScale = Vector3.one * sizePlanet;

		// music lists 0 to 5 play on planets, 6 in space
		Camera.main.GetComponent<ambienSound> ().reGenSequence (isPlanet ? place.Next (6) : 6, coordinates, Vector3.zero);
		ambienSound.volume = 1;

		typeLog.logEntries.Add (new logClass { coordinates = coordinates });
	}
}
