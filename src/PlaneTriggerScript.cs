using UnityEngine;

/// <summary>
/// On CubeVelocityScript's plane: tells when the launched cube has entered its trigger.
/// </summary>
public class PlaneTriggerScript : MonoBehaviour {

	public bool cubeEntered;

	void OnTriggerEnter (Collider other) {
		// The cube is the object that carries CubeVelocityScript.
		if (other.GetComponent<CubeVelocityScript> ())
			cubeEntered = true;
	}
}
