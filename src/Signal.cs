using UnityEngine;

/// <summary>
/// A level's signal; its object carries the signal sound.
/// </summary>
public class Signal : MonoBehaviour {
}
