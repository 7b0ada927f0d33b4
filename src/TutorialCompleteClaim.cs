/*
 * Holds one static flag that stays set across scene loads.
 */
using UnityEngine;

public class TutorialCompleteClaim : MonoBehaviour {
	public static bool claimPopUpIshowing;
}
