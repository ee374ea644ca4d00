using UnityEngine;

/// <summary>
/// Pulses the object's scale while enabled.
/// </summary>
public class ScaleAnimation : MonoBehaviour {

	public float scale = 1.2f;
	public float time = 0.3f;

	void OnEnable () {
		LeanTween.scale(gameObject, Vector3.one * scale, time).setLoopPingPong();
	}

	void OnDisable () {
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
	}
}
