/*
 * Exercises the level objective dialog, the countdown timer and the tilt calibration through the
 * Scene helper. Each test loads a level, builds by hand the objects the component is given or
 * looks up by name, then advances time in 0.1 s frames and checks which objects are active and
 * what text shows. Scene.Load clears PlayerPrefs, so a test that needs a selected level sets it
 * after loading and before the dialog first runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests {

	/// <summary>
	/// The inactive Panel is the dialog's first child, and the tests read the dialog's visibility
	/// through GetChild (0), so the panel must be made before any other child of the dialog.
	/// </summary>
	static GamePlayScript Dialog (GameObject root = null) {
		GamePlayScript dialog = Scene.Make ("Dialog", root).AddComponent<GamePlayScript> ();
		GameObject panel = Scene.Make ("Panel", dialog.gameObject, false);
		dialog.objText = Scene.Make ("ObjText", panel).AddComponent<Text> ();
		return dialog;
	}

	[Fact]
	public void ObjectiveOfTheSelectedLevelShowsAfterTheDelay () {
		Scene.Load ("Level3");
		PlayerPrefs.SetInt ("Selected Level", 3);
		GamePlayScript dialog = Dialog ();
		// The "Playing Level" line is expected within the first 1.2 s, while the panel is still
		// hidden; the panel then shows by 1.7 s in total.
		string log = Scene.Output (() => Scene.Run (1.2f));
		Assert.Contains ("MelrovikAds.logScreen: Playing Level Level3", log);
		Assert.False (dialog.transform.GetChild (0).gameObject.activeSelf);
		Scene.Run (0.5f);
		Assert.True (dialog.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("LEVEL 3\n\n" + PlayerPrefs.GetString ("Objective"), dialog.objText.text);
		Assert.StartsWith ("Park both Cars", PlayerPrefs.GetString ("Objective"));
	}

	[Fact]
	public void PlaneDataTextAndTheRampTurnWithAnAircraftPropeller () {
		Scene.Load ("Level11");
		PlayerPrefs.SetInt ("Selected Level", 11);
		Scene.Make ("AircraftPropeller");
		GameObject ramp = Scene.Make ("C130:Rear_Ramp");
		// The ramp starts at z 90; after the propeller level runs, the test expects z reset to 0
		// while x keeps its 10.
		ramp.transform.localEulerAngles = new Vector3 (10, 0, 90);
		GamePlayScript dialog = Dialog (Scene.Make ("Plane Data"));
		Scene.Run (1.7f);
		Assert.Equal (new Vector3 (10, 0, 0), ramp.transform.localEulerAngles);
		Assert.Equal ("LEVEL 11\n\nFly Plane to its destination", dialog.objText.text);
	}

	[Fact]
	public void OkInLevel13HandsControlToThePlayerAndStartsTheTimer () {
		Scene.Load ("Level13");
		GameObject camera = Scene.Make ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		AudioListener listener = camera.AddComponent<AudioListener> ();
		// Disabled here so the assertion after OK shows that the click turned the listener on.
		listener.enabled = false;
		AudioSource music = camera.AddComponent<AudioSource> ();
		GamePlayScript dialog = Dialog ();
		dialog.objective_text = dialog.objText;
		dialog.timer = Scene.Make ("Timer", null, false);
		dialog.controls = new GameObject[] { Scene.Make ("Controls", null, false) };
		dialog.objectsToDisable = new GameObject[] { Scene.Make ("Hint") };
		Scene.Run (1.15f);
		Assert.True (dialog.transform.GetChild (0).gameObject.activeSelf);
		Assert.StartsWith ("CareFully!! Park the Cars", dialog.objective_text.text);

		// One click is expected to hide the whole dialog, show the timer and controls, hide the
		// hint, enable the listener and start the camera's audio source.
		dialog.OkButtonClicked ();
		Assert.False (dialog.gameObject.activeSelf);
		Assert.True (dialog.timer.activeSelf);
		Assert.True (dialog.controls [0].activeSelf);
		Assert.False (dialog.objectsToDisable [0].activeSelf);
		Assert.True (listener.enabled);
		Assert.True (music.isPlaying);
	}

	[Fact]
	public void TimerBorrowsAMinuteThenShowsTheFailDialog () {
		Scene.Load ("Level13");
		Timerscript timer = Scene.Make ("Timer").AddComponent<Timerscript> ();
		// One minute plus 1.5 s: after 0.6 s the display shows 0:60, with the minute borrowed; the
		// fail dialog is still hidden at 59.9 s in total and shows by 60.2 s.
		timer.min = 1;
		timer.timeleft = 1.5f;
		timer.timer = Scene.Make ("TimerText").AddComponent<Text> ();
		timer.Level_fail_dialog = Scene.Make ("LevelFail", null, false);
		Scene.Run (0.6f);
		Assert.Equal ("0:60", timer.timer.text);
		Scene.Run (59.3f);
		Assert.False (timer.Level_fail_dialog.activeSelf);
		Scene.Run (0.3f);
		Assert.True (timer.Level_fail_dialog.activeSelf);
	}

	[Fact]
	public void CalibrationCountsDownOnceThenSendsTheTiltAndHides () {
		Scene.Load ("Level11");
		Scene.Make ("AircraftPropeller");
		InputSetupScript setup = Scene.Make ("InputSetup").AddComponent<InputSetupScript> ();
		setup.controls = Scene.Make ("Controls");
		GameObject button = Scene.Make ("Button", setup.gameObject);
		Scene.Make ("Label", button);
		Text countdown = Scene.Make ("Countdown", button, false).AddComponent<Text> ();
		countdown.text = "3";
		Scene.Run (0.1f);
		Assert.False (setup.controls.activeSelf);

		// Called twice; the last check, that the text stops changing, confirms that only one
		// countdown runs.
		setup.CallibrateInput (button.transform);
		setup.CallibrateInput (button.transform);
		Assert.True (countdown.gameObject.activeSelf);
		// The tilt the calibration reads. No object here receives SetInitialAccelValue, so Unity
		// logs the missing-receiver message that the test looks for.
		Input.acceleration = new Vector3 (0.25f, 0, 0);
		Scene.Run (2.5f);
		// Counting down from "3", the text reads "1" after 2.5 s; within the next second the tilt
		// is sent, the controls show and the setup object hides.
		Assert.Equal ("1", countdown.text);
		string log = Scene.Output (() => Scene.Run (1f));
		Assert.Contains ("SendMessage SetInitialAccelValue has no receiver!", log);
		Assert.True (setup.controls.activeSelf);
		Assert.False (setup.gameObject.activeSelf);
		string shown = countdown.text;
		Scene.Run (2f);
		Assert.Equal (shown, countdown.text);
	}
}
