// Stand-in for the game's ad service: it shows no ads and prints what it was asked. A reward
// video counts as watched.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour {
	public enum PageType {
		LC,
		LF,
		LvlSelection
	}

	public static AdManager instance;

	void Awake () {
		instance = this;
	}

	public void RunActions (PageType page, int level, int score) {
		print ("ads: " + page + " level " + level + " score " + score);
	}

	public void ShowMoreGames () {
		print ("ads: more games");
	}

	public void ShowToast (string text) {
		print ("toast: " + text);
	}

	public void ShowRewardVideoWithCallback (Action<bool> callback) {
		callback (true);
	}
}
