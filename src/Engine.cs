using UnityEngine;

/// <summary>
/// A level's train engine; it or its parent carries the engine sound.
/// </summary>
public class Engine : MonoBehaviour {
}
