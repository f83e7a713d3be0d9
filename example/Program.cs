/*
 * Plays level 1 from the objective dialog to the Next button as a console run: it sets the prefs
 * the level reads, loads the scene name, then builds each object and script by hand and wires
 * their fields. Application.LoadLevel empties the scene list, so every Make must come after it,
 * while PlayerPrefs set before it survive. Time moves only through Time.Step, and the car's
 * parking is driven by sending OnTriggerStay once a frame, as physics would.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for one short level: builds its scene in code, runs frames, sends the car's
/// trigger stays as physics would, clicks the buttons and prints what shows.
/// </summary>
class Program {

	/// <summary>
	/// Scripts added to an object made inactive here, or under an inactive parent, get no Awake
	/// until something activates the object.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Steps 0.1 s frames until the summed time reaches seconds, so Run (2) is about twenty frames.
	/// </summary>
	static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 0.1f)
			Time.Step (0.1f);
	}

	static void Main () {
		// As the level selection scene leaves them.
		PlayerPrefs.SetInt ("Selected Level", 1);
		PlayerPrefs.SetInt ("Levels Unlocked", 1);
		// Must come before any Make, since loading clears every object built so far.
		Application.LoadLevel ("Level1");

		GameObject camera = Make ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioListener> ().enabled = false;
		GameObject canvas = Make ("Canvas");
		canvas.AddComponent<AudioSource> ();
		Make ("GamePlayMusic");
		GameObject controls = Make ("Controls", canvas, false);
		Image gauge = Make ("ParkingFiller", canvas).AddComponent<Image> ();

		GamePlayScript objective = Make ("ObjectiveDialog", canvas).AddComponent<GamePlayScript> ();
		GameObject panel = Make ("Panel", objective.gameObject, false);
		objective.objText = Make ("ObjText", panel).AddComponent<Text> ();
		objective.controls = new GameObject[] { controls };
		objective.objectsToDisable = new GameObject[0];

		GameCompleteScript complete = Make ("LevelCompleteDialog", canvas, false).AddComponent<GameCompleteScript> ();
		CarParkingScript car = Make ("Car").AddComponent<CarParkingScript> ();
		car.levelCompleteDialog = complete.gameObject;
		car.levelCompleteAnimation = Make ("LevelCompleteAnimation", canvas, false);
		Collider parking = Make ("Parking").AddComponent<Collider> ();

		Run (2);
		Debug.Log ("== Objective dialog shown: " + panel.activeSelf + "\n" + objective.objText.text);
		objective.OkButtonClicked ();
		Debug.Log ("== OK clicked: dialog shown " + objective.gameObject.activeSelf + ", controls shown " + controls.activeSelf);

		// Has no frame limit: the loop ends only when the car's script hides the gauge, and frame
		// % 10 prints once per game second.
		for (int frame = 1; gauge.gameObject.activeSelf; frame++) {
			Time.Step (0.1f);
			car.SendMessage ("OnTriggerStay", parking);
			if (frame % 10 == 0)
				Debug.Log ("== Parking gauge: " + gauge.fillAmount.ToString ("0.00"));
		}
		Debug.Log ("== Gauge full and hidden");
		// Gives the level-complete screen time to appear before its state is printed.
		Run (4.5f);
		Debug.Log ("== Level complete dialog shown: " + complete.gameObject.activeSelf + ", Levels Unlocked " + PlayerPrefs.GetInt ("Levels Unlocked"));

		complete.NextButtonClick ();
		Debug.Log ("== Next clicked: sceneToLoad " + GameConstants.sceneToLoad + ", loaded scene " + Application.loadedLevelName);
	}
}
