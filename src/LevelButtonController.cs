/*
 * Sets one episode button to its unlocked or locked look and forwards presses to its
 * LevelButtonsInitializer, which init must supply before any press.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {

	public static int MaxUnlockedLevel = 1;
	public GameObject currentState;
	public GameObject lockedState;
	LevelButtonsInitializer initHandler;
	public int Episode=1;
	public int unlockCash =1;
	// Use this for initialization
	public void init(int currentCash,LevelButtonsInitializer initalizer){
		initHandler = initalizer;
		currentState = transform.FindChild ("SerialCurrent").gameObject;
		lockedState = transform.FindChild ("SerialNew").gameObject;
		
		if(PreferenceManager.getEpisodeUnlockedStatus(Episode)){
			currentState.SetActive(true);
			lockedState.SetActive(false);
			// The GameObject name must parse as an int. The highest name among unlocked buttons
			// becomes MaxUnlockedLevel, which the initializer resets to 1 before each pass; for
			// example, unlocked buttons 1, 2 and 3 leave it at 3.
			if(int.Parse(gameObject.name) > MaxUnlockedLevel){
				MaxUnlockedLevel = int.Parse(gameObject.name);
			}
		}else{
			currentState.SetActive(false);
			lockedState.SetActive(true);
		}
	}
	
	void OnSerialHuntPressed(){
		GAManager.LogDesignEvent("Splash:Menu:Play:Episode"+Episode);
		initHandler.LevelSelected(this);
	}

	void UnlockEpisode(){
		GAManager.LogDesignEvent("Splash:Menu:Play:Episode"+Episode+":Unlock");
		initHandler.unlockEpisode (this);
	}
}
