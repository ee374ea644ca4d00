// Stand-in for the LeanTween plug-in: a tween completes on the frame loop after its delay and
// time; then the end value is applied and onComplete runs. No easing maths; ping-pong loops
// never complete.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear, easeSpring, easeInBack, easeOutElastic, easeOutBack
}

public class LTDescr
{
	internal GameObject target;
	internal Host.Timer timer;
	internal Action apply;
	Action onComplete;
	Action<float, object> onUpdate;
	object onUpdateParam;
	float to;

	internal LTDescr(GameObject target, float time, Action apply)
	{
		this.target = target;
		this.apply = apply;
		timer = Host.Schedule(time, target, Complete);
	}

	internal LTDescr(GameObject target, Action<float, object> onUpdate, float to, float time) : this(target, time, null)
	{
		this.onUpdate = onUpdate;
		this.to = to;
	}

	void Complete()
	{
		LeanTween.tweens.Remove(this);
		if(apply != null)
			apply();
		if(onUpdate != null)
			onUpdate(to, onUpdateParam);
		if(onComplete != null)
			onComplete();
	}

	public LTDescr setDelay(float delay) { timer.due += delay; return this; }
	public LTDescr setEase(LeanTweenType easeType) { return this; }
	/// <summary>
	/// Here the tween is cancelled, so the object never changes; LeanTween swings it to the end
	/// value and back endlessly.
	/// </summary>
	public LTDescr setLoopPingPong() { timer.cancelled = true; return this; }
	public LTDescr setLoopCount(int loopCount) { return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { return this; }
	public LTDescr setOnUpdateParam(object param) { onUpdateParam = param; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(LTDescr d)
	{
		tweens.Add(d);
		return d;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(gameObject, time, () => gameObject.transform.localPosition = to));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(gameObject, time, () => gameObject.transform.localPosition.y = to));
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(gameObject, time, () => gameObject.transform.localRotation.eulerAngles = to));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(gameObject, time, () => gameObject.transform.localScale = to));
	}

	public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
	{
		// from is ignored and onUpdate runs once, with to, at the end; LeanTween calls it each
		// frame with values from from to to.
		return Add(new LTDescr(gameObject, callOnUpdate, to, time));
	}

	public static void cancel(GameObject gameObject)
	{
		foreach(LTDescr d in tweens.FindAll(t => t.target == gameObject))
		{
			d.timer.cancelled = true;
			tweens.Remove(d);
		}
	}
}
