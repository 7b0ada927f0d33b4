using UnityEngine;

/// <summary>
/// The mission's play time.
/// </summary>
public class Timer : MonoBehaviour {
	public static int Minutes, Seconds;
}
