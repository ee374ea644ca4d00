/*
 * Turns the first touch on iPhone and Android, or a left click in the Windows and OSX editors,
 * into a raycast and rotates the junction that was hit. No input is read while the HUD is paused
 * or the tutorial runs, or on other platforms.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Hud.IsPaused)
			return;

		if(TutorialScript.tutorialStarted)
			return;
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
		{
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{          
					checkTouch(Input.GetTouch(0).position);  
				}
			}
		}
		else if ( Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor )
		{
			if(Input.GetMouseButtonDown(0))
			{
				checkTouch(Input.mousePosition);
			}
		}
	}

	void checkTouch(Vector3 pos)
	{
		RaycastHit objHit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(pos),out objHit))
		{
			Debug.Log(objHit.collider.name);
		}
		// On a miss the out hit keeps a null collider, so this returns; only a collider whose
		// parent is tagged Junction starts a rotation.
		if(objHit.collider == null)
			return;
		GameObject obj = objHit.collider.gameObject;
		if(obj.transform.parent != null && obj.transform.parent.gameObject.tag == "Junction")
		{
			obj.transform.parent.GetComponent<Junction> ().OnMouseDown();
		}
	}
}
