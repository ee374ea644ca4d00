using UnityEngine;

/// <summary>
/// Error screen of the menu and the hunt result; no script calls into it.
/// </summary>
public class ErrorScreenHandler : MonoBehaviour {
}
