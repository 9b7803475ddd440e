using UnityEngine;

/// <summary>
/// One planet log: where it was written and what was written, empty until the pilot writes it.
/// </summary>
public class logClass {
	public Vector3 coordinates;
	public string log = string.Empty;
}
