/*
 * Gives each test a wiped save, reset statics, captured console output, and a screen opened the
 * same way Program opens one. xunit builds a new instance per test, so the constructor runs before
 * each test and Dispose restores the console after it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new save and opens its screen as the host does.
/// </summary>
public abstract class ScreenTest : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter ();

	protected ScreenTest () {
		// Statics and saved keys outlive scene loads, so without this each test would see the
		// values left by the one before.
		PlayerPrefs.DeleteAll ();
		GameManager.enemiesKilled = GameManager.headShot = GameManager.levelReward = GameManager.adType = 0;
		Timer.Minutes = Timer.Seconds = 0;
		LevelSelection.selectedLevel = 0;
		Loading.nextlevel = null;
		LevelFailed.failCount = 0;
		MainMenu.fromChallengeMode = false;
		TutorialCompleteClaim.claimPopUpIshowing = false;
		Console.SetOut (printed);
	}

	public void Dispose () {
		Console.SetOut (console);
	}

	protected string Printed {
		get { return printed.ToString (); }
	}

	protected static T Open<T> (string scene) where T : Component {
		Application.LoadLevel (scene);
		new GameObject ("AdManager").AddComponent<AdManager> ();
		GameObject bgFade = new GameObject ("BgFadeObj");
		// Image goes on before BgFade because FadeOut reads it.
		bgFade.AddComponent<Image> ();
		bgFade.AddComponent<BgFade> ();
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}
}
