using UnityEngine;
using System;

/// <summary>
/// Sound and music switches, and small tween and maths helpers.
/// </summary>
public static class Methods {

	public static bool isSoundEnabled = true;
	public static bool isMusicEnabled = true;

	public static void playSound(AudioSource source)
	{
		if(isSoundEnabled && source != null)
		{
			source.Play();
		}
	}

	public static void playMusic(AudioSource source)
	{
		if(isMusicEnabled && source != null)
		{
			source.Play();
		}
	}

	public static void stopMusic(AudioSource source)
	{
		if(source != null)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// How far current has come down from max toward min: 0 at max, 1 at min.
	/// </summary>
	public static float getPercentage(float min, float max, float current)
	{
		return (max - current) / (max - min);
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
	}

	public static void TweenBubble(GameObject target, Vector3 from, Vector3 to, float time, LeanTweenType ease, Action onComplete)
	{
		TweenBubble(target, from, to, time, 0f, ease, onComplete);
	}

	/// <summary>
	/// Sets the scale to from, then scales to to after the delay.
	/// </summary>
	public static void TweenBubble(GameObject target, Vector3 from, Vector3 to, float time, float delay, LeanTweenType ease, Action onComplete)
	{
		target.transform.localScale = from;
		LeanTween.scale(target, to, time).setDelay(delay).setEase(ease).setOnComplete(onComplete);
	}
}
