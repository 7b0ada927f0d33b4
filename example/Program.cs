// Does the engine's part for one screen: loads its scene, sets what gameplay or the save would
// hold, starts the screen, presses its buttons and prints what it shows.
// dotnet run --project example -- SCREEN [name=value ...] [BUTTON ...]
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

class Program {
	/// <summary>
	/// Maps each screen argument to the scene it loads. The argument is also the class name that is
	/// looked up below.
	/// </summary>
	static readonly Dictionary<string, string> scenes = new Dictionary<string, string> {
		{ "LevelSelection", "LevelSelection" }, { "LoadCurrentLevel", "LevelSelection" }, { "LoadCurrentGun", "GunSelection" },
		{ "Loading", "Loading" }, { "LevelComplete", "LevelCompleted" }, { "LevelFailed", "LevelFailed" }
	};

	static int Main (string[] args) {
		if (args.Length == 0 || !scenes.ContainsKey (args [0])) {
			Console.Error.WriteLine ("usage: SCREEN [name=value ...] [BUTTON ...], SCREEN one of " + string.Join (", ", scenes.Keys));
			return 2;
		}
		// The scene loads first because loading unloads every object made before it. The ad
		// service, the fade object and the screen are therefore added after it.
		Application.LoadLevel (scenes [args [0]]);
		new GameObject ("AdManager").AddComponent<AdManager> ();
		GameObject bgFade = new GameObject ("BgFadeObj");
		bgFade.AddComponent<Image> ();
		bgFade.AddComponent<BgFade> ();
		Type type = typeof (LevelSelection).Assembly.GetType (args [0]);
		// AddComponent fills the screen's object fields with blanks at once, while Awake and Start
		// wait for the first frame. So any values set below are in place when those run.
		Component screen = new GameObject (args [0]).AddComponent (type);

		List<string> buttons = new List<string> ();
		for (int i = 1; i < args.Length; i++) {
			// An argument with '=' sets a value. For example, Minutes=2 sets Timer.Minutes when
			// the screen has no Minutes field, and coins=5 with no such field anywhere saves key
			// coins as the int 5. Any other argument is a button.
			int split = args [i].IndexOf ('=');
			if (split < 0) {
				buttons.Add (args [i]);
			} else {
				Set (screen, args [i].Substring (0, split), args [i].Substring (split + 1));
			}
		}

		// Each Run (3) plays 60 frames of 0.05 s, so steps delayed by up to 3 s finish before the
		// next button is pressed.
		Engine.Run (3);
		foreach (string button in buttons) {
			type.GetMethod (button).Invoke (screen, null);
			Engine.Run (3);
		}
		Show (screen);
		return 0;
	}

	static void Set (Component screen, string name, string text) {
		object value = int.TryParse (text, out int number) ? number : text;
		FieldInfo field = screen.GetType ().GetField (name);
		Type[] holders = { typeof (GameManager), typeof (Timer), typeof (LevelSelection), typeof (Loading), typeof (LevelFailed) };
		foreach (Type holder in holders) {
			// The ?? keeps the first hit: the screen's own public field wins, then each holder in
			// turn, by public static fields only.
			field = field ?? holder.GetField (name, BindingFlags.Public | BindingFlags.Static);
		}
		if (field != null) {
			// A static field takes a null target. The value's type must fit the field or SetValue
			// throws.
			field.SetValue (field.IsStatic ? null : screen, value);
		} else if (value is int) {
			PlayerPrefs.SetInt (name, number);
		} else {
			PlayerPrefs.SetString (name, text);
		}
	}

	static void Show (Component screen) {
		foreach (FieldInfo field in screen.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue (screen);
			if (value is Text text) {
				Console.WriteLine (field.Name + ": " + text.text);
			} else if (value is GameObject go) {
				// Every blank object carries an Image, so alpha can be read. It is printed only
				// when below 1.
				float alpha = go.GetComponent<Image> ().color.a;
				Console.WriteLine (field.Name + ": " + (go.activeSelf ? "on" : "off") + (alpha < 1 ? " alpha " + alpha : ""));
			} else if (value is GameObject[] all) {
				string on = "";
				for (int i = 0; i < all.Length; i++) {
					// For example, stars with 0 and 2 on prints "stars on: 0 2".
					on += all [i].activeSelf ? " " + i : "";
				}
				Console.WriteLine (field.Name + " on:" + on);
			} else if (value is Image image) {
				Console.WriteLine (field.Name + ": fill " + image.fillAmount);
			}
		}
		foreach (KeyValuePair<string, object> key in PlayerPrefs.All) {
			Console.WriteLine (key.Key + " = " + key.Value);
		}
	}
}
