/*
 * Static fields shared across scenes: the scene the Loading scene should open, gameplay and
 * game-over flags, box counters and an ad counter. They keep their values across scene loads.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	public static string sceneToLoad = "MainMenu";

	public static bool wasInGamePlay = false;
	public static bool isGameOver = false;
	public static int numOfBoxes = 0;
	public static int numOfTotalBoxes = 0;
	public static int numOfDestroyedBoxes = 0;
	public static int AdShowTime = 1;
}
