/*
 * Calibrates tilt input when the player presses a button. The press hides the button's first child
 * and shows a countdown text in its second child. The countdown drops by one each second. After 3
 * seconds the current sideways acceleration is taken as the baseline and sent to
 * AircraftPropeller. The controls are then shown and this object is disabled, which stops its
 * running coroutines.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InputSetupScript : MonoBehaviour {

  public GameObject controls;

  private float initialAccelVal;
    Text timerText;

  // Use this for initialization
  void Start () {
    controls.SetActive (false);
  }
  
  public void CallibrateInput (Transform button) {

    // Once the first child is hidden, later presses return here, so calibration cannot start
    // twice.
    if (!button.GetChild (0).gameObject.activeSelf)
        return;

    button.GetChild (0).gameObject.SetActive (false);

    GameObject timerObject = button.GetChild (1).gameObject;
    timerObject.SetActive (true);

    timerText = timerObject.GetComponent<Text> ();

    StartCoroutine (TimerText (1));
    StartCoroutine (SetInitialAccelVal (3f));
    
  }

  IEnumerator TimerText (float delay) {

    yield return new WaitForSeconds (delay);

    // Parses the shown text, so the timer label must hold an integer; it then schedules itself
    // again for the next second.
    timerText.text = (int.Parse (timerText.text) - 1) + string.Empty;
    StartCoroutine (TimerText (1));

  }
  
  IEnumerator SetInitialAccelVal (float delay) {

    yield return new WaitForSeconds (delay);

    initialAccelVal = Input.acceleration.x;

    controls.SetActive (true);

    GameObject.Find ("AircraftPropeller").SendMessage ("SetInitialAccelValue", initialAccelVal);

    gameObject.SetActive (false);

  }

}
