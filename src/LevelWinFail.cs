/*
 * Runs the end-of-hunt screen. OnEnable records the hunt and hides the HUD and game items.
 * SetValues then logs success or failure, fills the reward texts and starts
 * ServerCallMissionComplete, which credits cash, gold, kill points and XP. On game over the bite
 * or blood overlays play, and ShowLevelWinFail follows after waitTime, the same delay the
 * crediting waits for. The menu, next and retry handlers clear the per-hunt counters in Constants
 * and go through LoadingScene; retry spends energy to replay the loaded level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelWinFail : MonoBehaviour {

	public AnimateTweenUsingPositionArray MainScreen;
	public AnimateTweenUsingPositionArray BottomArea;
	public AnimateTweenUsingPositionArray loadingScreen;
	public ErrorScreenHandler errorScreen;
	public TextMesh CashReward;
	public TextMesh HeadShots;
	public TextMesh WingShots;
	public TextMesh TotalReward;
	public TextMesh Message;
	public TextMesh totalKP;
	public TextMesh earnedKP;
	public GameObject WinTitle;
	public GameObject LoseTitle;
	public GameObject MenuButton;
	public GameObject RetryButton;
	public GameObject HudItems;
	public GameObject GameItems;



	public AnimateTweenUsingPositionArray BiteMark;
	public AnimateTweenUsingPositionArray BloodShed;
	private int reward;
	private int xp;
	public TextMesh connectingScreenTxt;
	/// <summary>
	/// Delay before the result overlay on game over, 4 seconds after a bite and 2 otherwise;
	/// ServerCallMissionComplete reads it as well.
	/// </summary>
	private float waitTime = 4.0f;
	private string messageToShowOnConnectionScreen = "Saving";

	// Use this for initialization
	void Start () {
		StartCoroutine (LoadingAnim ());
	}

	void Update() {

	}

	IEnumerator LoadingAnim(){
		while (true) {
			if(connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
				yield return new WaitForSeconds(1f);
			}else {
				// With no text the step still yields one frame, so the endless loop never stalls
				// the main thread.
				yield return null;
			}
			
			if(connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
				yield return new WaitForSeconds(1f);
			}else {
				yield return null;
			}
			
			if(connectingScreenTxt != null) {
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
				yield return new WaitForSeconds(1f);
			}else {
				yield return null;
			}
		}
	}
	
	void OnEnable(){
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;

		if(Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && Constants.retryWithPromoTank){
			Constants.hasPlayedWithPromo = true;
		}

		Methods.resumeGame ();
		PreferenceManager.setHuntsNumber (PreferenceManager.getHuntsNumber () + 1);
		HudItems.SetActive (false);
		GameItems.SetActive (false);
		Constants.BeginPressed = false;
		
		// SetValues runs before waitTime is chosen below, but the crediting coroutine it starts
		// reads waitTime only after its first second, when this method has long since set it.
		SetValues ();
		if(Constants.isGameOver)
		{
			if(Constants.isDeadByBite)
			{
				Constants.isDeadByBite = false;
				BiteMark.MoveToPostion(0, false, 0.0f);
				BloodShed.MoveToPostion(0, false, 0.5f);
				waitTime = 4.0f;
			}
			else
			{
				BloodShed.MoveToPostion(0, false, 0.0f);
				waitTime = 2.0f;
			}
			Invoke("ShowLevelWinFail", waitTime);
		}

		AdManager.ShowPHContent ("level_complete");
	}

	void ShowLevelWinFail()
	{
		BloodShed.MoveToPostion(1, false, 0.0f);
	}

	void ShowAdd(){
		PreferenceManager.NumberOfTimesGameIsPlayed++;
		PreferenceManager.NumberOfTimesTillSuggestion--;
			AdManager.ShowAdmonInterstitial ();
	}

	void checkIfSuggestionIsRequired(){
		// Only Selected_Level 4 queues an upgrade suggestion, of type 0, and it clears a level-up
		// flag that ServerCallMissionComplete may have set.
		if (Constants.Selected_Level == 4) {
			
			Constants.ShouldShowLevelUp = false;
			Constants.UpgradeSuggestionType = 0;
			Constants.shouldShowUpgradeSuggestion = true;
			return;
		}
	}
	
	/// <summary>
	/// Does the same as OnNext: it counts the play, clears the hunt counters and returns to Menu 1
	/// through LoadingScene.
	/// </summary>
	void OnMainMenu(){
		ShowAdd();
		Constants.FromNextOrMenu = true;
		Constants.reset ();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;

		// An unfinished tutorial marks the return as coming from the tutorial; otherwise it counts
		// as gameplay and may queue the upgrade suggestion.
		if(!PreferenceManager.getGameTutorialShowin()){
			Constants.isComingFromTutorial = true;
		}else{
			Constants.isComingFromGameplay = true;
			checkIfSuggestionIsRequired();
		}
		
		SwitchScreenScript.Target = "Menu 1";
		Application.LoadLevel ("LoadingScene");
	}
	
	public void OnRetry(){
		Constants.reset ();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;

		// Without energy the retry falls through to OnNext, which counts the play and goes back
		// to the menu.
		if (EnergyManager.HasEnoughEnergyToPlay ()) {
			ShowAdd();
			EnergyManager.UseEnergy();
			Constants.Bullet_Fired = 0;
			SwitchScreenScript.Target = Application.loadedLevelName;
			Application.LoadLevel("LoadingScene");
			messageToShowOnConnectionScreen = "Loading";
		} else {
			OnNext();
		}
	}


	void OnMoreGames(){
		AdManager.ShowPHContent ("more_games");
	}
	
	void OnNext(){
		ShowAdd();
		Constants.FromNextOrMenu = true;
		Constants.reset ();
		Constants.Total_Dragons = 0;
		Constants.KIll_count_dragons = 0;
		Constants.WingShots = 0;
		Constants.HeadShots = 0;

		if(!PreferenceManager.getGameTutorialShowin()){
			Constants.isComingFromTutorial = true;
		}else{
			Constants.isComingFromGameplay = true;
			checkIfSuggestionIsRequired();
		}

		SwitchScreenScript.Target = "Menu 1";
		Application.LoadLevel ("LoadingScene");
	}
	
	void SetValues()
	{
		if(Constants.isGameOver)
		{
			if(Constants.Selected_Level < 0){
				GA.API.Design.NewEvent("Contract"+PreferenceManager.getRandomLevelNumber()+":Failure");
			}else{
				GA.API.Design.NewEvent("Level"+Constants.Selected_Level+":Failure");
			}
		}
		else
		{
			if(Constants.Selected_Level < 0){
				GA.API.Design.NewEvent("Contract"+PreferenceManager.getRandomLevelNumber()+":Success");
			}else{
				GA.API.Design.NewEvent("Level"+Constants.Selected_Level+":Success");
			}
			WinTitle.SetActive(true);
			MenuButton.SetActive(true);
			RetryButton.SetActive(false);
		}
		
		int cashVal = Constants.currentCash;
		int goldVal = Constants.currentCoin;
		// Every hunt grants one kill point, and XP is a tenth of the cash, truncated, so 1250 cash
		// gives 125.
		int killPointVal = 1;
		int xpReward = (int) (cashVal * 0.1f);
		
		reward = cashVal;
		Constants.Level_XP = xpReward;
		
		Debug.Log ("Cash : " + cashVal);
		Debug.Log ("Gold : " + goldVal);
		Debug.Log ("KillPoints : " +killPointVal);

		if(Constants.isGameOver)
		{
			CashReward.text = cashVal.ToString();
			HeadShots.text = "0";
			TotalReward.text = goldVal.ToString();
			Message.text = Constants.Level_Message;
			earnedKP.text ="+"+killPointVal;
			// Game over credits no XP; Constants.Level_XP keeps the value computed above.
			xpReward = 0;
			Constants.IsBackAllowed = true;
		}
		else
		{
			CashReward.text = cashVal.ToString();
			// Each headshot is shown as 10, so 3 headshots display 30.
			HeadShots.text = (Constants.HeadShots * 10).ToString();
			TotalReward.text = goldVal.ToString();
			Message.text = Constants.Level_Message;
			earnedKP.text ="+"+killPointVal;
			Constants.IsBackAllowed = true;
		}				
		
		// Levels 6, 12 and 16 pay gold only on the first play: HasPlayedLevel records that play,
		// and any later play zeroes the gold and its text.
		int[] heroLevels = {6, 12, 16};
		int lvl = Constants.Selected_Level;
		bool isHeroLevel = false;
		foreach(int l in heroLevels){
			if(l == lvl){
				isHeroLevel = true;
				break;
			}
		}
		if(isHeroLevel && PreferenceManager.HasPlayedLevelAlready(lvl)){
				goldVal = 0;
			TotalReward.text = "0";
		}else{
			PreferenceManager.HasPlayedLevel(lvl);
		}
		
		// The rewards are credited by the coroutine, not here, so they arrive after the same delay
		// as the overlays.
		StartCoroutine (ServerCallMissionComplete(cashVal, goldVal, killPointVal, xpReward));
		
		PlayServicesManager.SubmitScoreXP (PreferenceManager.getXP ());
		PlayServicesManager.SubmitScoreKILLS (PreferenceManager.getKillShots ());
		PlayServicesManager.SubmitScoreHUNTS (PreferenceManager.getHuntsNumber ());
	}
	
	void AnimationCall()
	{
		StartCoroutine(AnimateValues());
	}
	
	IEnumerator AnimateValues(){
		// The four values pulse in turn, 0.4 seconds apart, each growing to 1.3 and back twice.
		LeanTween.scale(earnedKP.gameObject,Vector2.one*1.3f,0.2f).setLoopPingPong().setLoopCount(2);
		yield return new WaitForSeconds(0.4f);
		LeanTween.scale(totalKP.gameObject,Vector2.one*1.3f,0.2f).setLoopPingPong().setLoopCount(2);
		yield return new WaitForSeconds(0.4f);
		LeanTween.scale(CashReward.gameObject,Vector2.one*1.3f,0.2f).setLoopPingPong().setLoopCount(2);
		yield return new WaitForSeconds(0.4f);
		LeanTween.scale(TotalReward.gameObject,Vector2.one*1.3f,0.2f).setLoopPingPong().setLoopCount(2);
	}

	/// <summary>
	/// On game over this waits the full waitTime in two parts; a win finishes after one frame.
	/// Then the rewards are credited and their animation starts.
	/// </summary>
	IEnumerator ServerCallMissionComplete (int cashToGive, int goldToGive, int killPointsToGive, int xpToGive)
	{
		if(Constants.isGameOver)
		{
			yield return new WaitForSeconds (1f);
			// For a bite, waitTime is 4, so this waits 1 + 3 seconds and the credits land as
			// ShowLevelWinFail runs.
			yield return new WaitForSeconds (waitTime-1f);
		}
		else
		{
			yield return null;
		}
		PreferenceManager.incrementPlayerCash(cashToGive);
		PreferenceManager.incrementPlayerCoins(goldToGive);
		PreferenceManager.setKillShots(PreferenceManager.getKillShots() + killPointsToGive);
		// A crossed XP level shows the level-up screen on the next menu start.
		int prevLevel = PreferenceManager.getXP_LEVEL();
		PreferenceManager.setXP(PreferenceManager.getXP() + xpToGive);
		if(PreferenceManager.getXP_LEVEL() > prevLevel)
			Constants.ShouldShowLevelUp = true;
		totalKP.text = PreferenceManager.getKillShots().ToString();
		AnimationCall();
	}
}
