using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests {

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
