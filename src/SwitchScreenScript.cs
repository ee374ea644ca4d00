using UnityEngine;

/// <summary>
/// Script of "LoadingScene": loads the scene named in Target.
/// </summary>
public class SwitchScreenScript : MonoBehaviour {

	public static string Target;

	void Start () {
		Application.LoadLevel(Target);
	}
}
