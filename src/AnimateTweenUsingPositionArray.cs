using UnityEngine;
using System;

/// <summary>
/// A panel with a list of local positions; MoveToPostion tweens it to one of them.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour {

	public Vector3[] positions;
	public float tweenTime = 0.5f;
	public int currentPosition = 0;

	/// <summary>
	/// Tweens to positions[index] after the delay, then calls onComplete. With disableOnComplete
	/// the object is deactivated once it arrives.
	/// </summary>
	public void MoveToPostion(int index, bool disableOnComplete = false, float delay = 0f, Action onComplete = null)
	{
		currentPosition = index;
		LeanTween.moveLocal(gameObject, positions[index], tweenTime).setDelay(delay).setOnComplete(() => {
			if(disableOnComplete)
				gameObject.SetActive(false);
			if(onComplete != null)
				onComplete();
		});
	}
}
