using UnityEngine;

/// <summary>
/// Counts RemainingSeconds down to zero.
/// </summary>
public class GenericTimer : MonoBehaviour {

	public float RemainingSeconds;

	void Update () {
		if(RemainingSeconds > 0)
			RemainingSeconds = Mathf.Max(0f, RemainingSeconds - Time.deltaTime);
	}
}
