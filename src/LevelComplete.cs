/*
 * Runs the level-complete screen once when the scene starts. It works out this level's bonus and
 * star count, credits the money to saved preferences, fills the result texts, animates the panel
 * and buttons in, and reveals the stars one by one in a coroutine. Start is the only entry point,
 * and its order matters: the bonus and isLevelCompleted must be set before the texts and the star
 * check read them. The public methods are button handlers. They change scenes after a short delay,
 * add a doubled reward, or show and close the rating popup, and they share rewardForLevel and the
 * RateClicked preference with Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelComplete : MonoBehaviour {
	public GameObject rateobj;
	public GameObject lcmainobj;
	public Text rate1;
	public Text rate2;

	/// <summary>
	/// Result labels filled once in Start; totalMoneyTxt is refreshed again whenever a doubled
	/// reward is credited.
	/// </summary>
	public Text enemiesKilledTxt,timeTxt,headShotsTxt,rewardTxt,totalMoneyTxt;
	public GameObject frame,homeBtn,nextBtn,mgBtn,shareBtn,claimBtn;
	/// <summary>
	/// ShowStar indexes both arrays from 0 to 2, so each needs at least three entries.
	/// </summary>
	public GameObject[] stars,particles;
	public AudioClip starSound;

	public GameObject freeGiftPopup;

	/// <summary>
	/// starsAchieved ends up between 0 and 3 from CheckTotalStars; rewardForLevel stays 0 when
	/// CurrentLevelReward matches no case.
	/// </summary>
	int starsAchieved, rewardForLevel;
	/// <summary>
	/// Assigned in Start, so it points at the latest screen opened.
	/// </summary>
	public static LevelComplete _instance;

	public GameObject challengeModePopUp;
	public GameObject levelCompleteObjects;

	/// <summary>
	/// Must be true before CheckTotalStars runs, because that is what grants the first star.
	/// </summary>
	bool isLevelCompleted;

	void Start () 
	{
		_instance = this;
		challengeModePopUp.SetActive (false);

		// One-time setup keyed on the "tttt" preference: the first time this screen opens,
		// RateClicked is set to 0 so the rating popup can appear later.
		if (PlayerPrefs.GetInt ("tttt") <= 0) {
			PlayerPrefs.SetInt ("RateClicked", 0);
			PlayerPrefs.SetInt ("tttt", 1);
		} 

		// The bonus has to be known before it is added to the reward text and the saved money
		// below.
		CurrentLevelReward ();
		isLevelCompleted = true;

		enemiesKilledTxt.text = GameManager.enemiesKilled.ToString ();
		headShotsTxt.text = GameManager.headShot.ToString ();
		AssignTotalTime ();

		// The shown reward is the gameplay reward plus the level bonus, e.g. 250 + 3000 shows
		// "3250".
		rewardTxt.text = (GameManager.levelReward + rewardForLevel).ToString ();
		print ("reward for level " + rewardForLevel);

		// Money is credited as soon as the screen opens, before any button is pressed.
		PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + GameManager.levelReward + rewardForLevel);
		totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();


		// The saved best only ever rises: a saved 3 stays 3 after a 2-star run, while a saved 1
		// becomes 2.
		CheckTotalStars ();
		if (PlayerPrefs.GetInt ("level" + LevelSelection.selectedLevel + "stars") < starsAchieved) {
			PlayerPrefs.SetInt ("level" + LevelSelection.selectedLevel + "stars", starsAchieved);
		}

		// Stars start hidden so ShowStar can reveal the earned ones in order.
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (false);
		}

		// Each MoveFrom starts a button 70 units lower and slides it into its placed position;
		// delays 0.1 s apart make the buttons arrive one after another.
		iTween.ScaleFrom(frame, iTween.Hash("x", 2.5, "y", 2.5, "time", 1f, "delay", 0f, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(claimBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(homeBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(nextBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.2, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(mgBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.3, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveFrom(shareBtn, iTween.Hash("y", -70, "time",0.8f, "delay", 0.4, "easetype", iTween.EaseType.easeOutExpo));

		// totalScore grows by the same amount as the money and is the value handed to the ad
		// manager for this page.
		PlayerPrefs.SetInt ("totalScore", PlayerPrefs.GetInt ("totalScore") + GameManager.levelReward + rewardForLevel);
		// The ad call is skipped when no AdManager instance exists.
		if (AdManager.instance) {
			print ("call add in level "+ LevelSelection.selectedLevel);
			AdManager.instance.RunActions (AdManager.PageType.LC, LevelSelection.selectedLevel, PlayerPrefs.GetInt ("totalScore", 0));
		}

		// Incrementing and then checking makes adType alternate: from 0 it becomes 1 and is kept,
		// from 1 it becomes 2 and CheckAdType resets it to 0.
		GameManager.adType++;
		CheckAdType ();
		// Started by its name as a string, so renaming ShowStar breaks this call without a compile
		// error.
		StartCoroutine ("ShowStar");

		print ("unlockedLevels" + PlayerPrefs.GetInt ("unlockLevels"));
		print(PlayerPrefs.GetString("isChallengedUnlocked"));
		// Once exactly 16 levels are unlocked, the challenge popup replaces the results panel one
		// time only, because the saved flag is then "true".
		if (PlayerPrefs.GetInt ("unlockLevels") == 16 && PlayerPrefs.GetString("isChallengedUnlocked") != "true") {
			PlayerPrefs.SetString ("isChallengedUnlocked", "true");
			challengeModePopUp.SetActive (true);
			levelCompleteObjects.SetActive (false);
			MainMenu.fromChallengeMode = true;
		}
	}

	/// <summary>
	/// Leaves the challenge popup for the menu through the same 0.3 s delayed load as the home
	/// button.
	/// </summary>
	public void ContinueFromChallengePopUp(){
		
		LoadHome ();
	}

	void CheckAdType(){
		if (GameManager.adType == 1) {
			print ("+++ show normal ad here");
		} else {
			print ("+++ show unity ad now");
			GameManager.adType = 0;
		}
	}

	public void NormalVideo(){
	}

	void ShowAd(){
	}

	/// <summary>
	/// Pads single-digit seconds with a zero: 2 minutes 7 seconds shows "2:07", and 2 minutes 15
	/// shows "2:15".
	/// </summary>
	void AssignTotalTime(){
		
		if (Timer.Seconds < 10) {
			timeTxt.text = Timer.Minutes+":0"+Timer.Seconds;
		}
		if (Timer.Seconds >= 10) {
			timeTxt.text = Timer.Minutes+":"+Timer.Seconds;
		}
	}

	/// <summary>
	/// Each level from 1 to 20 gives one star for finishing, one for reaching a kill target and one
	/// for staying within a time limit. The time limit compares whole minutes only, so 1:59 still
	/// passes a limit of 1. Level 1 counts enemies killed and the other levels count headshots. Any
	/// other level matches no case, so starsAchieved stays 0 and nothing is saved or shown.
	/// </summary>
	void CheckTotalStars(){
		switch (LevelSelection.selectedLevel) {
		case 1:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.enemiesKilled >= 5) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 1) {
				starsAchieved += 1;
			}
			break;
		case 2:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 1) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 2) {
				starsAchieved += 1;
			}
			break;
		case 3:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 2) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		// Example: 5 headshots in 2:40 meets both targets for 3 stars, while 3 headshots in 3:05
		// meets neither and leaves 1.
		case 4:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 4) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 2) {
				starsAchieved += 1;
			}
			break;
		case 5:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 6) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 2) {
				starsAchieved += 1;
			}
			break;
		case 6:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 8) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 7:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 4) {
				starsAchieved += 1;
			}
			break;
		case 8:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 8) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 9:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 10:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 11:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 12:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 13:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 14:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 15:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 16:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 17:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 18:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 19:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		case 20:
			if (isLevelCompleted) {
				starsAchieved = 1;
			}
			if (GameManager.headShot >= 10) {
				starsAchieved += 1;
			}
			if (Timer.Minutes <= 3) {
				starsAchieved += 1;
			}
			break;
		}
	}

	/// <summary>
	/// Each earned star plays a sound, scales in and starts its particle effect 0.2 s later. With 3
	/// stars they appear at 1.0 s, 1.6 s and 2.2 s. The 0.4 s waits between stars run whether or
	/// not a star is earned.
	/// </summary>
	IEnumerator ShowStar(){
		
		yield return new WaitForSeconds (1);
		if (starsAchieved >= 1) {
			AudioSource.PlayClipAtPoint (starSound, transform.position);
			stars [0].SetActive (true);
			iTween.ScaleFrom(stars[0], iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
			// Only the first and third stars also rotate in, from +20 and -20 degrees about z; the
			// middle star only scales.
			iTween.RotateFrom(stars[0], iTween.Hash("z", 20, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds (0.2f);
			particles [0].SetActive (true);
		}
		yield return new WaitForSeconds (0.4f);
		if (starsAchieved >= 2) {
			AudioSource.PlayClipAtPoint (starSound, transform.position);
			stars [1].SetActive (true);
			iTween.ScaleFrom(stars[1], iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds (0.2f);
			particles [1].SetActive (true);
		}
		yield return new WaitForSeconds (0.4f);
		if (starsAchieved >= 3) {
			AudioSource.PlayClipAtPoint (starSound, transform.position);
			stars [2].SetActive (true);
			iTween.ScaleFrom(stars[2], iTween.Hash("x", 4.5, "y", 4.5, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
			iTween.RotateFrom(stars[2], iTween.Hash("z", -20, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));
			yield return new WaitForSeconds (0.2f);
			particles [2].SetActive (true);
		}
	}

	/// <summary>
	/// Requires an object named BgFadeObj with a BgFade component in the scene, since Find returns
	/// null otherwise.
	/// </summary>
	void FadeOutBg(){
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
	}

	void LoadOnNext(){
		
		// Until the tutorial is marked as played, Next goes through the Loading scene to the
		// second tutorial scene instead.
		if (PlayerPrefs.GetInt ("playedTutorial") == 0) {
			Loading.nextlevel = "TutorialHelp2";
			Application.LoadLevel ("Loading");
			return;
		}
				
		// At 5, 10, 15 or 19 unlocked levels, a player who has not pressed rate gets the rating
		// popup instead of a scene change; RateClose then continues to level selection.
		if((PlayerPrefs.GetInt ("unlockLevels") == 5 || PlayerPrefs.GetInt ("unlockLevels") == 10 || PlayerPrefs.GetInt ("unlockLevels") == 15 || PlayerPrefs.GetInt ("unlockLevels") == 19)) {
			if (PlayerPrefs.GetInt ("RateClicked") == 0) {
				ShowRatePopup ();
				return;
			}
		}
		Application.LoadLevel ("LevelSelection");
	}

	/// <summary>
	/// Invoke calls LoadOnNext by its name after 0.3 s, so that method must keep its name.
	/// </summary>
	public void OnNext(){
		Invoke ("LoadOnNext", 0.3f);
	}

	/// <summary>
	/// Adds twice the gameplay reward plus the bonus on top of what Start already credited. With a
	/// reward of 200 and a bonus of 3000, Start adds 3200 and this adds 3400 more. It acts only in
	/// the scene named LevelCompleted.
	/// </summary>
	public void ClaimText(){
		if (Application.loadedLevelName == "LevelCompleted") {
			print ("give 2x reward");
			PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + GameManager.levelReward*2 + rewardForLevel);
			totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			AdManager.instance.ShowToast ("2X Reward Successful.");
		}
	}

	/// <summary>
	/// Gives the same credit as ClaimText, but only after the reward video callback reports true; a
	/// false result changes nothing.
	/// </summary>
	public void Claim2Xreward(){
		Debug.Log ("---- MenuWatchVideo Click");
		AdManager.instance.ShowRewardVideoWithCallback (delegate(bool result) {
			if (result) {
				if (Application.loadedLevelName == "LevelCompleted") {
					print ("give 2x reward");
					PlayerPrefs.SetInt ("totalMoney", PlayerPrefs.GetInt ("totalMoney") + GameManager.levelReward * 2 + rewardForLevel);
					totalMoneyTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
				}
			}
		});
	}

	void OnLoadHome(){
		Application.LoadLevel ("Menu");
	}

	public void LoadHome(){
		Invoke ("OnLoadHome", 0.3f);
	}
		

	/// <summary>
	/// Looks the bonus up by level number minus one: level 2 gets 1000, level 5 gets 4000 and level
	/// 21 gets 10000. Level 1 maps to 0, which has no case, so its bonus stays 0.
	/// </summary>
	void CurrentLevelReward(){
		switch (LevelSelection.selectedLevel-1) {
		case 1:
			rewardForLevel = 1000;
			break;
		case 2:
			rewardForLevel = 2000;
			break;
		case 3:
			rewardForLevel = 3000;
			break;
		case 4:
			rewardForLevel = 4000;
			break;
		case 5:
			rewardForLevel = 4500;
			break;
		case 6:
			rewardForLevel = 4800;
			break;
		case 7:
			rewardForLevel = 5000;
			break;
		case 8:
			rewardForLevel = 5500;
			break;
		case 9:
			rewardForLevel = 6000;
			break;
		case 10:
			rewardForLevel = 6500;
			break;
		case 11:
			rewardForLevel = 7000;
			break;
		case 12:
			rewardForLevel = 7500;
			break;
		case 13:
			rewardForLevel = 7800;
			break;
		case 14:
			rewardForLevel = 8000;
			break;
		case 15:
			rewardForLevel = 8200;
			break;
		case 16:
			rewardForLevel = 8500;
			break;
		case 17:
			rewardForLevel = 9000;
			break;
		case 18:
			rewardForLevel = 9200;
			break;
		case 19:
			rewardForLevel = 9500;
			break;
		case 20:
			rewardForLevel = 10000;
			break;
		}
	}

	/// <summary>
	/// Opens the store's publisher search through the device's store link handler.
	/// </summary>
	public void MoreGames(){
		Application.OpenURL ("market://search?q=pub:Sample Studio");
	}
			

	//RateUs control
	public void Rateus(){
		// Setting RateClicked to 1 keeps LoadOnNext from showing the rating popup again.
		PlayerPrefs.SetInt("RateClicked",1);
		Application.OpenURL ("market://details?id=com.example.airshooter");
	}
	/// <summary>
	/// Swaps the results panel for the rating panel; the scene stays loaded until RateClose.
	/// </summary>
	void ShowRatePopup(){
		lcmainobj.SetActive (false);
		rateobj.SetActive (true);
	}
	public void RateClose(){
		Application.LoadLevel("LevelSelection");
	}
}
