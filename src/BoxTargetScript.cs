/*
 * Counts truck items delivered into this trigger and ends the level once every child of the Boxes
 * object has been counted. Start caches the scene objects and resets the shared box counters in
 * GameConstants. Each item is counted only once, because the first hit untags its whole group.
 * Until the count reaches the total, the player arrow is pointed back at Boxes. Once it does,
 * scenes whose name contains "10" swap the forklift objects for planeData; every other scene
 * freezes this body, hides the controls and shows the completion dialog after one second.
 */
using System.Collections;
using UnityEngine;

public class BoxTargetScript : MonoBehaviour {
  
  public GameObject levelCompleteDialog;
  public GameObject levelCompleteAnimation;
  public GameObject controls;
  
  private GameObject targetArrow;
  private GameObject targetSpot;
  
  Transform boxes;
  Transform targetBoxes;
  
  int numOfBoxes;
  int selectedBoxNum;

  public GameObject planeData;

  // Use this for initialization
  void Start () {
  
    targetArrow = GameObject.Find ("TargetArrow");
    targetSpot = GameObject.Find ("TargetSpot");
    
    boxes = GameObject.Find ("Boxes").transform;
    // The total is the number of direct children of Boxes; with 3 children the level ends when the
    // third item is counted.
    GameConstants.numOfTotalBoxes = boxes.childCount;

    targetBoxes = GameObject.Find ("TargetBoxes").transform;
    
    GameConstants.numOfDestroyedBoxes = 0;
    
  }
  
  void OnTriggerEnter (Collider other) {

    if (other.transform.tag.Equals ("TruckItem")
      && !other.transform.name.Contains ("crate")) {
    
      // The grandparent's tag marks a group as already counted. Untagging the item, its parent,
      // its grandparent and the parent's first child means a second entry from the same group
      // skips the increment.
      if (!other.transform.parent.parent.tag.Equals ("Untagged")) {

        other.transform.tag = "Untagged";
        other.transform.parent.tag = "Untagged";
        other.transform.parent.parent.tag = "Untagged";
        other.transform.parent.GetChild (0).tag = "Untagged";

        numOfBoxes++;

      }
      
      // Logs on every qualifying entry, including repeat entries that did not raise the count.
      print (numOfBoxes + "     " + other.transform.name + "     " + GameConstants.numOfTotalBoxes);

      // Until every box under Boxes is delivered, the player arrow points back at Boxes and the
      // target spot is hidden.
      if (numOfBoxes < GameConstants.numOfTotalBoxes) {
      
        GameObject.Find ("PlayerArrow").SendMessage ("ChangeTarget", GameObject.Find ("Boxes"));
        
        targetArrow.SetActive (true);
        targetSpot.SetActive (false);
        
      } else {

        // Matched with Contains, so any scene name holding "10" takes this branch.
        if (Application.loadedLevelName.Contains ("10")) {

          GameObject.Find ("ForkLift Data").SetActive (false);

          planeData.SetActive (true);

        } else {

          GetComponent<Rigidbody> ().isKinematic = true;
          
          controls.SetActive (false);

          if (GameObject.Find ("LiftMode")) {
            GameObject.Find ("LiftMode").SetActive (false);
          }

          if (GameObject.Find ("LiftControls")) {
            GameObject.Find ("LiftControls").SetActive (false);
          }
          
          StartCoroutine (ShowLevelCompleteDialog (1f));

        }

      }

    }

  }
  
  public void SetSelectedBoxNum (int num) {
  
    selectedBoxNum = num;
    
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
