// Stand-in for the iTween animation plugin. With no renderer each tween takes its end state at
// once: MoveTo sets the x, y or z that it is given; a From tween ends where the layout put the
// object, so it leaves the object there.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType {
		easeOutExpo
	}

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Vector3 position = target.transform.position;
		if (args.ContainsKey ("x")) {
			position.x = Convert.ToSingle (args ["x"]);
		}
		if (args.ContainsKey ("y")) {
			position.y = Convert.ToSingle (args ["y"]);
		}
		if (args.ContainsKey ("z")) {
			position.z = Convert.ToSingle (args ["z"]);
		}
		target.transform.position = position;
	}

	public static void MoveFrom (GameObject target, Hashtable args) {
	}

	public static void ScaleFrom (GameObject target, Hashtable args) {
	}

	public static void RotateFrom (GameObject target, Hashtable args) {
	}
}
