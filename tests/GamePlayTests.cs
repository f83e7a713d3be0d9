using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests {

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
		string log = Scene.Output (() => Scene.Run (1.2f));
		Assert.Contains ("MelrovikAds.logScreen: Playing Level Level3", log);
		Assert.False (dialog.transform.GetChild (0).gameObject.activeSelf);
		Scene.Run (0.5f);
		Assert.True (dialog.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal ("LEVEL 3\n\n" + PlayerPrefs.GetString ("Objective"), dialog.objText.text);
		Assert.StartsWith ("Park both Cars", PlayerPrefs.GetString ("Objective"));
	}

	[Fact]
	public void OkInLevel13HandsControlToThePlayerAndStartsTheTimer () {
		Scene.Load ("Level13");
		GameObject camera = Scene.Make ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		AudioListener listener = camera.AddComponent<AudioListener> ();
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

		dialog.OkButtonClicked ();
		Assert.False (dialog.gameObject.activeSelf);
		Assert.True (dialog.timer.activeSelf);
		Assert.True (dialog.controls [0].activeSelf);
		Assert.False (dialog.objectsToDisable [0].activeSelf);
		Assert.True (listener.enabled);
		Assert.True (music.isPlaying);
	}

}
