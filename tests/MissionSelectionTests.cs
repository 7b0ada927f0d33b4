/*
 * Drives the mission list, the per-mission buttons, the gun cards and the loading bar. Each test
 * seeds saved keys, opens a scene through Open, sets fields where needed, runs frames, and checks
 * titles, objects, saved keys and the scene that loads. Fields set between Open and Engine.Run are
 * seen by Awake and Start, which run only on the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionSelectionTests : ScreenTest {

	[Fact]
	public void MissionScreenOpensOnTheHighestUnlockedMission () {
		PlayerPrefs.SetInt ("totalMoney", 750);
		LevelSelection screen = Open<LevelSelection> ("LevelSelection");
		// The popup is put off its end point so the test can tell whether it was moved to y 0.
		screen.claimRewardPopUp.transform.position = new Vector3 (0, 900, 0);
		Engine.Run (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockLevels"));
		Assert.Equal ("Mission 1", screen.missionTitleText.text);
		Assert.Equal ("750", screen.totalCoinsTxt.text);
		Assert.Equal (0, screen.claimRewardPopUp.transform.position.y);
		Assert.True (TutorialCompleteClaim.claimPopUpIshowing);
		screen.NextClick ();
		// With one mission unlocked, Next shows mission 2, whose select button is expected dimmed
		// to alpha 0.3.
		Assert.Equal (0.3f, screen.selectButton.GetComponent<Image> ().color.a);

		PlayerPrefs.SetInt ("unlockLevels", 3);
		PlayerPrefs.SetInt ("rewardClaimed", 1);
		TutorialCompleteClaim.claimPopUpIshowing = false;
		screen = Open<LevelSelection> ("LevelSelection");
		screen.claimRewardPopUp.transform.position = new Vector3 (0, 900, 0);
		Engine.Run (1);
		Assert.Equal ("Mission 3", screen.missionTitleText.text);
		Assert.True (screen.allLvlImgs [2].activeSelf);
		Assert.False (screen.allLvlImgs [0].activeSelf);
		Assert.Equal (1, screen.selectButton.GetComponent<Image> ().color.a);
		// With rewardClaimed at 1, the popup stays where it was put and the flag stays false.
		Assert.Equal (900, screen.claimRewardPopUp.transform.position.y);
		Assert.False (TutorialCompleteClaim.claimPopUpIshowing);
		Assert.False (screen.allLockImgs [2].activeSelf);
		Assert.True (screen.allLockImgs [3].activeSelf);

		PlayerPrefs.SetInt ("unlockLevels", 16);
		PlayerPrefs.SetInt ("selectedLevel", 15);
		screen = Open<LevelSelection> ("LevelSelection");
		// Leaves 15 of the 20 blank locks, so 14 is the last index; with 16 unlocked it is
		// expected off.
		System.Array.Resize (ref screen.allLockImgs, 15);
		Engine.Run (1);
		Assert.False (screen.allLockImgs [14].activeSelf);
	}

	[Fact]
	public void NextAndPrevStopAtTheFirstAndTheFifteenthMission () {
		LevelSelection screen = Open<LevelSelection> ("LevelSelection");
		Engine.Run (1);
		screen.PrevClick ();
		Assert.Equal ("Mission 1", screen.missionTitleText.text);
		for (int i = 0; i < 20; i++) {
			screen.NextClick ();
		}
		Assert.Equal ("Mission 15", screen.missionTitleText.text);
		screen.PrevClick ();
		Assert.Equal ("Mission 14", screen.missionTitleText.text);
	}

	[Fact]
	public void SelectLoadsGunSelectionOnlyForAnUnlockedMission () {
		PlayerPrefs.SetInt ("unlockLevels", 2);
		LevelSelection screen = Open<LevelSelection> ("LevelSelection");
		Engine.Run (1);
		// The screen opens on mission 2. Next moves to locked mission 3, where LoadLvl loads
		// nothing and saves no selectedLevel.
		screen.NextClick ();
		screen.LoadLvl ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (0, PlayerPrefs.GetInt ("selectedLevel"));
		screen.PrevClick ();
		screen.LoadLvl ();
		Assert.Equal ("GunSelection", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedLevel"));
	}

	[Fact]
	public void TheSelectedMissionIsTheOneThatTheResultScreenPays () {
		PlayerPrefs.SetInt ("unlockLevels", 3);
		Open<LevelSelection> ("LevelSelection");
		Engine.Run (1);
		// LoadLvl saves mission 3 and loads GunSelection, which unloads this screen. Only statics
		// and saved keys carry the choice to the result screen, whose payment and stars are then
		// checked with no gameplay values set.
		LevelSelection._instance.LoadLvl ();
		Open<LevelComplete> ("LevelCompleted");
		Engine.Run (1);
		Assert.Equal (2000, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal (2, PlayerPrefs.GetInt ("level3stars"));
	}

	[Fact]
	public void LevelButtonShowsItsLockAboveTheUnlockedCountAndLoadsGunSelection () {
		PlayerPrefs.SetInt ("unlockLevels", 2);
		LoadCurrentLevel unlocked = Open<LoadCurrentLevel> ("LevelSelection");
		// Set before the first frame so the button's Awake and Start see it; the button made next
		// gets 3, above unlockLevels 2.
		unlocked.currentLevel = 2;
		LoadCurrentLevel locked = new GameObject ("Level3").AddComponent<LoadCurrentLevel> ();
		locked.currentLevel = 3;
		Engine.Run (1);
		Assert.False (unlocked.lockImage.activeSelf);
		Assert.True (locked.lockImage.activeSelf);
		unlocked.LoadLevel ();
		Assert.Equal (2, LevelSelection.selectedLevel);
		// The fade turns the screen black at once, while GunSelection loads between 0.25 and 0.35
		// s later.
		Assert.Equal (new Color (0, 0, 0, 1), GameObject.Find ("BgFadeObj").GetComponent<Image> ().color);
		Engine.Run (0.25f);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Engine.Run (0.1f);
		Assert.Equal ("GunSelection", Application.loadedLevelName);
	}

	[Fact]
	public void GunCardReadsBuyEquipOrEquiped () {
		LoadCurrentGun first = Open<LoadCurrentGun> ("GunSelection");
		first.gunIndx = 1;
		LoadCurrentGun gun = new GameObject ("Gun2").AddComponent<LoadCurrentGun> ();
		gun.gunIndx = 2;
		Engine.Run (0.1f);
		// The first card is expected to leave its text unset, keeping the blank Text's null.
		Assert.Null (first.equipText.text);
		Assert.Equal ("BUY", gun.equipText.text);
		Assert.False (gun.dummy.activeSelf);
		PlayerPrefs.SetString ("gunUnlocked2", "unlocked");
		Engine.Run (0.1f);
		Assert.Equal ("Equip", gun.equipText.text);
		Assert.True (gun.dummy.activeSelf);
		Assert.False (gun.fbshare.activeSelf);
		PlayerPrefs.SetInt ("currentGunSelected", 2);
		Engine.Run (0.1f);
		Assert.Equal ("Equiped", gun.equipText.text);
	}

	[Fact]
	public void LoadingFillsTheBarAndLoadsTheNextLevelOrTheMenu () {
		Open<Loading> ("Loading");
		// With nextlevel left null the loader ends in Menu; with Level3 it ends there, its bar
		// full and its text at 100%.
		Engine.Run (2);
		Assert.Equal ("Menu", Application.loadedLevelName);
		Loading.nextlevel = "Level3";
		Loading screen = Open<Loading> ("Loading");
		Engine.Run (2);
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.Equal (1, screen.fillBar.fillAmount);
		Assert.Equal ("LOADING 100%", screen.progressTxt.text);
	}
}
