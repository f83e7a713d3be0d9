/*
 * Decides how a plane run ends from its collisions and triggers. Hitting anything not tagged Road
 * spawns an explosion and shows the fail dialog after 3 s. Touching OceanWater tells the camera
 * rig and fails after 0.75 s. Entering ParkingSpot freezes the plane, snaps it onto the spot and
 * shows the completion animation and dialog. PlaneHelp shows the first Canvas child for 5 s.
 * Staying more than 2 s inside any trigger other than the parking spot also explodes the plane.
 */
using System.Collections;
using UnityEngine;

public class PlaneCollisionDetection : MonoBehaviour {
  
  public GameObject levelFailDialog;
  public GameObject levelCompleteDialog;
  public GameObject levelCompleteAnimation;
  public GameObject controls;
  public GameObject brake;
  
  private float collisionTimer = 0;

  // Use this for initialization
  void Start () {
  
  }
  
  void OnCollisionEnter (Collision collision) {

    if (!collision.transform.tag.Equals ("Road")) {

      // Loaded from Resources, placed at the root's position and parented to this object so it
      // moves with the plane.
      GameObject explosion = Instantiate (Resources.Load ("Prefab/explosion", typeof(GameObject))) as GameObject;
      explosion.transform.position = transform.root.position;
      explosion.transform.SetParent (transform);

      StartCoroutine (ShowLevelFailDialog (3f));

    } else if (collision.transform.tag.Equals ("Road")) {

    }

  }
  
  void OnCollisionStay (Collision collisionInfo) {
  
  }

  void OnCollisionExit (Collision collisionInfo) {
    
    if (collisionInfo.transform.tag.Equals ("Road")) {
      
    }

    collisionTimer = 0;

  }

  void OnTriggerEnter (Collider other) {

    if (other.transform.name.Equals ("OceanWater")) {

      GameObject.Find ("Propellor Plane Camera Rig").SendMessage ("PlaneDestroyed");
      
      StartCoroutine (ShowLevelFailDialog (0.75f));

    }

    if (other.transform.name.Equals ("ParkingSpot")) {

      GetComponent<Rigidbody> ().isKinematic = true;

      transform.localPosition = other.transform.localPosition;
      // Keeps only the spot's yaw, setting pitch and roll to zero so the plane sits level.
      transform.localEulerAngles = new Vector3 (0, other.transform.localEulerAngles.y, 0);

      StartCoroutine (ShowLevelCompleteAnimation (1f));
      StartCoroutine (ShowLevelCompleteDialog (4.5f));

    } else if (other.transform.name.Equals ("PlaneHelp")) {

      GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (true);

      StartCoroutine (HideHelp (5f));

    }

  }
  
  void OnTriggerStay (Collider other) {

    // This checks the tag, while OnTriggerEnter matches the spot by name.
    if (!other.transform.tag.Equals ("ParkingSpot")) {

      // Adds the seconds spent inside any trigger not tagged ParkingSpot. Leaving any trigger or
      // collision resets it to 0. The explosion comes once, on the frame it passes 2 s.
      collisionTimer += 1 * Time.deltaTime;

      // With deltaTime 0.02 the timer goes from 1.98 to 2.00; 2.00 - 0.02 is below 2, so this
      // fires. On the next frame, 2.02 - 0.02 is not below 2, so it does not fire again.
      if (collisionTimer >= 2f && collisionTimer - Time.deltaTime < 2f) {

        GameObject explosion = Instantiate (Resources.Load ("Prefab/explosion", typeof(GameObject))) as GameObject;
        explosion.transform.position = transform.root.position;
        explosion.transform.SetParent (transform);

        StartCoroutine (ShowLevelFailDialog (2f));

      }
    }

  }

  void OnTriggerExit (Collider other) {

    collisionTimer = 0;

  }

  IEnumerator ShowLevelCompleteAnimation (float delay) {

    yield return new WaitForSeconds (delay);

    levelCompleteAnimation.SetActive (true);

  }

  IEnumerator ShowLevelCompleteDialog (float delay) {

    yield return new WaitForSeconds (delay);

    levelCompleteDialog.SetActive (true);

  }

  IEnumerator ShowLevelFailDialog (float delay) {

    yield return new WaitForSeconds (delay);

    levelFailDialog.SetActive (true);

  }

  IEnumerator HideHelp (float delay) {

    yield return new WaitForSeconds (delay);

    // Hides the same Canvas child that PlaneHelp showed.
    GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

  }

}
