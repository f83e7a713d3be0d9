using UnityEngine;

/// <summary>
/// Holds the objective of each level; GamePlayScript asks it for the selected level's objective.
/// </summary>
public class LevelSelectionScript : MonoBehaviour {

	// One objective a level, Level1 first.
	string[] objectives = {
		"Park both Cars inside the Trailer and fuel the Second Car",
		"Load the Boxes on the Truck with the Forklift",
		"Park both Cars inside the Trailer",
		"Park the Cars inside the Trailer",
		"Load the Boxes on the Truck with the Forklift",
		"Pick up the Boxes with the Forklift and load the Truck",
		"Park the Cars inside the Trailer",
		"Load the Cars into the Trailer and deliver them",
		"Load the Cars into the Trailer and deliver them",
		"Load the Boxes with the Forklift, then fly the Plane",
		"Fly the Cargo Plane to its destination",
		"Fly the Cargo Plane to its destination"
	};

	// Stores the objective of the level in "Selected Level" under "Objective".
	public void GetLevelData () {
		int level = PlayerPrefs.GetInt ("Selected Level");
		if (level >= 1 && level <= objectives.Length)
			PlayerPrefs.SetString ("Objective", objectives [level - 1]);
	}
}
