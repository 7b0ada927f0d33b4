/*
 * Drives the screen shown after a lost mission. Each test opens LevelFailed through OpenFailed,
 * presses a button, and checks the objects, texts, scene and LevelFailed.failCount that follow.
 */
using UnityEngine;
using Xunit;

public class LevelFailedTests : ScreenTest {

	static LevelFailed OpenFailed () {
		LevelFailed screen = Open<LevelFailed> ("LevelFailed");
		// Blank objects start active, so the hint is switched off first; the retry test can then
		// see OnNext turn it on.
		screen.upgradeHelpObjects.SetActive (false);
		Engine.Run (0.1f);
		return screen;
	}

	[Fact]
	public void CountsTheFailureAndShowsAFailureText () {
		LevelFailed screen = OpenFailed ();
		Assert.Equal (1, LevelFailed.failCount);
		string shown = screen.levelFailedTxt.text + screen.levelFailedTxt1.text + screen.levelFailedTxt2.text + screen.levelFailedTxt3.text;
		Assert.Matches ("Battle Lost!|Never Give Up, Try Again!", shown);
	}

	[Fact]
	public void RetryShowsAHintOrLoadsTheMissionAgain () {
		LevelSelection.selectedLevel = 4;
		// ScreenTest resets failCount to 0 and opening adds one, so setting 1 here makes this the
		// second failure. Next then shows a hint and clears the count.
		LevelFailed.failCount = 1;
		LevelFailed screen = OpenFailed ();
		screen.OnNext ();
		Assert.True (screen.upgradeHelpObjects.activeSelf);
		Assert.False (screen.lfOjects.activeSelf);
		Assert.StartsWith ("Share and unlock", screen.upgradeTxt.text);
		Assert.Equal (0, LevelFailed.failCount);

		PlayerPrefs.SetString ("gunUnlocked1", "unlocked");
		LevelFailed.failCount = 1;
		screen = OpenFailed ();
		screen.OnNext ();
		Assert.True (screen.upgradeHelpObjects.activeSelf);
		Assert.Contains ("gun", screen.upgradeTxt.text);
		Assert.Equal (0, LevelFailed.failCount);

		// For mission 3, Next loads Level3 through the Loading scene instead.
		LevelSelection.selectedLevel = 3;
		LevelFailed.failCount = 1;
		OpenFailed ().OnNext ();
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Equal ("Level3", Loading.nextlevel);
	}

	[Fact]
	public void UpgradeHomeAndMoreGamesLeaveTheFailedScreen () {
		OpenFailed ().LoadGunSelection ();
		Assert.Equal ("GunSelection", Application.loadedLevelName);
		LevelFailed screen = OpenFailed ();
		screen.LoadHome ();
		Assert.Equal ("LevelFailed", Application.loadedLevelName);
		Engine.Run (0.5f);
		Assert.Equal ("Menu", Application.loadedLevelName);
		screen.MoreGames ();
		Assert.Contains ("ads: more games", Printed);
	}
}
