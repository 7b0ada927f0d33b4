/*
 * Shows one mission at a time, stepped by previous and next buttons through indx, and lets the
 * player pick it only if the unlockLevels preference covers it. Start makes sure at least one
 * level is unlocked and opens on the latest unlocked mission. It also slides in the claim popup
 * while that reward is unclaimed. LoadLvl stores the choice as a one-based level in both the
 * static selectedLevel and a preference, then loads gun selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// One-based level number, read by the level-complete and level-failed screens.
	/// </summary>
	public static int selectedLevel;

	public GameObject[] levels;
	public GameObject[] levelsL;

	public Text totalCoinsTxt;

	public static LevelSelection _instance;

	public GameObject refillPopUp,claimRewardPopUp;

	public Text missionTitleText;
	/// <summary>
	/// Zero-based index of the mission shown; it is capped at 14, so at most 15 missions can be
	/// shown.
	/// </summary>
	[HideInInspector]
	public int indx;
	public GameObject[] allTexts,allLvlImgs,allLockImgs;
	public GameObject selectButton,unlockAllLevelsButton;
	void Awake () {
	}

	// Use this for initialization
	void Start () 
	{
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LvlSelection, selectedLevel, 0);
		}
		//Check the index amount here:
		if (indx >= 15) {
			indx = 14;
		}
		_instance = this;
		MainMenu.currentSceneLoaded = Application.loadedLevelName;
		totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();

		// A fresh save reads 0 and is raised to 1, so mission 1 is always playable.
		if (PlayerPrefs.GetInt ("unlockLevels") == 0) {
			PlayerPrefs.SetInt ("unlockLevels", 1);
		}

		for (int i = 0; i < levels.Length; i++) {
		}

		CheckLocks ();

		if (PlayerPrefs.GetInt ("rewardClaimed") != 1) {
			iTween.MoveTo (claimRewardPopUp, iTween.Hash ("y", 0, "time", 1f, "delay", 0f, "easetype", iTween.EaseType.easeOutExpo));
			TutorialCompleteClaim.claimPopUpIshowing = true;
		}

		// Opens on the highest unlocked mission: unlockLevels 6 gives indx 5, "Mission 6", and 20
		// gives 19, which CheckIndx caps to 14.
		indx = PlayerPrefs.GetInt ("unlockLevels")-1;
		CheckIndx ();
		CheckLocksImgs ();
		iTween.MoveFrom (selectButton, iTween.Hash ("y", -700, "time", 0.8f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom (unlockAllLevelsButton, iTween.Hash ("y", -700, "time", 0.8f, "delay", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
	}

	void CheckLocks(){
		for (int i = 0; i < PlayerPrefs.GetInt ("unlockLevels"); i++) {
		}
	}

	public void NextClick(){
		if (indx < allLvlImgs.Length-1) {
			indx++;
		}
		CheckIndx ();
	}

	public void PrevClick(){
		if (indx > 0) {
			indx--;
		}
		CheckIndx ();
	}

	void CheckIndx(){
		//Check the index amount here:
		if (indx >= 15) {
			indx = 14;
		}
		// Hides everything and then shows one entry; allTexts needs at least as many entries as
		// allLvlImgs.
		for (int i = 0; i < allLvlImgs.Length; i++) {
			allLvlImgs [i].SetActive (false);
			allTexts [i].SetActive (false);
		}
		allLvlImgs [indx].SetActive (true);
		allTexts [indx].SetActive (true);
		missionTitleText.text = "Mission "+(indx+1);
		// A locked mission dims the select button to 30% alpha, and LoadLvl applies the same test
		// before loading.
		if (indx <= PlayerPrefs.GetInt ("unlockLevels")-1) {
			selectButton.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} else {
			selectButton.GetComponent<Image> ().color = new Color (1, 1, 1, 0.3f);
		}
	}

	void CheckLocksImgs(){
		// Hides locks for the unlocked missions that have a lock image.
		for (int i = 0; i < PlayerPrefs.GetInt ("unlockLevels") && i < allLockImgs.Length; i++) {
			allLockImgs [i].SetActive (false);
		}
	}

	public void LoadLvl(){
		if (indx <= PlayerPrefs.GetInt ("unlockLevels")-1) {
			print ("can load level");
			PlayerPrefs.SetInt ("selectedLevel", indx + 1);
			selectedLevel = indx + 1;
			print ("selected level is" + (indx + 1));
			Application.LoadLevel("GunSelection");
		}
	}
}
