/*
 * Holds two static values that stay set across scene loads.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public static bool fromChallengeMode;
	public static string currentSceneLoaded;
}
