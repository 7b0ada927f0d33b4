using UnityEngine;

/// <summary>
/// Results of the mission just played; gameplay sets the first three.
/// </summary>
public class GameManager : MonoBehaviour {
	public static int enemiesKilled, headShot, levelReward, adType;
}
