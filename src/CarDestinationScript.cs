/*
 * Runs a two-stage parking sequence on one trigger. First a collider named Collider1 must stay
 * until the bar fills, then a collider named Collider2 must do the same to finish the level. The
 * first fill hides Collider1, shows Collider2, and messages MAIN (SwitchCar) and Main Camera
 * (Change_camera) to hand play to the second car. The second fill hides the filler and starts the
 * completion coroutines: the animation after 0.1 s and the dialog after 4 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarDestinationScript : MonoBehaviour {

    public GameObject levelCompleteDialog;
	public 	GameObject levelCompleteAnimation;
	public Image parkingFiller;
	public Image parkingFiller2;
	public bool isEntered;
	public GameObject Coupe2;
	public GameObject Collider1;
	public GameObject Collider2;
	int carCounter;


	public int totalCars = 1;
	private int colliderCount = 1;



	void Start () {
		parkingFiller = GameObject.Find ("ParkingFiller").GetComponent<Image> ();
		// Same lookup as the line above, so parkingFiller and parkingFiller2 refer to one Image
		// and one bar tracks both stages.
		parkingFiller2 = GameObject.Find ("ParkingFiller").GetComponent<Image> ();
		isEntered = false;
		// Collider2 starts hidden so the second stage cannot begin before the first one completes.
		Collider2.SetActive(false);
		parkingFiller.fillAmount = 0;
		parkingFiller2.fillAmount = 0;
			
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {

		if(other.collider.name =="Collider1"){

			print ("Collider Enter Name: " + other.collider.name);
		}

	}

	void OnTriggerStay(Collider other){

		if (other.collider.name == "Collider1") {
			print ("Collider Stay Name: " + other.collider.name);

			// At 0.2 per second, about 5 seconds of stay fills the bar.
			parkingFiller.fillAmount += 0.2f * Time.deltaTime;

			if(parkingFiller.fillAmount >= 1){
				print("filler complete now");
			

				isEntered = true;

				print("filler show get zero now");
				// Reset so the second stage starts from zero.
				parkingFiller.fillAmount = 0;
				Collider1.SetActive(false);


				// colliderCount is never changed here, so SwitchCar always receives 1.
				GameObject.Find("MAIN").SendMessage("SwitchCar", colliderCount);
				GameObject.Find("Main Camera").SendMessage("Change_camera");

				carCounter = 1;
				Collider2.SetActive(true);
			}
		}

		if (other.collider.name == "Collider2") {

			isEntered = false;

			print ("Collider2 Stay Name: " + other.collider.name);

			parkingFiller.fillAmount += 0.2f * Time.deltaTime;
			
			if (parkingFiller.fillAmount >= 1) {
				print ("filler2 complete now");

				isEntered = true;
				
				print ("filler2 show get zero now");
				
				// Because both fields share one Image, this hides the only parking bar.
				parkingFiller2.gameObject.SetActive (false);

				
				StartCoroutine (ShowLevelCompleteAnimation (0.1f));
				StartCoroutine (ShowLevelCompleteDialog (4.0f));
				
				carCounter++;
			}
		}
	}
	/// <summary>
	/// Resets progress when any collider leaves, not only the named ones.
	/// </summary>
	void OnTriggerExit(Collider other){
		
		parkingFiller.fillAmount = 0;
		parkingFiller2.fillAmount = 0;
	}

	IEnumerator ShowLevelCompleteAnimation(float delay){

		yield return new WaitForSeconds (delay);
		levelCompleteAnimation.SetActive (true);
	}

	IEnumerator ShowLevelCompleteDialog(float delay){
		
		yield return new WaitForSeconds (delay);
		levelCompleteDialog.SetActive (true);
	}

}
