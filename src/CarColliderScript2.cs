/*
 * Fills a parking progress bar while a Car-tagged collider stays inside this trigger. Once the bar
 * is full, it freezes that car, hides the current trailer slot collider, and then either moves on
 * to the next slot or ends the level. Start caches the TrailerColliders parent and the
 * ParkingFiller image, and OnTriggerExit resets the bar, so the car has to stay inside without a
 * break. colliderCount selects the active TrailerColliders child and is also sent to MAIN's
 * SwitchCar. Finishing the level starts two coroutines: the animation appears after 1 s and the
 * dialog after 4.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarColliderScript2 : MonoBehaviour
{

    public 	GameObject levelCompleteDialog;
    public 	GameObject levelCompleteAnimation;
    public 	GameObject controls;
    public 	Image parkingFiller;
    public 	GameObject carsDrop;
    public 	GameObject fuelFillingArrow;
    /// <summary>
    /// Number of cars to load. With 1, the first filled slot ends the level; above 1, the first
    /// fill moves on to the second slot.
    /// </summary>
    public int totalCars = 1;
    /// <summary>
    /// 1-based slot index, so child colliderCount - 1 is the active slot. It is only incremented
    /// while below 2, so it never goes past 2.
    /// </summary>
    private int colliderCount = 1;
    private Transform trailerColliders;
    private GameObject playerdot1;
    private GameObject playerdot2;

    void Start()
    {
        trailerColliders = GameObject.Find("TrailerColliders").transform;
        // Replaces any image set in the Inspector with the scene object named ParkingFiller.
        parkingFiller = GameObject.Find("ParkingFiller").GetComponent<Image>();
        playerdot1 = GameObject.Find("playerdot1");
        fuelFillingArrow.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Contains("TrailerCollider"))
        {
        }
    }

    void OnTriggerStay(Collider other)
    {
        print(other.transform.name);
        if (other.transform.tag.Contains("Car"))
        {

            // At 0.2 per second the bar needs about 5 seconds of continuous stay to go from 0 to
            // 1. At 60 fps each frame adds about 0.0033.
            parkingFiller.fillAmount += 0.2f * Time.deltaTime;
            if (parkingFiller.fillAmount >= 1)
            {
                // Disables the slot that was just filled; with colliderCount 1 this is child 0.
                trailerColliders.GetChild(colliderCount - 1).gameObject.SetActive(false);
                // Assumes the touching collider sits two levels below the car root, whose
                // rigidbody is made kinematic so the parked car stops responding to physics.
                other.transform.parent.parent.rigidbody.isKinematic = true;
                fuelFillingArrow.SetActive(true);

                // A second fill ends the level, except in Level8 and Level9, which swap the
                // pick-up stage for the drop-off stage instead.
                if (colliderCount >= 2)
                {
                    if (Application.loadedLevelName.Equals("Level8") || Application.loadedLevelName.Equals("Level9"))
                    {
                        GameObject.Find("Cars Pick").SetActive(false);
                        carsDrop.SetActive(true);
                    }
                    else
                    {
                        controls.SetActive(false);
                        parkingFiller.gameObject.SetActive(false);
                        StartCoroutine(ShowLevelCompleteAnimation(1.0f));
                        StartCoroutine(ShowLevelCompleteDialog(4.5f));
                    }
                }
                else
                {
                    Debug.Log("Collider count value: " + colliderCount);
                    if (GameObject.Find("playerdot1"))
                    {
                        Debug.Log("PlayerDot1 condition");
                        // Turns on child 3 of the parent of the marker for the current slot; for
                        // colliderCount 1 that marker is playerdot1.
                        GameObject.Find("playerdot" + colliderCount).transform.parent.GetChild(3).gameObject.SetActive(true);
                    }
                    // Reset so the next slot starts from an empty bar.
                    parkingFiller.fillAmount = 0;
                    if (totalCars > 1)
                    {
                        trailerColliders.GetChild(colliderCount - 1).gameObject.SetActive(false);
                        // Enables the next slot, child index colliderCount, which is 1 when
                        // colliderCount is 1. MAIN then receives the value from before the
                        // increment.
                        trailerColliders.GetChild(colliderCount).gameObject.SetActive(true);
                        GameObject.Find("MAIN").SendMessage("SwitchCar", colliderCount);
                    }
                    else
                    {
                        controls.SetActive(false);
                        parkingFiller.gameObject.SetActive(false);
                        StartCoroutine(ShowLevelCompleteAnimation(1.0f));
                        StartCoroutine(ShowLevelCompleteDialog(4.5f));
                    }

                    // Incremented last so the lines above use the old index. After this, the next
                    // full bar takes the >= 2 branch.
                    colliderCount++;
                }
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving discards the partial progress.
        parkingFiller.fillAmount = 0;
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
