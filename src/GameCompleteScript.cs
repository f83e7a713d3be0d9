/*
 * Runs the level-complete screen. Start records progress in PlayerPrefs, requests one
 * interstitial, stops the gameplay music and slows time to almost nothing. The button handlers set
 * timeScale back to 1 before loading the next level, the main menu or the same level. The network
 * callbacks pass the response, or null on failure, to MelrovikAds.init. ShowAds rotates through
 * four placements using a counter stored under the Ads key.
 */
using UnityEngine;
using GssAdSdk;

public class GameCompleteScript :GssAdSdk.GSSNetworkHandlerDelegate
{
	public GameObject smoke;
	private bool displayAdsOnce;

	void Start ()
	{
        if (Application.loadedLevelName == "Level13")
        {
            PlayerPrefs.SetInt("ClassicLevel_unlocked", 1);
        }
        GameConstants.isGameOver = true ;
		// Unlocks one more level only when the selected level is below 12 and at least the highest
		// unlocked one. For example, Selected 3 with Unlocked 3 gives 4 > 3, so Unlocked becomes
		// 4, while replaying level 2 gives 3 > 3, which is false.
		if (PlayerPrefs.GetInt ("Selected Level") < 12 && PlayerPrefs.GetInt ("Selected Level") + 1 > PlayerPrefs.GetInt ("Levels Unlocked" )) {
			PlayerPrefs.SetInt ("Levels Unlocked", PlayerPrefs.GetInt ("Levels Unlocked", 1) + 1);

		}


		MelrovikAds.logScreen ("Level " + Application.loadedLevelName + " Complete");

		
		PlayerPrefs.SetInt("Checkpoint",0);
		ShowAds ();
		GameObject.Find ("GamePlayMusic").SetActive (false);
		// Time is slowed rather than stopped. timeScale carries across scene loads, which is why
		// every button below resets it to 1 before loading.
		Time.timeScale = 0.000001f;
    }

	public void NextButtonClick(){

		GameObject.Find ("Canvas").audio.Play();
		GameConstants.wasInGamePlay = true;
		Time.timeScale = 1;

		// Level 12 and later go to level selection instead.
		if (PlayerPrefs.GetInt("Selected Level") < 12) {
			// Advances the selection, for example from 5 to 6, after which the Loading scene is
			// told to open Level6 through GameConstants.sceneToLoad.
			PlayerPrefs.SetInt ("Selected Level", PlayerPrefs.GetInt("Selected Level") + 1);
		} else {
			Application.LoadLevel("LevelSelectionScene");
			return;
		}

		MelrovikAds.logScreen ("Next Level Button Click");
		print ("alndflnafl" + PlayerPrefs.GetInt ("Selected Level"));
		GameConstants.sceneToLoad = "Level" + PlayerPrefs.GetInt ("Selected Level");
		Application.LoadLevel ("Loading");
	}

	public void MainMenuButtonClick(){

		Time.timeScale = 1;
		GameObject.Find ("Canvas").audio.Play();
		
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel ("Loading");
	}

	public void RestartButtonClick(){
        
        Time.timeScale = 1;
		MelrovikAds.logScreen ("Level " + Application.loadedLevelName + " Restart");

        GameObject.Find("Canvas").audio.Play();
		
		Application.LoadLevel(Application.loadedLevel);
	}

	public void ShowAds(){
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		// displayAdsOnce limits each instance to one interstitial request, although AdShowTime
		// still increases on every call.
		if (!displayAdsOnce) {

			displayAdsOnce = true;

			int adCount = PlayerPrefs.GetInt ("Ads");
			// The stored count modulo 4 picks GamePlay, GamePlay1, GamePlay2 or GamePlay3, and
			// each branch saves the count plus one. For example, 6 selects GamePlay2 and saves 7.
			// A negative stored count matches no branch, because C# keeps the sign in %.
			if (adCount % 4 == 0) {

				MelrovikAds.getInterestitial ("GamePlay");
				MelrovikAds.logScreen ("Admob Interstitial");
				Debug.Log ("Admob Interstitial");
				adCount++;
				PlayerPrefs.SetInt ("Ads", adCount);
			} else if (adCount % 4 == 1) {

				MelrovikAds.getInterestitial ("GamePlay1");
				Debug.Log ("Chartboost Interstitial");
				MelrovikAds.logScreen ("Chartboost Interstitial");
				adCount++;
				PlayerPrefs.SetInt ("Ads", adCount);
			}

			 else if (adCount % 4 == 2) {
				
				MelrovikAds.getInterestitial ("GamePlay2");
				MelrovikAds.logScreen ("Admob Interstitial");
				Debug.Log ("Admob Interstitial");
				adCount++;
				PlayerPrefs.SetInt ("Ads", adCount);
			} 
			else if (adCount % 4 == 3) {
				
				MelrovikAds.getInterestitial ("GamePlay3");
				MelrovikAds.logScreen ("Chartboost Interstitial");
				Debug.Log ("Chartboost Interstitial");
				adCount++;
				PlayerPrefs.SetInt ("Ads", adCount);
			} 
		}
		GameConstants.AdShowTime++;
	}

	
	public override void NetworkCallFailure(string errorMsg)
	{
		// A failed network call still initialises the SDK, with null instead of response data.
		MelrovikAds.init(null);
	}
	
	public override void NetworkCallSuccess(string data)
	{	
		MelrovikAds.init(data);
	}

	void OnApplicationQuit()
	{
		
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		MelrovikAds.onApplicationQuit ();
	}



    //levels custom buttons
    public void next_button_for_level13()
    {
        Time.timeScale = 1;
        GameObject.Find("Canvas").audio.Play();
        // Level13 goes straight to Level14, bypassing the Loading scene and the Selected Level
        // counter.
        Application.LoadLevel("Level14");
    }

    public void next_button_for_level14()
    {
        Time.timeScale = 1;
        GameObject.Find("Canvas").audio.Play();
        // Level14 returns to MainMenu directly, without the Loading scene.
        Application.LoadLevel("MainMenu");
    }




}
