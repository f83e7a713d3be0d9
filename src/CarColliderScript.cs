/*
 * Drives a parking zone for carried cars. While a Car-tagged collider stays inside, a UI filler
 * rises at 0.2 per second. Leaving the zone resets it, so a car must stay about 5 seconds without
 * a break. When the filler is full, the current trailer collider is hidden, the car is frozen and
 * the fuel arrow appears. colliderCount starts at 1 and counts finished parkings. A later parking,
 * or a single-car setup, ends the level, or on Level8 and Level9 switches to the drop phase.
 * Otherwise the next collider is enabled and MAIN and the camera are told to move on to the next
 * car.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CarColliderScript : MonoBehaviour {

  public GameObject levelCompleteDialog;
  public GameObject levelCompleteAnimation;
  public GameObject controls;
  public Image parkingFiller;
  public GameObject carsDrop;

  public GameObject fuelFillingArrow;

    Transform trailerColliders;

    GameObject playerdot2;
    GameObject playerdot1;

  public int totalCars = 1;
  private int colliderCount = 1;

    public GameObject Turck_controls;


    bool  once_only = false;

  // Use this for initialization
  void Start () {
    trailerColliders = GameObject.Find ("TrailerColliders").transform;
    parkingFiller = GameObject.Find ("ParkingFiller").GetComponent<Image> ();

    if (Application.loadedLevelName.Equals ("Level1")) {
      playerdot2 = GameObject.Find ("playerdot2");
      playerdot2.SetActive (false);
    }

    if (Application.loadedLevelName.Equals ("Level3")) {
      playerdot1 = GameObject.Find ("playerdot1");
      playerdot1.SetActive (false);
    }

    fuelFillingArrow.SetActive(false);

  }

  void OnTriggerEnter (Collider other) {

    if (other.transform.name.Contains ("TrailerCollider")) {
          }
  }


    IEnumerator ShowTruckControls()
    {
        yield return new WaitForSeconds(1f);

         Turck_controls.SetActive(true);
    }

  void OnTriggerStay (Collider other) {
    print (other.transform.name);
    if (other.transform.tag.Contains ("Car")) {
    
      // Time-scaled, so the fill takes the same time at any frame rate: 1 / 0.2 = 5 seconds.
      parkingFiller.fillAmount += 0.2f * Time.deltaTime;
      
      if (parkingFiller.fillAmount >= 1) {
        // Index colliderCount - 1 is the collider for the current parking: child 0 on the first,
        // child 1 on the second.
        trailerColliders.GetChild (colliderCount - 1).gameObject.SetActive (false);
        // Freezes the rigidbody two levels above the collider, so the car stays parked.
        other.transform.parent.parent.GetComponent<Rigidbody> ().isKinematic = true;
          
          fuelFillingArrow.SetActive(true);


        // Reached when one parking has already finished, because colliderCount is raised only on
        // the non-final path below.
        if (colliderCount >= 2) {

          if (Application.loadedLevelName.Equals ("Level8") ||
             Application.loadedLevelName.Equals ("Level9")) {
            
            GameObject.Find ("Cars Pick").SetActive (false);
            carsDrop.SetActive(true);

          } else {

                            controls.SetActive(false);

                parkingFiller.gameObject.SetActive (false);

            StartCoroutine (ShowLevelCompleteAnimation (1f));
            StartCoroutine (ShowLevelCompleteDialog (4.5f));
          
          }

        } else {

            if (GameObject.Find("playerdot1"))
            {
                // The name is built from the count, so the first parking uses "playerdot1". The
                // fourth child of its parent is shown before the dot is hidden.
                GameObject.Find("playerdot" + colliderCount).transform.parent.GetChild(3).gameObject.SetActive(true);
                GameObject.Find("playerdot" + colliderCount).SetActive(false);
            }

          // Resets the fill so the next car starts from empty.
          parkingFiller.fillAmount = 0;

          if (totalCars > 1) {
            
            trailerColliders.GetChild (colliderCount - 1).gameObject.SetActive (false);

              if (!Application.loadedLevelName.Equals("Level1"))
              {
                  // Child colliderCount is the next car's collider, child 1 after the first
                  // parking. Level1 skips this step.
                  trailerColliders.GetChild(colliderCount).gameObject.SetActive(true);
              }
          
            if (Application.loadedLevelName.Equals ("Level1")) {
                playerdot2.SetActive (true);
            }
            
            // Sends the count before it is raised, so the first switch passes 1.
            GameObject.Find ("MAIN").SendMessage ("SwitchCar", colliderCount);

            GameObject.Find ("Main Camera").SendMessage ("Change_camera");

              if (Application.loadedLevelName.Equals("Level3"))
              {
                  playerdot1.SetActive(true);
              }

          } else {

            controls.SetActive (false);

             
            parkingFiller.gameObject.SetActive (false);

            // Both coroutines start together, so the animation appears at 1 s and the dialog 3.5 s
            // after it.
            StartCoroutine (ShowLevelCompleteAnimation (1f));
            StartCoroutine (ShowLevelCompleteDialog (4.5f));
          
          }

          colliderCount++;

        }

      }

    }

  }

  /// <summary>
  /// After a parking the count has already been raised, so this enables the next collider; with
  /// colliderCount 2 that is child 1.
  /// </summary>
  void CheckCollider2On () {
    
    Debug.Log ("colider count :  " + colliderCount);
    trailerColliders.GetChild (colliderCount - 1).gameObject.SetActive (true);

  }

  void OnTriggerExit (Collider other) {

    parkingFiller.fillAmount = 0;

  }

  IEnumerator ShowLevelCompleteAnimation (float delay) {
  
    yield return new WaitForSeconds (delay);
    
    levelCompleteAnimation.SetActive (true);
  
  }
  
  IEnumerator ShowLevelCompleteDialog (float delay) {
    
    yield return new WaitForSeconds (delay);
    
    levelCompleteDialog.SetActive (true);
    
  }

}
