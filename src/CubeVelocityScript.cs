/*
 * Runs two coroutines side by side from Start. After 1 s the truck and trailer are frozen as
 * kinematic, and they are released 6 s later, 7 s after start. After the same 1 s, this object's
 * rigidbody is set moving at 14 units per second along negative z.
 */
using UnityEngine;
using System.Collections;

public class CubeVelocityScript : MonoBehaviour {
	
	public GameObject cube;
	public GameObject plane;
	public GameObject Truck;
	public GameObject Trailer;
	public GameObject Trailer_Barrier;

	void Start () {
		StartCoroutine(CarKinematicDelay());
		StartCoroutine(CubeVelocity());
	}
	
	IEnumerator CarKinematicDelay(){
		
		yield return new WaitForSeconds(1);
		Truck.rigidbody.isKinematic = true;
		Trailer.rigidbody.isKinematic = true;
		yield return new WaitForSeconds (6);
		Truck.rigidbody.isKinematic = false;
		Trailer.rigidbody.isKinematic = false;


	}

	 
	IEnumerator CubeVelocity(){
		yield return new WaitForSeconds(1);
		// Velocity is set once; later motion depends on physics such as drag and collisions.
		gameObject.rigidbody.velocity = new Vector3(0, 0, -14);
	}
	
	// Update is called once per frame
	void Update () {
		

		if(!plane.GetComponent<PlaneTriggerScript>().cubeEntered){
		}
		
		if(plane.GetComponent<PlaneTriggerScript>().cubeEntered){
		}
		
	}
}
