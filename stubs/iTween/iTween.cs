// Stand-in for iTween (an Asset Store package, not on any registry here): the end value is set at
// once, then the oncomplete message is sent.
using System;
using System.Collections;
using UnityEngine;

public static class iTween {
	public static void RotateTo(GameObject target, Vector3 rotation, float time) {
		target.transform.rotation = Quaternion.Euler(rotation);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		target.transform.localScale = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));
		if (args.Contains("oncomplete")) {
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
