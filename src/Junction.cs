/*
 * Rotates a junction a quarter turn per tap and counts a HUD move, ignoring taps while a turn is
 * running.
 */
using UnityEngine;

public class Junction : MonoBehaviour {

	public ActionScript tutorialAction;
    bool isRotating = false;
	public bool isActive = true;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //Rotate on tap
    public void OnMouseDown()
    {
        if (isActive && !isRotating)
        {
			gameObject.GetComponent<AudioSource>().Play();
            isRotating = true;
            Hud.IncrementMoveCounter();
            // iTween calls the oncomplete method by name, so the string must match OnCompelte
            // exactly or isRotating never clears; y of 0.25 is a quarter of a full turn.
            iTween.RotateBy(gameObject, iTween.Hash("y", .25f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompelte"));
        }
		// The tutorial step passes on every tap, even when the junction is inactive or still
		// turning.
		if (tutorialAction != null)
		{
			tutorialAction.PassTutorialAction();
		}
	}

    void OnCompelte()
    {
        isRotating = false;
    }

	public void ActivateJunction(bool pIsActive)
	{
		isActive = pIsActive;
	}
}
