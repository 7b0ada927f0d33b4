/*
 * Runs the level-failed screen. On start it counts the failure, slides the buttons in, picks a
 * random failure message and notifies the ad manager. The retry handler OnNext normally reloads
 * the same level through the Loading scene. After at least two failures, while some guns are still
 * locked, it swaps the failed panel for an upgrade hint and resets the count, so the next retry
 * goes straight through.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {
	
	public GameObject homeBtn, retryBtn, mgBtn;
	public Text levelFailedTxt,levelFailedTxt1,levelFailedTxt2,levelFailedTxt3,upgradeTxt;
	public GameObject lfOjects, upgradeHelpObjects;
	/// <summary>
	/// Static, so it keeps counting across scene loads; it returns to 0 only when OnNext shows an
	/// upgrade hint.
	/// </summary>
	public static int failCount;
	int num, randomNum;

	// Use this for initialization
	void Start () {
		failCount++;
		print ("fail count " + failCount);
		iTween.MoveFrom(homeBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(retryBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.1, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(mgBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.2, "easetype", iTween.EaseType.easeOutExpo));
		print ("started");
		DisplayLevelFailedText ();
		if (failCount >= 2) {
			print ("DONE");
		}
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LF, LevelSelection.selectedLevel, 0);
		}


	}
	void CheckAdType(){
		if (GameManager.adType == 1) {
		} else {
			GameManager.adType = 0;
		}
	}

	public void NormalVideo(){
	}

	void ShowAd(){
	}

	void DisplayLevelFailedText(){
		// Integer Random.Range excludes the upper bound, so num is 0 to 3; 3 falls to the default
		// case, which repeats case 0 apart from a trailing space.
		num = Random.Range (0, 4);
		switch (num) {
		case 0:
			levelFailedTxt.text = "Battle Lost!";
			levelFailedTxt2.text = "Failing is simply the opportunity!\nto begin again.";
			break;
		case 1:
			levelFailedTxt.text = "Battle Lost!";
			levelFailedTxt1.text = "\nNever Give Up, Try Again!";
			break;
		case 2:
			// Case 2 sets only the third label; the other labels keep the text they already have
			// in the scene.
			levelFailedTxt3.text = "Never Give Up, Try Again!";
			break;
		default:
			levelFailedTxt.text = "Battle Lost! ";
			levelFailedTxt2.text = "Failing is simply the opportunity!\nto begin again.";
			break;
		}
	}
	
	public void OnNext(){
		// First rule: while gun 1 is still locked, two or more failures show the share-to-unlock
		// hint at any level.
		if (PlayerPrefs.GetString ("gunUnlocked1") != "unlocked" && failCount >= 2) {
			upgradeHelpObjects.SetActive (true);
			print (failCount);
			lfOjects.SetActive (false);
			iTween.MoveFrom(upgradeHelpObjects, iTween.Hash("y", 500, "time",0.8f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
			failCount = 0;
			upgradeTxt.text = "Share and unlock the weapon \nto clear the level.";
			return;
		}
		// Second rule, from level 4 on: if any of guns 2 to 5 is still locked, show a random
		// upgrade tip. Below level 4, or with all those guns unlocked, retry reloads at once.
		if (failCount >= 2 && LevelSelection.selectedLevel >= 4) {
			if (PlayerPrefs.GetString ("gunUnlocked2") != "unlocked" || PlayerPrefs.GetString ("gunUnlocked3") != "unlocked" || PlayerPrefs.GetString ("gunUnlocked4") != "unlocked" || PlayerPrefs.GetString ("gunUnlocked5") != "unlocked") {
				failCount = 0;
				lfOjects.SetActive (false);
				upgradeHelpObjects.SetActive (true);
				iTween.MoveFrom(upgradeHelpObjects, iTween.Hash("y", 500, "time",0.8f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
				SwitchText ();
				return;
			}
		} 
		LoadLoadedLevel ();
	}

	void SwitchText(){
		// Values run from 0 to 5; 0 takes the default text, and 1 and 4 give the same tip.
		randomNum = Random.Range (0, 6);
		switch (randomNum) {
		case 1:
			upgradeTxt.text = "Upgrade your gun for higher \ndamage and accuracy.";
			break;
		case 2:
			upgradeTxt.text = "Upgrade your gun \nto complete the level.";
			break;
		case 3:
			upgradeTxt.text = "It's very difficult to clear the level \nuntil the gun upgrade.";
			break;
		case 4:
			upgradeTxt.text = "Upgrade your gun for higher \ndamage and accuracy.";
			break;
		case 5:
			upgradeTxt.text = "Upgrade your gun \nto clear the level faster.";
			break;
		default:
			upgradeTxt.text = "You need to upgrade your \ngun for accurate shots.";
			break;
		}
	}

	public void LoadLoadedLevel(){
		// The scene name is "Level" plus the number, e.g. level 7 loads "Level7", by way of the
		// Loading scene.
		Loading.nextlevel = "Level"+LevelSelection.selectedLevel;
		Application.LoadLevel ("Loading");
	}

	public void LoadGunSelection () {
		Application.LoadLevel ("GunSelection");
	}

	void OnLoadHome(){
		Application.LoadLevel ("Menu");
	}

	public void LoadHome(){
		
		Invoke ("OnLoadHome", 0.3f);
	}

	public void MoreGames(){
		AdManager.instance.ShowMoreGames ();
	}
}
