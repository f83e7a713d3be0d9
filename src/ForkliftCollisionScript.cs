/*
 * Handles forklift box pickup. Awake caches the target arrow, target spot and box parents, and
 * resets the shared box counters in GameConstants. When the forklift touches a TruckItem box, the
 * box number is sent to TargetSpot, the spot is shown, the arrow is hidden, and PlayerArrow is
 * retargeted to TargetBoxes. In Level2 reaching TargetSpot, and in Level6 touching a box, hides
 * the controls and starts the LiftMode animation.
 */
using UnityEngine;
using System.Collections;

public class ForkliftCollisionScript : MonoBehaviour {

    public GameObject levelCompleteDialog;
    public GameObject levelCompleteAnimation;
    public GameObject controls;
	private GameObject targetArrow;
	private GameObject targetSpot;
	private Transform boxes;
	private Transform targetBoxes;
	private int numOfBoxes;
	private int selectedBoxNum;
	
	void Awake(){
		// GameObject.Find skips inactive objects, so these objects must be active when the scene
		// wakes.
		targetArrow = GameObject.Find("TargetArrow");
		targetSpot = GameObject.Find("TargetSpot");
		boxes = GameObject.Find("Boxes").transform;
		// The total is the number of direct children of Boxes at load time.
		GameConstants.numOfTotalBoxes = boxes.childCount;
		targetBoxes = GameObject.Find("TargetBoxes").transform;
		GameConstants.numOfDestroyedBoxes = 0;
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.name.Equals("TargetSpot") && Application.loadedLevelName.Equals("Level2")){
            controls.SetActive(false);
            GameObject.Find("LiftMode").GetComponent<Animator>().SetBool("PlayAnim", true);
        }
	}

    void OnCollisionEnter(Collision collision){
		if(collision.transform.tag.Equals("TruckItem") && collision.transform.name.Contains("box")){
			if(Application.loadedLevelName.Equals("Level6")){
                controls.SetActive(false);
                GameObject.Find("LiftMode").GetComponent<Animator>().SetBool("PlayAnim", true);
            }

			// Parses the text after the first three characters, so a box named box7 gives 7. A
			// remainder that is not an integer makes int.Parse throw FormatException.
			selectedBoxNum = int.Parse(collision.gameObject.name.Substring(3));
			targetSpot.SetActive(true);
            targetArrow.SetActive(false);
			GameObject.Find("PlayerArrow").SendMessage("ChangeTarget", GameObject.Find("TargetBoxes"));
				targetSpot.SendMessage("SetSelectedBoxNum", selectedBoxNum);
		}
	}

    IEnumerator ShowLevelCompleteAnimation(float delay)
    {

        yield return new WaitForSeconds(delay);
        levelCompleteAnimation.SetActive(true);
    }

    IEnumerator ShowLevelCompleteDialog(float delay)
    {

        yield return new WaitForSeconds(delay);
        levelCompleteDialog.SetActive(true);
    }
}
