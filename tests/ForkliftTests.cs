using UnityEngine;
using Xunit;

public class ForkliftTests {

	GameObject targetArrow, targetSpot, boxes, controls, dialog;

	// The forklift's scene; each box under Boxes is a group, a holder and the box's collider.
	BoxTargetScript Yard (int boxCount) {
		targetArrow = Scene.Make ("TargetArrow");
		targetSpot = Scene.Make ("TargetSpot");
		targetSpot.AddComponent<Rigidbody> ();
		boxes = Scene.Make ("Boxes");
		for (int n = 1; n <= boxCount; n++) {
			GameObject box = Scene.Make ("box" + n, Scene.Make ("Holder" + n, Scene.Make ("Group" + n, boxes)));
			box.tag = box.transform.parent.tag = box.transform.parent.parent.tag = "TruckItem";
			box.AddComponent<Collider> ();
		}
		Scene.Make ("TargetBoxes");
		Scene.Make ("PlayerArrow");
		Scene.Make ("LiftMode").AddComponent<Animator> ();
		Scene.Make ("LiftControls");
		controls = Scene.Make ("Controls");
		dialog = Scene.Make ("LevelComplete", null, false);
		BoxTargetScript target = targetSpot.AddComponent<BoxTargetScript> ();
		target.controls = controls;
		target.levelCompleteDialog = dialog;
		return target;
	}

	/// <summary>
	/// Find skips inactive objects, so this works only while the box is shown.
	/// </summary>
	static Collider Box (int n) {
		return GameObject.Find ("box" + n).GetComponent<Collider> ();
	}

	// The yard with one box, and the forklift, after the first frame.
	ForkliftCollisionScript Forklift (string level) {
		Scene.Load (level);
		Yard (1);
		ForkliftCollisionScript forklift = Scene.Make ("Forklift").AddComponent<ForkliftCollisionScript> ();
		forklift.controls = controls;
		Scene.Run (0.1f);
		return forklift;
	}

	[Fact]
	public void PickingABoxInLevel6ShowsTheTargetSpotAndLifts () {
		ForkliftCollisionScript forklift = Forklift ("Level6");
		targetSpot.SetActive (false);
		// SetSelectedBoxNum must find a receiver, while ChangeTarget must not.
		string log = Scene.Output (() => forklift.SendMessage ("OnCollisionEnter", new Collision (Box (1).gameObject)));
		Assert.True (targetSpot.activeSelf);
		Assert.False (targetArrow.activeSelf);
		Assert.Contains ("SendMessage ChangeTarget has no receiver!", log);
		Assert.DoesNotContain ("SetSelectedBoxNum has no receiver", log);
		Assert.False (controls.activeSelf);
		Assert.True (GameObject.Find ("LiftMode").GetComponent<Animator> ().GetBool ("PlayAnim"));
	}

	[Fact]
	public void InLevel2TheLiftRunsAtTheTargetSpot () {
		ForkliftCollisionScript forklift = Forklift ("Level2");
		forklift.SendMessage ("OnCollisionEnter", new Collision (Box (1).gameObject));
		// In Level2 the pickup leaves the controls on; they go only at the target spot.
		Assert.True (controls.activeSelf);
		forklift.SendMessage ("OnTriggerEnter", targetSpot.AddComponent<Collider> ());
		Assert.False (controls.activeSelf);
		Assert.True (GameObject.Find ("LiftMode").GetComponent<Animator> ().GetBool ("PlayAnim"));
	}

	[Fact]
	public void EveryBoxMustBeDeliveredAndEachCountsOnce () {
		Scene.Load ("Level5");
		Yard (2);
		Scene.Run (0.1f);
		string log = Scene.Output (() => targetSpot.SendMessage ("OnTriggerEnter", Box (1)));
		Assert.Contains ("SendMessage ChangeTarget has no receiver!", log);
		Assert.True (targetArrow.activeSelf);
		Assert.False (targetSpot.activeSelf);

		targetSpot.SetActive (true);
		// Delivering the same box again must not finish the level.
		targetSpot.SendMessage ("OnTriggerEnter", Box (1));
		Assert.False (targetSpot.GetComponent<Rigidbody> ().isKinematic);

		targetSpot.SetActive (true);
		targetSpot.SendMessage ("OnTriggerEnter", Box (2));
		Assert.True (targetSpot.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (controls.activeSelf);
		// Find also gives null for hidden objects, so LiftMode and LiftControls may be either
		// hidden or gone.
		Assert.Null (GameObject.Find ("LiftMode"));
		Assert.Null (GameObject.Find ("LiftControls"));
		Assert.False (dialog.activeSelf);
		// The dialog shows only after a wait, which a run of about a second covers.
		Scene.Run (1.1f);
		Assert.True (dialog.activeSelf);
	}

	[Fact]
	public void InLevel10TheLastBoxHandsOverToThePlane () {
		Scene.Load ("Level10");
		BoxTargetScript target = Yard (1);
		GameObject forkliftData = Scene.Make ("ForkLift Data");
		target.planeData = Scene.Make ("Plane Data", null, false);
		Scene.Run (0.1f);
		// In Level10 the last box switches from the forklift's objects to the plane's, and the
		// controls stay on.
		targetSpot.SendMessage ("OnTriggerEnter", Box (1));
		Assert.False (forkliftData.activeSelf);
		Assert.True (target.planeData.activeSelf);
		Assert.True (controls.activeSelf);
	}
}
