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

	/// <summary>
	/// SetActive runs Awake at once, outside the captured output, so the returned text holds only
	/// what the next frame prints, including Start and Update.
	/// </summary>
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
		// While the screen is hidden, a frame unlocks nothing.
		Assert.Equal (3, PlayerPrefs.GetInt ("Levels Unlocked"));

		string log = Show (complete);
		Assert.True (GameConstants.isGameOver);
		Assert.Equal (4, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Checkpoint"));
		// With Ads unset, the count is 0: the placement is plain GamePlay and the counter becomes
		// 1.
		Assert.Contains ("MelrovikAds.getInterestitial: GamePlay\n", log);
		Assert.Equal (1, PlayerPrefs.GetInt ("Ads"));
		Assert.Equal (adShowTime + 1, GameConstants.AdShowTime);
		// Find also returns null for an inactive object, so this holds whether the music object is
		// hidden or removed.
		Assert.Null (GameObject.Find ("GamePlayMusic"));
		Assert.True (Time.timeScale < 0.001f);
	}

	[Fact]
	public void NoUnlockWhenTheNextLevelIsUnlockedAndLevel13UnlocksClassic () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level13", 5);
		PlayerPrefs.SetInt ("Levels Unlocked", 9);
		Show (complete);
		Assert.Equal (9, PlayerPrefs.GetInt ("Levels Unlocked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClassicLevel_unlocked"));
	}

	[Fact]
	public void TheAdsCounterGoesRoundAndBothEndScreensShareIt () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level3");
		PlayerPrefs.SetInt ("Ads", 3);
		// Ads at 3 asks for GamePlay3 and becomes 4. The fail screen then asks for plain GamePlay
		// and leaves 5, so both screens read and step the same key.
		Assert.Contains ("MelrovikAds.getInterestitial: GamePlay3", Show (complete));
		Assert.Contains ("MelrovikAds.getInterestitial: GamePlay\n", Show (Scene.Make ("Fail", null, false).AddComponent<GameFailScript> ()));
		Assert.Equal (5, PlayerPrefs.GetInt ("Ads"));
	}

	[Fact]
	public void NextFromLevel1GoesThroughLoadingToLevel2 () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level1", 1);
		// Taken before the click, because Next's scene load empties the scene list.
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

	[Fact]
	public void TheCompleteScreensOtherButtonsLoadTheirScenes () {
		Screen<GameCompleteScript> ("Level4").MainMenuButtonClick ();
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Equal ("MainMenu", GameConstants.sceneToLoad);
		Screen<GameCompleteScript> ("Level4").RestartButtonClick ();
		Assert.Equal ("Level4", Application.loadedLevelName);
		Screen<GameCompleteScript> ("Level13").next_button_for_level13 ();
		Assert.Equal ("Level14", Application.loadedLevelName);
		Screen<GameCompleteScript> ("Level14").next_button_for_level14 ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FailScreenShowsAnAdAndItsButtonsLeaveOrRestart () {
		GameFailScript fail = Screen<GameFailScript> ("Level5");
		PlayerPrefs.SetInt ("Checkpoint", 2);
		PlayerPrefs.SetInt ("Ads", 1);
		string log = Show (fail);
		Assert.Contains ("MelrovikAds.logScreen: Level Level5 failed", log);
		Assert.Contains ("MelrovikAds.getInterestitial: GamePlay1", log);
		Assert.True (GameConstants.isGameOver);
		Time.timeScale = 0;
		fail.RestartButtonClick ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Level5", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("Checkpoint"));

		// Restart's load emptied the scene, so the Canvas is made again before the menu button is
		// clicked.
		Scene.Make ("Canvas").AddComponent<AudioSource> ();
		fail.MainMenuButtonClick ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Checkpoint"));
		Assert.Equal ("MainMenu", GameConstants.sceneToLoad);
		Assert.Equal ("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void AdSdkCallbacksInitialiseAndQuitTellTheSdk () {
		GameCompleteScript complete = Screen<GameCompleteScript> ("Level3");
		GameFailScript fail = Scene.Make ("Fail").AddComponent<GameFailScript> ();
		GamePlayScript gamePlay = Scene.Make ("GamePlay").AddComponent<GamePlayScript> ();
		complete.gameObject.SetActive (true);
		string log = Scene.Output (() => {
			complete.NetworkCallSuccess ("config");
			fail.NetworkCallFailure ("offline");
			foreach (MonoBehaviour script in new MonoBehaviour[] { complete, fail, gamePlay })
				script.SendMessage ("OnApplicationQuit");
		});
		Assert.Contains ("MelrovikAds.init: config", log);
		Assert.Contains ("MelrovikAds.init: null", log);
		// Counts the quit lines, expecting one for each of the three scripts.
		Assert.Equal (3, log.Split ("MelrovikAds.onApplicationQuit").Length - 1);
	}
}
