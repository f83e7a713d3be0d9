// Stand-in for iTween: Hash, and RotateTo turning the target to the angles given once "delay" has
// passed, through the engine stand-in's frame step. That Transform keeps local angles only, so
// the turn is always local.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		target.AddComponent<iTween> ().StartCoroutine (Rotate (target.transform, args));
	}

	static IEnumerator Rotate (Transform target, Hashtable args) {
		yield return new WaitForSeconds (Number (args, "delay", 0));
		Vector3 angles = target.localEulerAngles;
		target.localEulerAngles = new Vector3 (Number (args, "x", angles.x), Number (args, "y", angles.y), Number (args, "z", angles.z));
	}

	static float Number (Hashtable args, string key, float otherwise) {
		return args.Contains (key) ? Convert.ToSingle (args [key]) : otherwise;
	}
}
