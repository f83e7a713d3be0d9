/*
 * Checks how the plane reacts to collisions and triggers, plus the conveyor belt and the cube
 * launch in the cargo levels. Each test loads a level, builds the plane and the objects the
 * scripts look up by name, sends physics messages directly with SendMessage, and advances time in
 * 0.1 s frames to see when dialogs, animations and explosions appear.
 */
using UnityEngine;
using Xunit;

public class PlaneTests {

	/// <summary>
	/// Gives the plane a Rigidbody and inactive fail, complete and animation objects, plus the
	/// camera rig and a Canvas whose first child is an inactive Help. It then runs one frame so the
	/// script can start before any message arrives.
	/// </summary>
	static PlaneCollisionDetection Plane () {
		PlaneCollisionDetection plane = Scene.Make ("Plane").AddComponent<PlaneCollisionDetection> ();
		plane.gameObject.AddComponent<Rigidbody> ();
		plane.levelFailDialog = Scene.Make ("LevelFail", null, false);
		plane.levelCompleteDialog = Scene.Make ("LevelComplete", null, false);
		plane.levelCompleteAnimation = Scene.Make ("LevelCompleteAnimation", null, false);
		Scene.Make ("Propellor Plane Camera Rig");
		Scene.Make ("Help", Scene.Make ("Canvas"), false);
		Scene.Run (0.1f);
		return plane;
	}

	[Fact]
	public void ACrashExplodesOnThePlaneAndFailsTheLevel () {
		Scene.Load ("Level11");
		PlaneCollisionDetection plane = Plane ();
		GameObject road = Scene.Make ("Runway");
		road.tag = "Road";
		// A collision with an object tagged Road does not explode the plane.
		plane.SendMessage ("OnCollisionEnter", new Collision (road));
		Assert.Null (GameObject.Find ("explosion(Clone)"));

		plane.SendMessage ("OnCollisionEnter", new Collision (Scene.Make ("Tower")));
		// An untagged object explodes the plane, and the explosion clone is parented under the
		// plane's transform.
		Assert.Same (plane.transform, GameObject.Find ("explosion(Clone)").transform.parent);
		// The fail dialog is expected between 2.8 s and 3.2 s after the crash.
		Scene.Run (2.8f);
		Assert.False (plane.levelFailDialog.activeSelf);
		Scene.Run (0.4f);
		Assert.True (plane.levelFailDialog.activeSelf);
	}

	[Fact]
	public void TwoSecondsInsideAnObstacleTriggerExplodeOnceAndFailTheLevel () {
		Scene.Load ("Level11");
		PlaneCollisionDetection plane = Plane ();
		Collider cloud = Scene.Make ("Cloud").AddComponent<Collider> ();
		// A stay arrives on every 0.1 s frame; a single child afterwards means that repeated stays
		// produced only one explosion before the level failed.
		Scene.StayUntil (plane.gameObject, cloud, () => plane.levelFailDialog.activeSelf);
		Assert.True (plane.levelFailDialog.activeSelf);
		Assert.Equal (1, plane.transform.childCount);
	}

	[Fact]
	public void TheOceanFailsTheLevelSooner () {
		Scene.Load ("Level11");
		PlaneCollisionDetection plane = Plane ();
		// OceanWater sends PlaneDestroyed, which has no receiver here, and the fail dialog shows
		// within 0.9 s, sooner than after a crash.
		string log = Scene.Output (() => plane.SendMessage ("OnTriggerEnter", Scene.Make ("OceanWater").AddComponent<Collider> ()));
		Assert.Contains ("SendMessage PlaneDestroyed has no receiver!", log);
		Scene.Run (0.9f);
		Assert.True (plane.levelFailDialog.activeSelf);
	}

	[Fact]
	public void ParkingSpotLandsThePlaneAndPlaneHelpShowsForAWhile () {
		Scene.Load ("Level12");
		PlaneCollisionDetection plane = Plane ();
		plane.transform.localEulerAngles = new Vector3 (5, 20, 3);
		GameObject spot = Scene.Make ("ParkingSpot");
		spot.transform.localPosition = new Vector3 (1, 2, 3);
		spot.transform.localEulerAngles = new Vector3 (4, 90, 6);
		plane.SendMessage ("OnTriggerEnter", spot.AddComponent<Collider> ());
		Assert.True (plane.rigidbody.isKinematic);
		Assert.Equal (spot.transform.localPosition, plane.transform.localPosition);
		// Landing copies the spot's position and keeps only its y angle: the spot's (4, 90, 6)
		// becomes (0, 90, 0), replacing the plane's (5, 20, 3).
		Assert.Equal (new Vector3 (0, 90, 0), plane.transform.localEulerAngles);
		// The complete animation shows about 1 s after landing, and the dialog by 4.5 s.
		Scene.ShowsInTurn (plane.levelCompleteAnimation, 1, plane.levelCompleteDialog, 4.5f);

		GameObject help = GameObject.Find ("Canvas").transform.GetChild (0).gameObject;
		// PlaneHelp shows the Canvas's first child, which hides again within 5.1 s.
		plane.SendMessage ("OnTriggerEnter", Scene.Make ("PlaneHelp").AddComponent<Collider> ());
		Assert.True (help.activeSelf);
		Scene.Run (5.1f);
		Assert.False (help.activeSelf);
	}

	[Fact]
	public void TheConveyorBeltStopsThenMoves () {
		Scene.Load ("Level5");
		GameObject belt = Scene.Make ("ConveyerBelt");
		Animation animation = belt.AddComponent<Animation> ();
		belt.AddComponent<Rigidbody> ();
		Scene.Make ("Conveyer").AddComponent<ConveyerScript> ().ConveyerBelt = belt;
		Scene.Run (0.1f);
		// The move clip's speed is set to 6 at start; by 1.2 s the belt is held kinematic and
		// stopped, and by 2.4 s it moves again.
		Assert.Equal (6, animation ["move"].speed);
		Scene.Run (1.1f);
		Assert.True (belt.rigidbody.isKinematic);
		Assert.False (animation.IsPlaying ("move"));
		Scene.Run (1.2f);
		Assert.True (animation.IsPlaying ("move"));
	}

	[Fact]
	public void TheCubeIsLaunchedWhileTheTruckIsHeldAndEntersThePlane () {
		Scene.Load ("Level9");
		CubeVelocityScript cube = Scene.Make ("Cube").AddComponent<CubeVelocityScript> ();
		cube.gameObject.AddComponent<Rigidbody> ();
		cube.plane = Scene.Make ("Plane");
		PlaneTriggerScript trigger = cube.plane.AddComponent<PlaneTriggerScript> ();
		cube.Truck = Scene.Make ("Truck");
		cube.Truck.AddComponent<Rigidbody> ();
		cube.Trailer = Scene.Make ("Trailer");
		cube.Trailer.AddComponent<Rigidbody> ();
		Scene.Run (1.2f);
		Assert.True (cube.Truck.rigidbody.isKinematic && cube.Trailer.rigidbody.isKinematic);
		// While the cube is launched at (0, 0, -14), the truck and trailer are held kinematic; by
		// 7.3 s in total both are released.
		Assert.Equal (new Vector3 (0, 0, -14), cube.rigidbody.velocity);
		Scene.Run (6.1f);
		Assert.False (cube.Truck.rigidbody.isKinematic || cube.Trailer.rigidbody.isKinematic);

		// A Trailer Barrier entering the plane does not count as the cube; only the cube's own
		// collider sets cubeEntered.
		cube.plane.SendMessage ("OnTriggerEnter", Scene.Make ("Trailer Barrier").AddComponent<Collider> ());
		Assert.False (trigger.cubeEntered);
		cube.plane.SendMessage ("OnTriggerEnter", cube.gameObject.AddComponent<Collider> ());
		Assert.True (trigger.cubeEntered);
	}
}
