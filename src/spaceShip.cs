using UnityEngine;

/// <summary>
/// The ship; its warp flag is shared with the other scripts.
/// </summary>
public class spaceShip : MonoBehaviour {

	public static bool warp;
}
