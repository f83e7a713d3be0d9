using UnityEngine;
using Xunit;

public class EndScreenTests {

	// The level's Canvas and music, and an end screen of type T, hidden until it is shown.
	static T Screen<T> (string level, int selectedLevel = 3) where T : MonoBehaviour, new () {
		Scene.Load (level);
		PlayerPrefs.SetInt ("Selected Level", selectedLevel);
		Scene.Make ("Canvas").AddComponent<AudioSource> ();
		Scene.Make ("GamePlayMusic");
		return Scene.Make ("Dialog", null, false).AddComponent<T> ();
	}

	static string Show (MonoBehaviour screen) {
		screen.gameObject.SetActive (true);
		return Scene.Output (() => Scene.Run (0.1f));
	}

	[Fact]
	public void CompleteScreenUnlocksTheNextLevelAndShowsAnAd () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level3");
		PlayerPrefs.SetInt ("Levels Unlocked", 3);
		PlayerPrefs.SetInt ("Checkpoint", 2);
		int adShowTime = GameConstants.AdShowTime;
		Scene.Run (0.1f);
		Assert.Equal (3, PlayerPrefs.GetInt ("Levels Unlocked"));

		string log = Show (complete);
		Assert.True (GameConstants.isGameOver);
		Assert.Equal (4, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Checkpoint"));
		Assert.Contains ("MelrovikAds.getInterestitial: GamePlay\n", log);
		Assert.Equal (1, PlayerPrefs.GetInt ("Ads"));
		Assert.Equal (adShowTime + 1, GameConstants.AdShowTime);
		Assert.Null (GameObject.Find ("GamePlayMusic"));
		Assert.True (Time.timeScale < 0.001f);
	}

	[Fact]
	public void NextFromLevel1GoesThroughLoadingToLevel2 () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level1", 1);
		AudioSource sound = GameObject.Find ("Canvas").audio;
		Show (complete);
		complete.NextButtonClick ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (sound.isPlaying);
		Assert.Equal (2, PlayerPrefs.GetInt ("Selected Level"));
		Assert.Equal ("Level2", GameConstants.sceneToLoad);
		Assert.Equal ("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void NextFromLevel12GoesToLevelSelection () {
		Screen<GameCompleteScript> ("Level12", 12).NextButtonClick ();
		Assert.Equal ("LevelSelectionScene", Application.loadedLevelName);
		Assert.Equal (12, PlayerPrefs.GetInt ("Selected Level"));
	}

}
