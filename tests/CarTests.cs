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

	string LoadTwoCars<T> () where T : MonoBehaviour, new () {
		Trailer<T> (2);
		Collider first = Car ("Car1"), second = Car ("Car2");
		Scene.Run (0.1f);
		Assert.False (arrow.activeSelf);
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
		Scene.ShowsInTurn (animation, 1, dialog, 4.5f);
		return log;
	}

	[Fact]
	public void TwoCarsGoIntoTheTrailerSlotBySlotWithTheSecondVariant () {
		Scene.Load ("Level4");
		LoadTwoCars<CarColliderScript2> ();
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
		Scene.StayUntil (car.gameObject, road, () => gauge.fillAmount > 0);
		Assert.Equal (0, gauge.fillAmount);

		Scene.StayUntil (car.gameObject, parking, () => !gauge.gameObject.activeSelf);
		Scene.ShowsInTurn (car.levelCompleteAnimation, 0.1f, car.levelCompleteDialog, 4);
	}
}
