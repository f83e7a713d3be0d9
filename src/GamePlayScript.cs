/*
 * Starts a level. Start clears the game-over flag, logs the level, opens the aircraft ramp when a
 * propeller exists, and after a delay shows the objective panel, which is this object's first
 * child. Level13 and Level14 use fixed objective text with a 1 s delay. Other levels build the
 * text from the selected level number and the root object's name. OkButtonClicked dismisses the
 * panel: it hides this object and objectsToDisable, enables controls, turns on the main camera's
 * audio listener and plays its audio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {
	public Text objText;
	public GameObject[] controls;
    public GameObject[] objectsToDisable;
	public GameObject timer;
    public Text objective_text;
    public float dialogShowDelay = 1.5f;

	void Start () {

        GameConstants.isGameOver = false ;
		GameConstants.wasInGamePlay = true;
		PlayerPrefs.SetInt ("ChartBoastPart", 1);

		GssAdSdk.MelrovikAds.logScreen ("Playing Level " + Application.loadedLevelName);
		GssAdSdk.MelrovikAds.logScreen ("Level " + Application.loadedLevelName);
		new LevelSelectionScript().GetLevelData();

        if (GameObject.Find("AircraftPropeller"))
        {
            // Rotates the ramp to local z 0 after 1 s at constant speed 10. The propeller check
            // only gates this; the ramp is looked up by its own name.
            iTween.RotateTo(GameObject.Find("C130:Rear_Ramp"), iTween.Hash("delay", 1f, "z", 0, "easetype",
                    iTween.EaseType.linear, "speed", 10, "islocal", true));
        }
        // Every other level gets the generic objective after dialogShowDelay, 1.5 s by default.
        if (Application.loadedLevelName!="Level13" &&  Application.loadedLevelName!="Level14")
        {
            StartCoroutine(ShowObjective(dialogShowDelay));
        }

        if (Application.loadedLevelName == "Level13")
        {
            objective_text.text = "CareFully!! Park the Cars Inside Trailer, Fuel the Second Car before Freighting";
            StartCoroutine(ShowDialog(1f));
            
        }
        if (Application.loadedLevelName == "Level14")
        {
            objective_text.text = "Carefully Drive the Truck Outside the Shopping Mart";
            StartCoroutine(ShowDialog(1f));
        }

	}

    IEnumerator ShowDialog(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetChild(0).gameObject.SetActive(true); 
    }

    IEnumerator ShowObjective(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetChild(0).gameObject.SetActive(true); 
        // The root object's name chooses the message, so one script serves the plane and car-drop
        // setups. Any other root uses the Objective string from PlayerPrefs; for example, Selected
        // Level 4 gives LEVEL 4, a blank line, then that objective.
        if (transform.root.name.Equals("Plane Data"))
        {
            objText.text = "LEVEL " + PlayerPrefs.GetInt("Selected Level") + "\n\nFly Plane to its destination";
        }
        else if (transform.root.name.Equals("Cars Drop"))
        {
            objText.text = "LEVEL " + PlayerPrefs.GetInt("Selected Level") + "\n\nDeliver the Cars to the Airport";
        }
        else
        {
            objText.text = "LEVEL " + PlayerPrefs.GetInt("Selected Level") +"\n\n"+ PlayerPrefs.GetString("Objective");
        }
    }

    public void OkButtonClicked(){
		
		// Deactivating this object does not stop this method, so the steps below still run in the
		// same call.
		gameObject.SetActive(false);

		//timer start
		if (Application.loadedLevelName == "Level13") {

					// Only Level13 starts the timer here.
					timer.SetActive (true);
			
		}

        foreach(GameObject go in objectsToDisable)
            go.SetActive(false);
        foreach(GameObject go in controls)
			go.SetActive(true);

		// Requires Camera.main to exist with an AudioListener, otherwise this line throws.
		Camera.main.gameObject.GetComponent<AudioListener>().enabled = true ;

		if (Camera.main.gameObject.GetComponent<AudioSource>()) {
			Camera.main.gameObject.audio.Play();
		}
		


	}

	void OnApplicationQuit()
	{
		
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		GssAdSdk.MelrovikAds.onApplicationQuit ();	
	}

}
