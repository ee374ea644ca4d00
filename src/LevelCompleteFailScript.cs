/*
 * Shows the end-of-level panel and silences signals and engines first. On a win it keeps the best
 * star count, unlocks the next level, pays cash and XP and pops the stars in. On a loss it shows
 * the fail reason. Both paths log analytics and bubble the panel in. OnNext advances within a
 * 12-level episode when there is enough energy, and a paid level skip comes back through the
 * LevelSkipped event as a three-star win.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteFailScript : MonoBehaviour {

	public GameObject winContext;
	public GameObject failContext;
	public GameObject[] stars;
	public TextMesh failReasonText;
	int earnedStars;

	void ShowAdd(){

		PreferenceManager.NumberOfTimesGameIsPlayed++;
		PreferenceManager.NumberOfTimesTillSuggestion--;
		AdManager.ShowAdmonInterstitial ();
	}

	public void ShowLevelEndScreen(bool isWon, int stars, string failReason){
		muteAllObjects ();
		if (isWon) {

			FindObjectOfType<SoundManager>().playwinSound();
			winContext.SetActive(true);
			failContext.SetActive(false);
			// earnedStars is set before ShowStars starts playStarSounds, which reads it to know
			// how many chimes to play.
			earnedStars = stars;
			ShowStars(stars);

			// The stored star count only ever rises, so a replay with fewer stars keeps the old
			// best.
			if(PreferenceManager.getEpisodeLevelStars(Constants.selectedEpisode,Constants.selectedLevel) < stars){
				PreferenceManager.setEpisodeLevelStars(Constants.selectedEpisode,Constants.selectedLevel,stars);
			}

			PreferenceManager.setEpisodeLevelUnlocked(Constants.selectedEpisode,Constants.selectedLevel+1);

			// Each star pays 100 cash and 10 XP, so 3 stars give 300 cash and 30 XP. XP levels are
			// compared before and after, so the level-up screen shows only when a boundary is
			// crossed.
			PreferenceManager.incrementPlayerCash(stars*100);

			int prevxp = PreferenceManager.getXP_LEVEL ();

			PreferenceManager.setXP(PreferenceManager.getXP()+ stars*10);
			int currxp = PreferenceManager.getXP_LEVEL ();

			Hud h = FindObjectOfType<Hud>();
			if(currxp > prevxp){
				h.ShowLevelUpScreen();
			}

			h.UpdateCash();
			h.UpdateExperienceLevelBar ();

			GAManager.LogDesignEvent("Episode"+Constants.selectedEpisode+":Level"+Constants.selectedLevel+":Success");
			GAManager.LogDesignEvent("Episode"+Constants.selectedEpisode+":Level"+Constants.selectedLevel+":Success:"+stars.ToString()+"Star");
		}else{
			FindObjectOfType<SoundManager>().playLooseSound();
			winContext.SetActive(false);
			failContext.SetActive(true);
			failReasonText.text = failReason;

			GAManager.LogDesignEvent("Episode"+Constants.selectedEpisode+":Level"+Constants.selectedLevel+":Fail");
		}
		Methods.TweenBubble (gameObject, Vector3.zero, Vector3.one,
		                     1.0f, LeanTweenType.easeOutElastic, delegate
		                     {
			AdManager.ShowPHContent("level_complete");
		});
	}

	void muteAllObjects(){
		
		Signal[] s = FindObjectsOfType<Signal>();
		Engine[] e = FindObjectsOfType<Engine>();

		foreach(Signal sig in s){
			sig.gameObject.GetComponent<AudioSource>().Stop();
		}

		foreach(Engine eng in e){
			// GetComponentInParent finds the AudioSource on the engine itself or on a parent.
			eng.gameObject.GetComponentInParent<AudioSource>().Stop();
		}
	}
	
	public void ShowAd(){
		Debug.Log("****************ADMOB");
	}


	void ShowStars(int count)
	{
		float BaseDelay = 1.5f;
		float DelayOff = 0.15f;

		StartCoroutine (playStarSounds ());
		for(int i=0; i<count; i++)
		{
			// Star i pops at 1.5 + i × 0.15 seconds, so the third star pops at 1.8; stars must
			// hold at least count entries.
			Methods.TweenBubble (stars [i], Vector3.zero, Vector3.one,
			                     0.5f, BaseDelay + i*DelayOff, LeanTweenType.easeOutElastic, delegate
			                   {
			});
		}
	}

	IEnumerator playStarSounds(){
		float BaseDelay = 1.5f;
		float DelayOff = 0.15f;
		yield return new WaitForSeconds(BaseDelay);
		for(int i=0; i<earnedStars; i++)
		{
			// Sound i plays at 1.5 + (i + 1) × 0.15 seconds, one step after its star starts to
			// grow.
			yield return new WaitForSeconds(DelayOff);
			AudioSource AS = stars[i].GetComponent<AudioSource>();
			AS.Play();
		}
	}
	
	void OnHome(){
		ShowAd();
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		Application.LoadLevel ("Menu 1");
	}
	
	void OnNext(){
		ShowAdd();
		// Each episode runs levels 1 to 12. The target scene name is built before selectedLevel is
		// raised, so episode 2 level 5 loads EP2LVL6. Past level 12 the player goes back to Menu 1
		// with isComingForEpisodes set.
		if (Constants.selectedLevel + 1 <= 12)
		{
			if(EnergyManager.HasEnoughEnergyToPlay()){
				EnergyManager.UseEnergy();
				SwitchScreenScript.Target = "EP"+Constants.selectedEpisode+"LVL"+(Constants.selectedLevel + 1);
				Constants.selectedLevel++;
				Application.LoadLevel("LoadingScene");
			}else{
				FindObjectOfType<Hud>().OnAddEnergyPressed();
			}
		}
		else
		{
            Constants.isComingForEpisodes = true;
			SwitchScreenScript.Target = Application.loadedLevelName;
			Application.LoadLevel ("Menu 1");
		}
	}

	void animateText(TextMesh txt,float val){

		// Counts the text up from 0 to val over 2 seconds after a 1-second delay, on estimated
		// time; valueChanged truncates each step to a whole number.
		LeanTween.value (this.gameObject, valueChanged, 0, val, 2.0f).setUseEstimatedTime (true).setOnUpdateParam (txt).setDelay (1.0f);
	}
	
	private void valueChanged(float val,System.Object obj)
	{
		TextMesh t = (TextMesh)obj;
		t.text = ((int)val).ToString();
	}

	void OnSkipPressed(){
		GAManager.LogDesignEvent("Episode"+Constants.selectedEpisode+":Level"+Constants.selectedLevel+":Fail:SkipLevelIAP");
		InAppHandler.Purchase_LevelSkip ();
	}

	void OnLevelSkipInappSuccess(){
		GAManager.LogDesignEvent("Episode"+Constants.selectedEpisode+":Level"+Constants.selectedLevel+":Fail:SkipLevelIAP:Success");
		// A bought skip is shown as a full three-star win, with all of that win's rewards.
		ShowLevelEndScreen (true, 3, "");
	}

	void OnEnable(){
		InAppHandler.LevelSkipped += OnLevelSkipInappSuccess;
	}

	void OnDisable(){
		InAppHandler.LevelSkipped -= OnLevelSkipInappSuccess;
	}
}
