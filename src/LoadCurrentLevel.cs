/*
 * Shows a lock on a level button whose number is above unlockLevels; on click it sets the level,
 * fades the background and loads gun selection 0.3 s later.
 */
using UnityEngine;

public class LoadCurrentLevel : MonoBehaviour {
	public int currentLevel;
	public GameObject lockImage;

	// Use this for initialization
	void Start () {
		if (currentLevel <= PlayerPrefs.GetInt ("unlockLevels")) {
			lockImage.SetActive (false);
		} else {
			lockImage.SetActive (true);
		}
	}

	void LoadNext(){
		Application.LoadLevel ("GunSelection");
		print ("clicked");
	}

	public void LoadLevel(){
		LevelSelection.selectedLevel = currentLevel;
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("LoadNext", 0.3f);
	}
}
