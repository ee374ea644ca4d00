/*
 * Shows the 12-slot map of the current episode. On enable it slides in and marks slots before the
 * player's level as done, that level as current with a pulsing scale, and later levels as locked.
 * The slot comes from PreferenceManager.getLevelNumber() modulo 12. When LevelSwitchFromMenu is
 * set, the level button starts that level; otherwise it only closes the map.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;

	public float tweenTime;
	int currentLevel=0;
	public LevelCompleteFailScript LevelScript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		if(Constants.LevelSwitchFromMenu){
			LeanTween.moveLocalY (gameObject, 0, tweenTime).setEase (LeanTweenType.easeOutBack);
		}else{
			LeanTween.moveLocalY (gameObject, -270, tweenTime).setEase (LeanTweenType.easeOutBack);
		}
		currentLevel = PreferenceManager.getLevelNumber ();
		// levels needs at least 12 entries. For level 14, 14 % 12 − 1 = 1, so slot 0 is done, slot
		// 1 is current and shows 14, and slots 2 to 11 are locked.
		for (int i = 0; i < 12; i++) {
			if(i < (currentLevel%12) -1){
				levels[i].collider.enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = "";
				// Cancelling stops any pulse still running on this slot.
				LeanTween.cancel(levels[i]);
			}else if(i == (currentLevel%12)-1){
				levels[i].collider.enabled = true;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
				LeanTween.scale(levels[i].gameObject,new Vector3(1.2f,1.2f,1),0.3f).setLoopPingPong();
			}else if(i > (currentLevel%12)-1){
				levels[i].collider.enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(5);
				levels[i].gameObject.GetComponentInChildren<TextMesh>().text = "";
				LeanTween.cancel(levels[i]);
			}
		}
		// A multiple of 12 gives index −1, which the loop marks all locked, so the eleven earlier
		// slots are shown done and the last slot is made current here.
		if (currentLevel % 12 == 0) {
			for (int i = 0; i < 11; i++)
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
			levels[11].collider.enabled = true;
			levels[11].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
			Debug.Log ("CurrentLevel"+currentLevel);
			levels[11].gameObject.GetComponentInChildren<TextMesh>().text = currentLevel.ToString();
			LeanTween.scale(levels[11].gameObject,new Vector3(1.2f,1.2f,1),0.3f).setLoopPingPong();
		}
	}

	public void onBack(){
		this.gameObject.SetActive (false);
		if(Constants.LevelSwitchFromMenu){
			// Moves the panel back to its start position so the next OnEnable slides it in again.
			LeanTween.moveLocalY (gameObject, 538.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
		}else{
			LeanTween.moveLocalY (gameObject, 270.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
		}
	}

	public void onLevelButton(){
		if (Constants.LevelSwitchFromMenu) {
			// Starts the level the map shows as current.
			Constants.selectedLevel = (currentLevel - 1) % 12 + 1;
			SwitchScreenScript.Target = "EP" + Constants.selectedEpisode + "LVL" + Constants.selectedLevel;
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Application.LoadLevel("LoadingScene");
		}
		else 
		{
			LeanTween.moveLocalY (gameObject, 270.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
			gameObject.SetActive (false);
		}
	}
}
