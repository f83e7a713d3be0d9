/*
 * Refuels sportsCoupe2 while a collider named ParkingStatic3 stays in this trigger. During that
 * time it shows the fuel camera, holds the car kinematic, and fills the FuelFiller bar at 0.2 per
 * second. When the bar reaches 1, gasFilled blocks further refuelling and Reinstate resets the
 * bar, hides the camera, releases the car and hides FuelFillingArrow. In Level1 it also sends
 * CheckCollider2On to TrailerColliders. Leaving early discards the progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelFillingScript : MonoBehaviour {
	
	public GameObject sportsCoupe2;
	public Image fuelFiller;
	public GameObject fuelCamera;
	private bool isEntered;
	private bool gasFilled;
	private GameObject trailerColliders;

	void Start () {

		fuelFiller = GameObject.Find("FuelFiller").GetComponent<Image>();
		fuelCamera.SetActive(false);
		isEntered = false;
		// Once set to true, the OnTriggerStay check never passes again for this instance.
		gasFilled = false;
		trailerColliders = GameObject.Find ("TrailerColliders");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
    }

	void OnTriggerStay(Collider other){
		
		if (other.collider.name == "ParkingStatic3" && !gasFilled) {
			
			print ("Entered in Fuel Parking");

			isEntered = true;

			fuelCamera.SetActive(true);
			fuelFiller.fillAmount += 0.2f * Time.deltaTime;
			// Set on every frame of the stay so the car cannot roll off while fuelling; Reinstate
			// undoes it.
			sportsCoupe2.rigidbody.isKinematic = true;
			if(fuelFiller.fillAmount >= 1){
				
				isEntered = true;
				gasFilled = true;
				if(isEntered){
					print ("Entered false");
					
					Reinstate();
				}
			}
		}
	}

	void Reinstate(){

		fuelFiller.fillAmount = 0;
		fuelCamera.SetActive(false);
		sportsCoupe2.rigidbody.isKinematic = false;
		// GameObject.Find returns only active objects, so FuelFillingArrow must still be active at
		// this point.
		GameObject.Find ("FuelFillingArrow").SetActive (false);

		if (Application.loadedLevelName == "Level1") {
			gasFilled = true;
			Debug.Log ("trailerColliders" + trailerColliders);
			trailerColliders.SendMessage("CheckCollider2On");
		}
	}

	void OnTriggerExit(Collider other){
		
		fuelFiller.fillAmount = 0;
	}
}
