/*
 * Drives the result screen after a won mission. Each test sets the statics that gameplay would
 * leave (selected mission, kills, head shots, reward, play time) and some saved keys, opens
 * LevelCompleted through OpenComplete, runs frames, and checks texts, objects and saved keys.
 * ScreenTest wipes all of these before each test, so anything not set here starts at 0, null or
 * false. Saved keys are not wiped between two openings inside one test, which lets a test check
 * that something happens only once.
 */
using UnityEngine;
using Xunit;

public class LevelCompleteTests : ScreenTest {

	/// <summary>
	/// Run (0.1) rounds to two 0.05 s frames, and the first calls Awake and Start. So the screen
	/// has written its texts and paid before the caller reads them.
	/// </summary>
	static LevelComplete OpenComplete () {
		LevelComplete screen = Open<LevelComplete> ("LevelCompleted");
		Engine.Run (0.1f);
		return screen;
	}

	[Fact]
	public void ShowsTheResultsAndPaysTheReward () {
		LevelSelection.selectedLevel = 2;
		GameManager.enemiesKilled = 5;
		GameManager.headShot = 1;
		GameManager.levelReward = 300;
		Timer.Minutes = 2;
		Timer.Seconds = 7;
		PlayerPrefs.SetInt ("totalMoney", 100);
		LevelComplete screen = OpenComplete ();
		Assert.Equal ("5", screen.enemiesKilledTxt.text);
		Assert.Equal ("1", screen.headShotsTxt.text);
		Assert.Equal ("2:07", screen.timeTxt.text);
		Assert.Equal ("1300", screen.rewardTxt.text);
		// The 100 saved before plus the 1300 shown gives the 1400 that is both shown and saved;
		// totalScore, starting at 0, gets the 1300 alone.
		Assert.Equal ("1400", screen.totalMoneyTxt.text);
		Assert.Equal (1400, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal (1300, PlayerPrefs.GetInt ("totalScore"));
	}

	[Fact]
	public void StarsShowOneByOneAndOnlyRaiseTheSavedBest () {
		LevelSelection.selectedLevel = 2;
		GameManager.headShot = 1;
		Timer.Minutes = 2;
		LevelComplete screen = OpenComplete ();
		// Stars appear one at a time: after one more second only the first is on. After two more
		// the third is on and the fourth stays off.
		Engine.Run (1);
		Assert.True (screen.stars [0].activeSelf);
		Assert.False (screen.stars [1].activeSelf);
		Engine.Run (2);
		Assert.True (screen.stars [2].activeSelf);
		Assert.False (screen.stars [3].activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("level2stars"));

		// A worse run on the same mission shows one star, yet level2stars keeps the 3 saved above.
		GameManager.headShot = 0;
		Timer.Minutes = 5;
		screen = OpenComplete ();
		Engine.Run (3);
		Assert.True (screen.stars [0].activeSelf);
		Assert.False (screen.stars [1].activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("level2stars"));
	}

	[Fact]
	public void ChallengePopupShowsOnceAtSixteenUnlockedMissions () {
		// Sixteen unlocked missions bring up the popup in place of the results and set
		// MainMenu.fromChallengeMode.
		PlayerPrefs.SetInt ("unlockLevels", 16);
		LevelComplete screen = OpenComplete ();
		Assert.True (screen.challengeModePopUp.activeSelf);
		Assert.False (screen.levelCompleteObjects.activeSelf);
		Assert.True (MainMenu.fromChallengeMode);
		screen.ContinueFromChallengePopUp ();
		Engine.Run (0.5f);
		Assert.Equal ("Menu", Application.loadedLevelName);

		// Nothing is wiped between the openings, so the second one, still at 16, shows the results
		// and no popup.
		screen = OpenComplete ();
		Assert.False (screen.challengeModePopUp.activeSelf);
		Assert.True (screen.levelCompleteObjects.activeSelf);
	}

	[Fact]
	public void NextGoesThroughTheTutorialOrTheRatePopupToMissionSelection () {
		// With playedTutorial unset, Next is expected to go through the Loading scene toward
		// TutorialHelp2.
		OpenComplete ().OnNext ();
		Engine.Run (0.5f);
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Equal ("TutorialHelp2", Loading.nextlevel);

		PlayerPrefs.SetInt ("playedTutorial", 1);
		PlayerPrefs.SetInt ("unlockLevels", 5);
		LevelComplete screen = OpenComplete ();
		// The blank rate popup starts active, so it is switched off to let the test see OnNext
		// turn it on. This Next stays in LevelCompleted.
		screen.rateobj.SetActive (false);
		screen.OnNext ();
		Engine.Run (0.5f);
		Assert.Equal ("LevelCompleted", Application.loadedLevelName);
		Assert.True (screen.rateobj.activeSelf);
		Assert.False (screen.lcmainobj.activeSelf);
		screen.Rateus ();
		Assert.Contains ("open url: market://details?id=com.example.airshooter", Printed);
		screen.OnNext ();
		Engine.Run (0.5f);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);

		// RateClose loads LevelSelection at once, without running frames.
		OpenComplete ().RateClose ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void DoubleRewardIsPaidOnlyInTheLevelCompletedScene () {
		LevelSelection.selectedLevel = 2;
		GameManager.levelReward = 300;
		LevelComplete screen = OpenComplete ();
		screen.Claim2Xreward ();
		// The two totals differ by 1600, the amount each claim is expected to add.
		Assert.Equal (2900, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Equal ("2900", screen.totalMoneyTxt.text);
		screen.ClaimText ();
		Assert.Equal (4500, PlayerPrefs.GetInt ("totalMoney"));
		Assert.Contains ("toast: 2X Reward Successful.", Printed);
		// After Menu loads, the scene name is no longer LevelCompleted, and neither call may
		// change the total.
		Application.LoadLevel ("Menu");
		screen.Claim2Xreward ();
		screen.ClaimText ();
		Assert.Equal (4500, PlayerPrefs.GetInt ("totalMoney"));
	}

	[Fact]
	public void HomeGoesToTheMenuAndMoreGamesOpensTheStore () {
		LevelComplete screen = OpenComplete ();
		screen.LoadHome ();
		// The menu is expected to load only once frames run, not at the call.
		Assert.Equal ("LevelCompleted", Application.loadedLevelName);
		Engine.Run (0.5f);
		Assert.Equal ("Menu", Application.loadedLevelName);
		screen.MoreGames ();
		Assert.Contains ("open url: market://search?q=pub:Sample Studio", Printed);
	}

	/// <summary>
	/// Each row is mission, kills, head shots, minutes and the stars expected under key "level" +
	/// mission + "stars". For example, the first row reads level1stars.
	/// </summary>
	[Theory]
	[InlineData (1, 5, 0, 1, 3)]
	[InlineData (1, 4, 9, 2, 1)]
	[InlineData (2, 9, 0, 2, 2)]
	[InlineData (21, 5, 10, 0, 0)]
	public void StarRulesFollowTheMissionsTargets (int mission, int kills, int headShots, int minutes, int stars) {
		LevelSelection.selectedLevel = mission;
		GameManager.enemiesKilled = kills;
		GameManager.headShot = headShots;
		Timer.Minutes = minutes;
		OpenComplete ();
		Assert.Equal (stars, PlayerPrefs.GetInt ("level" + mission + "stars"));
	}

	[Theory]
	[InlineData (1, 0)]
	[InlineData (20, 9500)]
	[InlineData (21, 10000)]
	[InlineData (22, 0)]
	public void RewardTableIsReadAtTheMissionBefore (int mission, int reward) {
		// levelReward stays at the 0 set by ScreenTest here.
		LevelSelection.selectedLevel = mission;
		Assert.Equal (reward.ToString (), OpenComplete ().rewardTxt.text);
	}
}
