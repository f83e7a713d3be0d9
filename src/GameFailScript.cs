/*
 * Runs the level-failed screen. Start logs the failure, sets GameConstants.isGameOver, and
 * requests one interstitial using the same four-way rotation and the same Ads counter as the
 * completion screen. Both buttons reset timeScale to 1 before loading. The menu button clears
 * Checkpoint and goes through Loading, while restart reloads the current scene by index.
 */
using UnityEngine;
using GssAdSdk;

public class GameFailScript : GssAdSdk.GSSNetworkHandlerDelegate
{
	public GameObject smoke;
	private bool displayAdsOnce;

	void Start ()
	{
		MelrovikAds.logScreen ("Level " + Application.loadedLevelName + " failed");
		GameConstants.isGameOver = true;
		
        ShowAds();
	}

	public void MainMenuButtonClick(){

		Time.timeScale = 1;
		
        GameObject.Find("Canvas").audio.Play();
		
		// Only the menu path clears Checkpoint; restart keeps it.
		PlayerPrefs.SetInt("Checkpoint",0);

		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel ("Loading");
	}
	
	public void RestartButtonClick(){

		Time.timeScale = 1;
		MelrovikAds.logScreen ("Level " + Application.loadedLevelName + " Failed Restart");

        GameObject.Find("Canvas").audio.Play();
		
		// Reloads by index, skipping the Loading scene.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void ShowAds(){
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		if (!displayAdsOnce) {
			displayAdsOnce = true;

			int adCount = PlayerPrefs.GetInt ("Ads");
			// The stored count modulo 4 picks the placement and the count is saved plus one, so 4
			// selects GamePlay and saves 5.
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
		// Initialises the SDK with null when the network call fails.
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

	
}
