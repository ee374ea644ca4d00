/*
 * Sets up the episode buttons, each a child of this transform that holds a LevelButtonController.
 * It turns their presses into a chosen episode and a call to MainMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelButtonsInitializer : MonoBehaviour {
	int selectedLevel;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	ScaleAnimation anim;
	public AnimateTweenUsingPositionArray LEvels;

	// Use this for initialization
	void Start () {
		refreshEpisodeScreen ();
	}

	public void refreshEpisodeScreen(){
		StartCoroutine (init ());
	}
	
	IEnumerator init(){
		yield return new WaitForSeconds(0.2f);
		int cash = PreferenceManager.getPlayerCash ();
		int max = transform.childCount;
		// MaxUnlockedLevel is static, so it is reset before the buttons recompute it; otherwise a
		// refresh would keep an older, higher value.
		LevelButtonController.MaxUnlockedLevel = 1;
		for(int i = 0; i < max; i++){
			transform.GetChild(i).GetComponent<LevelButtonController>().init(cash,this);
		}
	}

	public void LevelSelected(LevelButtonController info){
		Constants.selectedEpisode = info.Episode;
		FindObjectOfType<MainMenu> ().SendMessage ("ShowLevels");
	}

	public void unlockEpisode(LevelButtonController info){
		Constants.selectedEpisode = info.Episode;
		FindObjectOfType<MainMenu> ().UnlockEpisodeWithCash(info.unlockCash);
	}


	public void setScrollPos(LevelButtonController info){
		Vector3 firstBtnPos = content.position;
		Vector3 secondBtnPos = info.transform.position;

		firstBtnPos.y = 0;
		firstBtnPos.z = 0;
		secondBtnPos.y = 0;
		secondBtnPos.z = 0;

		// After y and z are zeroed only x differs, so this is the horizontal gap; for example, 300
		// units over a ContentLength of 1200 scrolls to 0.25.
		float scrollpos = Vector3.Distance (firstBtnPos, secondBtnPos);
		scroll.Value = scrollpos/scroll.ContentLength;
	}
}
