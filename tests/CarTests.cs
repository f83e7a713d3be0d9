using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests {

	GameObject slots, controls, dialog, animation, arrow;
	Image gauge;

	// TrailerColliders with its two slots and the script of T on it, and the screens it drives.
	dynamic Trailer<T> (int totalCars) where T : MonoBehaviour, new () {
		slots = Scene.Make ("TrailerColliders");
		Scene.Make ("TrailerCollider1", slots);
		Scene.Make ("TrailerCollider2", slots, false);
		gauge = Scene.Make ("ParkingFiller").AddComponent<Image> ();
		controls = Scene.Make ("Controls");
		dialog = Scene.Make ("LevelComplete", null, false);
		animation = Scene.Make ("LevelCompleteAnimation", null, false);
		arrow = Scene.Make ("FuelFillingArrow");
		Scene.Make ("MAIN");
		Scene.Make ("Main Camera");
		dynamic script = slots.AddComponent<T> ();
		script.totalCars = totalCars;
		script.controls = controls;
		script.levelCompleteDialog = dialog;
		script.levelCompleteAnimation = animation;
		script.fuelFillingArrow = arrow;
		return script;
	}

	// A car whose body, two parents above its "Car"-tagged collider, holds the Rigidbody.
	static Collider Car (string name) {
		GameObject body = Scene.Make (name);
		body.AddComponent<Rigidbody> ();
		GameObject collider = Scene.Make (name + "Collider", Scene.Make (name + "Frame", body));
		collider.tag = "Car";
		return collider.AddComponent<Collider> ();
	}

	/// <summary>
	/// Shared by both trailer script variants. After the first car, its slot closes, the second
	/// opens, the gauge is emptied and the fuel arrow shows. After the second car, the controls and
	/// gauge hide and the end screens follow. The returned log covers only the first car's stage.
	/// </summary>
	string LoadTwoCars<T> () where T : MonoBehaviour, new () {
		Trailer<T> (2);
		Collider first = Car ("Car1"), second = Car ("Car2");
		Scene.Run (0.1f);
		Assert.False (arrow.activeSelf);
		// Nothing in this scene implements SwitchCar, so the missing-receiver line shows the
		// message is still sent.
		string log = Scene.Output (() => Scene.StayUntil (slots, first, () => first.transform.parent.parent.rigidbody.isKinematic));
		Assert.False (slots.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (slots.transform.GetChild (1).gameObject.activeSelf);
		Assert.Equal (0, gauge.fillAmount);
		Assert.True (arrow.activeSelf);
		Assert.Contains ("SendMessage SwitchCar has no receiver!", log);

		Scene.StayUntil (slots, second, () => second.transform.parent.parent.rigidbody.isKinematic);
		Assert.False (slots.transform.GetChild (1).gameObject.activeSelf);
		Assert.False (controls.activeSelf);
		Assert.False (gauge.gameObject.activeSelf);
		// Expects the animation first and the dialog later, with 1 and 4.5 as the waits passed for
		// each.
		Scene.ShowsInTurn (animation, 1, dialog, 4.5f);
		return log;
	}

	[Fact]
	public void TwoCarsGoIntoTheTrailerSlotBySlot () {
		Scene.Load ("Level4");
		GameObject map = Scene.Make ("Map");
		GameObject dot = Scene.Make ("playerdot1", map);
		Scene.Make ("playerdot2", map);
		Scene.Make ("Trailer", map);
		GameObject done = Scene.Make ("Done", map, false);
		string log = LoadTwoCars<CarColliderScript> ();
		// In Level4 the first car's parking also sends Change_camera, hides the first map dot and
		// shows Done.
		Assert.Contains ("SendMessage Change_camera has no receiver!", log);
		Assert.False (dot.activeSelf);
		Assert.True (done.activeSelf);
	}

	[Fact]
	public void TwoCarsGoIntoTheTrailerSlotBySlotWithTheSecondVariant () {
		Scene.Load ("Level4");
		LoadTwoCars<CarColliderScript2> ();
	}

	[Fact]
	public void InLevel1TheSecondSlotOpensOnlyOnceTheSecondCarIsFuelled () {
		Scene.Load ("Level1");
		Trailer<CarColliderScript> (2);
		GameObject dot2 = Scene.Make ("playerdot2");
		Collider first = Car ("Car1"), second = Car ("Car2");
		// The fuel script sits on the second car's body and names it as sportsCoupe2, so fuelling
		// applies to that car.
		FuelFillingScript fuel = second.transform.parent.parent.gameObject.AddComponent<FuelFillingScript> ();
		fuel.sportsCoupe2 = fuel.gameObject;
		fuel.fuelCamera = Scene.Make ("FuelCamera");
		Image fuelGauge = Scene.Make ("FuelFiller").AddComponent<Image> ();
		Collider station = Scene.Make ("ParkingStatic3").AddComponent<Collider> ();
		Scene.Run (0.1f);
		Assert.False (dot2.activeSelf);

		// In Level1 the first car's parking shows the second car's dot but leaves the second slot
		// shut.
		Scene.StayUntil (slots, first, () => first.transform.parent.parent.rigidbody.isKinematic);
		Assert.True (dot2.activeSelf);
		Assert.False (slots.transform.GetChild (1).gameObject.activeSelf);

		// Halfway through filling, the fuel camera is on and the car is frozen as kinematic.
		Scene.StayUntil (fuel.gameObject, station, () => fuelGauge.fillAmount > 0.5f);
		Assert.True (fuel.fuelCamera.activeSelf);
		Assert.True (fuel.rigidbody.isKinematic);
		// Once the arrow hides, fuelling is over: the gauge is back at 0, the camera is off, the
		// car is free and the second slot is open.
		Scene.StayUntil (fuel.gameObject, station, () => !arrow.activeSelf);
		Assert.Equal (0, fuelGauge.fillAmount);
		Assert.False (fuel.fuelCamera.activeSelf);
		Assert.False (fuel.rigidbody.isKinematic);
		Assert.True (slots.transform.GetChild (1).gameObject.activeSelf);

		// Fuelling is done once only.
		Scene.StayUntil (fuel.gameObject, station, () => fuel.fuelCamera.activeSelf);
		// Further stays at the station leave the gauge at 0 and the camera off.
		Assert.Equal (0, fuelGauge.fillAmount);
		Assert.False (fuel.fuelCamera.activeSelf);
	}

	[Fact]
	public void TwoStageParkingSwitchesCarThenEndsTheLevel () {
		Scene.Load ("Level7");
		Image gauge = Scene.Make ("ParkingFiller").AddComponent<Image> ();
		CarDestinationScript car = Scene.Make ("Car").AddComponent<CarDestinationScript> ();
		// Collider1 and Collider2 are the two stages; after the first frame only Collider1 is
		// active.
		Collider first = (car.Collider1 = Scene.Make ("Collider1")).AddComponent<Collider> ();
		Collider second = (car.Collider2 = Scene.Make ("Collider2")).AddComponent<Collider> ();
		car.levelCompleteDialog = Scene.Make ("LevelComplete", null, false);
		car.levelCompleteAnimation = Scene.Make ("LevelCompleteAnimation", null, false);
		Scene.Make ("MAIN");
		Scene.Make ("Main Camera");
		Scene.Run (0.1f);
		Assert.False (car.Collider2.activeSelf);

		// The first stage ends when Collider1 hides. The gauge restarts from 0 for Collider2, and
		// SwitchCar and Change_camera both go unanswered.
		string log = Scene.Output (() => Scene.StayUntil (car.gameObject, first, () => !car.Collider1.activeSelf));
		Assert.Equal (0, gauge.fillAmount);
		Assert.True (car.Collider2.activeSelf);
		Assert.Contains ("SendMessage SwitchCar has no receiver!", log);
		Assert.Contains ("SendMessage Change_camera has no receiver!", log);

		Scene.StayUntil (car.gameObject, second, () => !gauge.gameObject.activeSelf);
		Scene.ShowsInTurn (car.levelCompleteAnimation, 0.1f, car.levelCompleteDialog, 4);
	}

	[Fact]
	public void ParkingFillsOnlyInParkingAndEndsTheLevel () {
		Scene.Load ("Level5");
		Image gauge = Scene.Make ("ParkingFiller").AddComponent<Image> ();
		CarParkingScript car = Scene.Make ("Car").AddComponent<CarParkingScript> ();
		car.levelCompleteDialog = Scene.Make ("LevelComplete", null, false);
		car.levelCompleteAnimation = Scene.Make ("LevelCompleteAnimation", null, false);
		Collider road = Scene.Make ("Road").AddComponent<Collider> ();
		Collider parking = Scene.Make ("Parking1").AddComponent<Collider> ();
		Scene.Run (0.1f);
		// Stays in the road collider must never fill the gauge, so the condition is expected never
		// to hold.
		Scene.StayUntil (car.gameObject, road, () => gauge.fillAmount > 0);
		Assert.Equal (0, gauge.fillAmount);

		Scene.StayUntil (car.gameObject, parking, () => !gauge.gameObject.activeSelf);
		Scene.ShowsInTurn (car.levelCompleteAnimation, 0.1f, car.levelCompleteDialog, 4);
	}

	[Fact]
	public void LeavingATriggerEmptiesTheGauge () {
		Scene.Load ("Level7");
		Trailer<CarColliderScript> (2);
		Collider car = Car ("Car1");
		CarParkingScript parking = Scene.Make ("Car2").AddComponent<CarParkingScript> ();
		CarDestinationScript destination = Scene.Make ("Car3").AddComponent<CarDestinationScript> ();
		destination.Collider1 = Scene.Make ("Collider1");
		destination.Collider2 = Scene.Make ("Collider2");
		FuelFillingScript fuel = car.transform.parent.parent.gameObject.AddComponent<FuelFillingScript> ();
		fuel.sportsCoupe2 = fuel.gameObject;
		fuel.fuelCamera = Scene.Make ("FuelCamera");
		Image fuelGauge = Scene.Make ("FuelFiller").AddComponent<Image> ();
		Scene.Run (0.1f);
		// Each of the four gauge scripts must empty its gauge when the car leaves its zone partway
		// through filling.
		Leave (slots, car, gauge);
		Leave (parking.gameObject, Scene.Make ("Parking").AddComponent<Collider> (), gauge);
		Leave (destination.gameObject, destination.Collider1.AddComponent<Collider> (), gauge);
		Leave (fuel.gameObject, Scene.Make ("ParkingStatic3").AddComponent<Collider> (), fuelGauge);
	}

	/// <summary>
	/// Fills past half first, so that the reset to 0 on exit is visible.
	/// </summary>
	static void Leave (GameObject receiver, Collider zone, Image gauge) {
		Scene.StayUntil (receiver, zone, () => gauge.fillAmount > 0.5f);
		receiver.SendMessage ("OnTriggerExit", zone);
		Assert.Equal (0, gauge.fillAmount);
	}
}
