using UnityEngine;

/// <summary>
/// One tutorial step: passing it marks it done and hides its hint.
/// </summary>
public class ActionScript : MonoBehaviour {

	public GameObject hint;
	public bool isDone = false;

	public void PassTutorialAction()
	{
		isDone = true;
		hint.SetActive(false);
	}
}
