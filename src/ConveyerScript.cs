/*
 * Sets the belt's move animation to six times speed, then after 1 s makes the belt rigidbody
 * kinematic and after another 1 s starts the animation.
 */
using UnityEngine;
using System.Collections;

public class ConveyerScript : MonoBehaviour {

	public GameObject ConveyerBelt;
	
	void Start () {
		ConveyerBelt.animation ["move"].speed = 6;
		StartCoroutine(CB_kinematic());
	}
	
	IEnumerator CB_kinematic(){
		
		yield return new WaitForSeconds(1);
		ConveyerBelt.rigidbody.isKinematic = true;
		yield return new WaitForSeconds(1);
		ConveyerBelt.animation.Play ("move");
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
