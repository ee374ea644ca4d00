using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies a source text into this object's TextMesh when enabled, or for every copy on ForceUpdateAll.
/// </summary>
public class CopyTextOnEnable : MonoBehaviour {

	public TextMesh source;
	static List<CopyTextOnEnable> all = new List<CopyTextOnEnable>();

	void OnEnable () {
		all.Add(this);
		Copy();
	}

	void OnDisable () {
		all.Remove(this);
	}

	void Copy () {
		GetComponent<TextMesh>().text = source.text;
	}

	public static void ForceUpdateAll () {
		foreach(CopyTextOnEnable c in all)
			c.Copy();
	}
}
