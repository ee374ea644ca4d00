// Stand-in for the iTween plug-in: a tween completes on the frame loop after its time; then the
// end value is applied and the "oncomplete" message is sent to the target. No easing maths.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Rotates by the given fractions of a full turn.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Vector3 turn = new Vector3(Amount(args, "x"), Amount(args, "y"), Amount(args, "z")) * 360f;
		Host.Schedule(Amount(args, "time"), target, () => {
			target.transform.localRotation.eulerAngles = target.transform.localRotation.eulerAngles + turn;
			if(args.ContainsKey("oncomplete"))
				target.SendMessage((string)args["oncomplete"]);
		});
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Host.Schedule(time, target, () => target.transform.localScale = scale);
	}

	static float Amount(Hashtable args, string key)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f;
	}
}
