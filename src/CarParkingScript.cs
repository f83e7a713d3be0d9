/*
 * Completes a level when a collider named Parking or Parking1 stays in this trigger long enough to
 * fill the ParkingFiller bar. The bar rises at 0.2 per second, so it takes about 5 seconds.
 * Leaving the trigger resets the bar. When it fills, the completion coroutines hide the bar at
 * once, show the animation after 0.1 s, and show the dialog after 4 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CarParkingScript : MonoBehaviour {

    public GameObject levelCompleteDialog;
    public GameObject levelCompleteAnimation;
    public GameObject controls;
    public Image parkingFiller;
    public bool isEntered;
    void Start () {
        parkingFiller = GameObject.Find("ParkingFiller").GetComponent<Image>();
        isEntered = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void onTriggerEnter(Collider other){

		print ("Collider Name onEnter:  " + other.collider.name);
	}

	void OnTriggerStay(Collider other){

		// Other colliders neither fill the bar nor stop it from filling, but any exit resets it.
		if (other.collider.name == "Parking" || other.collider.name == "Parking1") {
			
			print("Collider Name Parking:  " + other.collider.name);
			parkingFiller.fillAmount += 0.2f * Time.deltaTime;
			if (parkingFiller.fillAmount >= 1) {
				
				isEntered = true;

				if(isEntered){
					
					print ("filler show get zero now");
					
					StartCoroutine (ShowLevelCompleteAnimation (0.1f));
					StartCoroutine (ShowLevelCompleteDialog (4.0f));
				}
			}
		} 
		
		print("Transform Name:  " + other.transform.name);
		print("Collider Name omStay:  " + other.collider.name);
    }

    void OnTriggerExit(Collider other)
    {
        parkingFiller.fillAmount = 0;
    }

    IEnumerator ShowLevelCompleteAnimation(float delay)
    {
        // Runs before the wait, so the bar disappears as soon as parking completes.
        parkingFiller.gameObject.SetActive(false);
        yield return new WaitForSeconds(delay);
        levelCompleteAnimation.SetActive(true);
    }

    IEnumerator ShowLevelCompleteDialog(float delay)
    {
        
        yield return new WaitForSeconds(delay);
        levelCompleteDialog.SetActive(true);
    }
}
