using UnityEngine;

/// <summary>
/// Level tutorial; while it runs, taps are left to its own steps.
/// </summary>
public class TutorialScript : MonoBehaviour {

	public static bool tutorialStarted = false;
}
