using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On BgFadeObj: covers the screen before the next scene loads.
/// </summary>
public class BgFade : MonoBehaviour {

	public void FadeOut () {
		GetComponent<Image> ().color = new Color (0, 0, 0, 1);
	}
}
