/*
 * Runs the main menu scene by sliding panels in and out with AnimateTweenUsingPositionArray, where
 * position 0 brings a panel on screen and position 1 sends it off again. Start sets up the menu
 * from saved preferences and the static Constants flags, and fetches the leaderboard once.
 * currentView records which screen is showing, so the Play and Back handlers know which step comes
 * next. Playing a level checks energy and sends the upgrade request, then animates one energy bar
 * away and loads the loading scene three seconds later. ItemSelected, the connecting screen and
 * the overlay flags decide when the back key is ignored and what it closes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Receives the SendMessage calls made from this menu (the Rifle and upgrade messages) and
	/// holds the NewStoreScript used for gun changes and panel resets.
	/// </summary>
	public GameObject StorePrefab;
	/// <summary>
	/// Set in Start from Constants.FromNextOrMenu every time the menu scene starts.
	/// </summary>
	public static bool IsTutorialAllowed = false;
	/// <summary>
	/// Each static event starts with an empty delegate, so it can be invoked even when nothing has
	/// subscribed.
	/// </summary>
	public static event Action OnPlayPressed = delegate {};
	public static event Action OnPlayFromStore = delegate {};
	public static event Action OnLevel1Pressed = delegate {};
	public static event Action OnUpgradePressedEvent = delegate {};
	public static event Action OnBackPressed = delegate {};
	public GameObject SigIn_Btn;

	public GameObject LevelSelectScreen;
	public AnimateTweenUsingPositionArray MainMenuBottomBar, StoreCategoryBottom;


	public Transform environmentCamera;
	public float cameraRotSpeed = 10f;
	public Animator anim;

	/// <summary>
	/// Each panel is moved only through MoveToPostion, with an optional delay and an optional
	/// callback that runs when the tween finishes.
	/// </summary>
	public AnimateTweenUsingPositionArray
		BackButton,
		OptionsMenu,
		BG,
		Main2,
		Energy,Health,
		Leaderboard,
		LevelsMain,
		RateUs,
		LevelUp,
		StoreTitle,
		OffersButtons,
		GunsModel,
		CategoryUpgradeSection,
		MachineBottomBar,
		RifleBottomBar,
		SpecialBottomBar,
		UpgradeSectionBottomBar,
		UpgradeSectionUpgradePanel,
		UpgradeSectionTimer,
		UpgradeSectionButtons,
		ButtonsCategorySection,
		IAPScreen,
		SniperAlertText,
		ConnectingScreen;
	public ErrorScreenHandler errorScreen;
	public TextMesh connectingScreenTxt,coinCurrency,cashCurrency,levelNumber;
	public Transform levelBar;
	public TextMesh levelUpScreenVal,levelUpScreenReward;
	public TextMesh soundLabel,musicLabel,notificationLabel;

	public TextMesh energyTime,healthTime;
	/// <summary>
	/// One object per energy point. Update shows bar i only while i + 1 &lt;= EnergyValue, so with
	/// 3 energy the first three bars are shown.
	/// </summary>
	public GameObject[] energyBars;
	public GameObject[] healthBars;
	public GameObject SwapOutBtn;
	public GameObject sparks;
	public ParticleEmitter[] fire;

	public AnimateTweenUsingPositionArray tutorialFlow1,tutorialFlow2,tutorialFlow4,tutorialFlow5;

	/// <summary>
	/// Set by the hunt buttons. OnRandomHuntPressed picks RANDOM and the serial episode buttons
	/// pick SERIAL.
	/// </summary>
	public enum LevelType
	{
		SERIAL,
		RANDOM,
		SPECIAL
	}
	
	public LevelType selectedLevelType = LevelType.SERIAL;

	/// <summary>
	/// Each flag marks an open overlay. The back key closes the first one that is set, in the order
	/// energy, health, leaderboard and then the in-app screen.
	/// </summary>
	private bool isEnergyView=false,isHealthView=false,isLeaderboardView=false;
	public bool isIAPView=false;
	public AudioSource energyRefillSound,energyConsumedSound,levelUpSound;
	public TextMesh position;
	public TextMesh killCount;
	/// <summary>
	/// 0 while the leaderboard request is pending, 1 after it succeeds and -1 after it fails.
	/// </summary>
	private int leaderboardStatus = 0;
	/// <summary>
	/// While true, the back key and OnBackButtonPressed do nothing.
	/// </summary>
	private bool ignoreInput =false;
	private bool isOnConnectingScreen=false;

	public enum View
	{OPTIONS=0,START,START2,LEVELSMAIN,LEVELSSERIAL,UPGRADE,STOREMAIN,StoreCategory}

	/// <summary>
	/// The navigation state. Play, Back and the section methods read it to choose a branch and then
	/// move it to the next screen.
	/// </summary>
	public View currentView = View.START;

	public GameObject storeCamera;
	public EnergyBar mEnergyBar;
	public ItemUpgradePanel UpgradePanel;
	public GameObject equipButton,equippedButton;

	/// <summary>
	/// While false, Update turns environmentCamera a little each frame. Menu screens set it to true
	/// to hold the view still.
	/// </summary>
	public bool freezeEnvironmentRotation=false;

	public void SetIgnoreInput(bool flag)
	{
		ignoreInput = flag;
	}

	private bool isShowingConnectingForLeaderboard = false;

	/// <summary>
	/// The store camera's rest angle. The play and back paths rotate the camera back to it over 0.5
	/// s.
	/// </summary>
	public Vector3 cameraBaseRotation = Vector3.zero;

	void Start ()
	{
		// Captured first, before any tween has turned the store camera.
		cameraBaseRotation = storeCamera.transform.localRotation.eulerAngles;

		// Read ahead of the Constants.reset() call below.
		if(Constants.FromNextOrMenu)
		{
			IsTutorialAllowed = true;
		}
		else
		{
			IsTutorialAllowed = false;
		}
		Constants.reset();
		// Runs for the life of this component and animates the dots on the connecting screen.
		StartCoroutine(LoadingAnim());

		// The saved sound and music settings are copied into the Methods flags, and the music on
		// BG starts or stops to match.
		if(PreferenceManager.getSoundStatus()){soundLabel.text="Sounds / On";Methods.isSoundEnabled=true;}
		else{soundLabel.text="Sounds / Off";Methods.isSoundEnabled=false;}
		if(PreferenceManager.getMusicStatus()){ musicLabel.text="Music / On";Methods.isMusicEnabled=true;Methods.playMusic(BG.GetComponent<AudioSource>());}
		else{musicLabel.text="Music / Off";Methods.isMusicEnabled=false;Methods.stopMusic(BG.GetComponent<AudioSource>());}
		if(PreferenceManager.getNotificationStatus()){ notificationLabel.text="Notification / On"; }
		else{ notificationLabel.text="Notification / Off"; }

		// The tutorial branch returns early, so the XP bar, level-up screen, ads, sign-in and
		// leaderboard load are all skipped, and leaderboardStatus stays 0.
		if(Constants.isComingFromGameplay)
		{
			MainMenuBottomBar.MoveToPostion(0,false);
		}
		else
			if(Constants.isComingFromTutorial)
		{
			Main2.MoveToPostion(0,false);
			GunsModel.MoveToPostion(0,false);
			CategoryUpgradeSection.MoveToPostion(0,false);
			tutorialFlow1.gameObject.SetActive(true);
			tutorialFlow1.MoveToPostion(0,false);
			// Rotation freezes only after the BG tween has finished.
			BG.MoveToPostion(0,false,0.0f,()=>{
				freezeEnvironmentRotation=true;
			});
			BackButton.MoveToPostion(0,false,1);
			reloadCash();
			return;
		}
		else
		{
			MainMenuBottomBar.MoveToPostion(0,false);
		}
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		// getXP_LEVEL fills current and max by reference and returns the level. With 30 of 120 XP,
		// the bar's x scale becomes 0.25.
		int current=1,max=1;

		int p=PreferenceManager.getXP_LEVEL(ref current,ref max);
		levelNumber.text=p.ToString();

		levelBar.localScale = new Vector3(((float)current/(float)max),1f,1f);
		if(Constants.ShouldShowLevelUp)
		{
			// Cleared before the screen is shown, so the level-up screen appears once per flag.
			Constants.ShouldShowLevelUp = false;
			ShowLevelUpScreen(p);
		}
		InAppHandler.initialize();
		reloadCash();
		AdManager.ShowPHContent("main_menu");
		AdManager.loadBanner();
		AdManager.HideAdmobBanner();
		// Silent sign-in is tried only for players who have logged in before. OnAuthCB then hides
		// the sign-in button.
		if(PreferenceManager.HasLogIn)
		{
			Social.localUser.Authenticate(OnAuthCB);
		}

		LoadLeaderboard();
		
	}

	private void LoadLeaderboard()
	{
		// Marks the request as pending. OnLeaderboardPressed uses this to keep the connecting
		// screen up until the callback arrives.
		leaderboardStatus = 0;
		ServerCallHandler.LoadLeaderboard (this, 3, delegate(ServerConstants.ResponceStatusCodes code, string message, LeaderBoard leaderBoard,List<LeaderBoardNewsBo> news) {
			switch(code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
				leaderboardStatus = 1;
				LoadValuesFromLeaderboard(leaderBoard,news);
				// The connecting screen is hidden only when the leaderboard button opened it while
				// the request was pending.
				if(isShowingConnectingForLeaderboard)
				{
					isShowingConnectingForLeaderboard = false ;
					HideConnectingScreen();
				}
				break ;
			default:
				ServerCallHandler.PrintMessageInLog("Network error: " + message);
				leaderboardStatus = -1;
				// A "Loading" screen shown meanwhile is dismissed and the monthly tab shown, as
				// OnLeaderboardPressed does after a failure.
				if(isShowingConnectingForLeaderboard)
				{
					isShowingConnectingForLeaderboard = false ;
					HideConnectingScreen();
					Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
				}
				break;
			}
		});
	}

	public void LoadValuesFromLeaderboard(LeaderBoard board ,List<LeaderBoardNewsBo> news)
	{
		SetupTopBarLeaderboardPosition (board);
		// Uses the same 3 that was passed to the load request, together with the board's monthly
		// timer and rewards.
		Leaderboard.GetComponent<LeaderboardViewHandler>().SetupLeaderboard (board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard,3,news);
	}

	public void SetupTopBarLeaderboardPosition(LeaderBoard board)
	{
		// The thresholds are tested from the top tier down, and the first one reached wins. With
		// count 40, Top1Percent 100, Top5Percent 50 and Top20Percent 20, the label is "20%". A
		// count of zero or less always shows "100%".
		if(board.count > 0)
		{
			if(board.count >= board.Top1Percent)
			{
				position.text = "1%";
			} 
			else if(board.count >= board.Top5Percent)
			{
				position.text = "5%";
			}
			else if(board.count >= board.Top20Percent)
			{
				position.text = "20%";
			}
			else if(board.count >= board.Top50Percent)
			{
				position.text = "50%";
			}
			else
			{
				position.text = "100%";
			}
		}
		else
		{
			position.text = "100%";
		}
	}




	public void ItemSelected()
	{
		// Blocks back input for 0.9 s. SelectionAnimationEnded is called by name, so renaming it
		// stops input from coming back.
		ignoreInput = true;
		Invoke ("SelectionAnimationEnded", 0.9f);
	}

	void SelectionAnimationEnded()
	{
		ignoreInput = false;
	}


	string messageToShowOnConnectionScreen="Connecting";
	private IEnumerator LoadingAnim()
	{
		// Shows one, two and then three dots, one second apart. The message is read at each step,
		// so a new ShowConnectingScreen text appears at the next dot.
		while(true)
		{

			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				// Yields a frame when the text is missing, so the endless loop never runs without
				// yielding.
				yield return null;
			}

			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text =messageToShowOnConnectionScreen +  "..";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
			if(connectingScreenTxt != null)
			{
				connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
				yield return new WaitForSeconds(1f);
			}
			else
			{
				yield return null;
			}
		}
	}

	public void ShowConnectingScreen(string mesage)
	{
		messageToShowOnConnectionScreen = mesage;
		ConnectingScreen.MoveToPostion(0);
		// Makes Update ignore the back key until HideConnectingScreen clears it.
		isOnConnectingScreen = true;
	}

	public void HideConnectingScreen()
	{
		ConnectingScreen.MoveToPostion(1);
		isOnConnectingScreen = false;
	}


	void OnEnable(){
		// Subscribes to the static events on enable and unsubscribes on disable, so the static
		// events drop this menu when it is disabled or destroyed.
		InAppHandler.AdStatusRecieved+=AdStatus;
		InAppHandler.CashPurchased+=updateCash;
	}
	void OnDisable(){
		InAppHandler.AdStatusRecieved-=AdStatus;
		InAppHandler.CashPurchased-=updateCash;
	}



	void Update ()
	{
		if(!freezeEnvironmentRotation)
		{
			environmentCamera.Rotate(0,cameraRotSpeed*Time.deltaTime,0);
		}

		if (EnergyManager.EnergyPercentage == 1f)
		{
			energyTime.text = "is currently full";
		}
		else
		{
			// The division treats the time as seconds and rounds up to whole minutes: 130 s gives
			// (int)2.17 + 1 = "3 minutes", and anything under 60 s gives "1 minutes".
			energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60f) + 1) + " minutes";
		}

		for(int i = 0; i < energyBars.Length; i++)
		{
			if((i + 1) <= EnergyManager.EnergyValue)
			{
				energyBars[i].SetActive(true);
			}
			else
			{
				energyBars[i].SetActive(false);
			}
		}


		// Escape and the Menu key both act as back. Nothing happens during the connecting screen,
		// the input block or a global back-button lock.
		if (Input.GetKeyUp (KeyCode.Escape) || Input.GetKeyUp(KeyCode.Menu))
		{
			if(isOnConnectingScreen || ignoreInput)
				return;
			if(Constants.isBackButtonDisabled)
				return;
			Debug.Log("isIAp=="+isIAPView);
			if (isEnergyView)
			{
				isEnergyView = false;
				OnEnergyRefillCanceled();
			}
			else if (isHealthView)
			{
				isHealthView = false;
				OnHealthRefillCanceled();
			}
			else if (isLeaderboardView)
			{
				isLeaderboardView = false;
				OnLeaderboardBack();
			}
			else if (isIAPView)
			{
				// The in-app screen handles its own back step through the onBACK message.
				IAPScreen.SendMessage ("onBACK");
			}
			else
			{
				OnBackButtonPressed();
			}
		}

	}

	
	public void reloadCash(){
		coinCurrency.text=""+PreferenceManager.getPlayerCoins();
		cashCurrency.text=""+PreferenceManager.getPlayerCash();
	}

	void AdStatus(bool status){
		print("Ad Status = "+status);
	
			// Only a true status changes anything. It saves the ads-removed preference and hides
			// the ad.
			if(status){
			PreferenceManager.AdsRemoved = true;
						AdManager.hideAdmob();
				}
	}

	void updateCash(int c){
		print("Coins bought"+c);
		reloadCash();
	}
	/// <summary>
	/// Hides the main panels and the gun model for the store but leaves currentView unchanged.
	/// </summary>
	public void OnStoreButtonPressed()
	{
		AdManager.ShowPHContent("store_open");

		SniperAlertText.MoveToPostion(1,false,0.0f);
		Main2.MoveToPostion(1,false,0.0f);
		GunsModel.MoveToPostion(1,false);
		CategoryUpgradeSection.MoveToPostion(1,false);
	}
	
	void OnUpgradePressed()
	{
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		// From UPGRADE, back goes through SendItemsUpgradeRequest before backFromUpgradeMenu runs.
		currentView = View.UPGRADE;
		Main2.MoveToPostion(1,false);
		CategoryUpgradeSection.MoveToPostion(1,false);
		UpgradeSectionBottomBar.MoveToPostion(0,false,0.0f);
		UpgradeSectionUpgradePanel.MoveToPostion(0,false,0.5f);
		UpgradeSectionTimer.MoveToPostion(0,false,0.5f);
		UpgradeSectionButtons.MoveToPostion(0,false,0.5f);
	}
	public void OnLoginPressed()
	{
		// On success it does the same as OnAuthCB. On failure it only logs.
		Social.localUser.Authenticate(success => {
			
			
			if(success)
			{
				Debug.Log("Log In successfull with google play games");
				
				PreferenceManager.HasLogIn = true ;
				Social.LoadAchievements(OnLoadAC);
				SigIn_Btn.SetActive(false);
				
			}
			else
			{
				Debug.Log("Failed to sign in with Google Play Games.");
			}
			
		});
	}
	public void OnAchievementsPressed()
	{
		PlayServicesManager.ShowAchievement();
	}
	
	void OnAuthCB(bool result) {
		Debug.Log("GPGUI: Got Login Response: "+result);
		if(result)
		{
			PreferenceManager.HasLogIn = true;
			Social.LoadAchievements(OnLoadAC);
			SigIn_Btn.SetActive(false);
		}
	}
	
	public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements){
		Debug.Log("GPGUI: Loaded Achievements: "+achievements.Length);
	}

	IEnumerator idle()
	{
		while(true)
		{
			// Waits a random 5 to 10 s. A roll above 70 out of 100 (about a 30% chance) fires
			// GroundIdle1, and any other roll fires GroundIdle2.
			yield return new WaitForSeconds(UnityEngine.Random.Range(5f,10f));
			if(UnityEngine.Random.Range(0f,100f)>70f){
				anim.SetTrigger("GroundIdle1");
			}
			else{
				anim.SetTrigger("GroundIdle2");
			}
		}
	}
	
	void OnMoreGamePressed()
	{
		AdManager.ShowPHContent("more_games");
	}

	public void OnPlayButtonPressed()
	{
		ItemSelected();
		// One press advances one step: START leads to the gun screen (START2), START2 leads to
		// level selection (LEVELSSERIAL), and LEVELSSERIAL starts the battle.
		if(currentView == View.START)
		{
			Constants.LevelSwitchFromMenu = true;
			MainMenuBottomBar.MoveToPostion(1,false);
			BackButton.MoveToPostion(0,false,1);
			OnPlayPressed();
			currentView = View.START2;
			freezeEnvironmentRotation=true;
			Main2.MoveToPostion(0,false,0.25f);
			CategoryUpgradeSection.MoveToPostion(0,false,0.7f);
			LevelsMain.MoveToPostion(1,false,0.5f);
			BG.MoveToPostion(1,false,0.25f);
			LeanTween.rotateLocal(storeCamera,cameraBaseRotation,0.5f);
			setIsGunSelected();
			// Selected guns 1 to 4 map to the Rifle1 to Rifle4 messages. Any other value sends
			// nothing.
			switch(PreferenceManager.getSelectedGun())
			{
			case 1:
				StorePrefab.SendMessage("Rifle1");
				break;
			case 2:
				StorePrefab.SendMessage("Rifle2");
				break;
			case 3:
				StorePrefab.SendMessage("Rifle3");
				break;
			case 4:
				StorePrefab.SendMessage("Rifle4");
				break;
			}
		}
		else if(currentView == View.LEVELSSERIAL)
		{
			// Ignores further presses during the three-second wait before the gameplay scene
			// loads.
			if(loadingEnergy)
				return;

			// The first play after the tutorial records it as shown and unlocks its achievement.
			if(Constants.isComingFromTutorial){
				Constants.isComingFromTutorial = false;
				PreferenceManager.setGameTutorialShown();
				
				PlayServicesManager.UnlockAchievement("YOUR_TUTORIAL_ACHIEVEMENT_ID");
			}
			OnPlayPressed();

		
			if(EnergyManager.HasEnoughEnergyToPlay())
			{
				// Upgrades are sent before the battle starts. With too little energy, the energy
				// panel opens instead.
				UpgradePanel.SendItemsUpgradeRequest(()=>onStartBattle());
			}
			else
			{
				OnEnergyPressed();
			}
		}else if(currentView == View.START2)
		{
			Constants.LevelSwitchFromMenu = true;
			currentView = View.LEVELSSERIAL;
			MainMenuBottomBar.MoveToPostion(1,false);
			BackButton.MoveToPostion(0,false,1);
			LevelsMain.MoveToPostion(0,false,0.5f);
			BG.MoveToPostion(0,false,0.25f);
			Main2.MoveToPostion(1,false);
			CategoryUpgradeSection.MoveToPostion(1,false);
			storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
			freezeEnvironmentRotation=false;
			StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();

			OnPlayFromStore();
		}
		
		
	}

	/// <summary>
	/// Performs the same transition as the START2 branch of OnPlayButtonPressed, except that
	/// LevelSwitchFromMenu is not set.
	/// </summary>
	public void MoveToLevelsSection()
	{
		currentView = View.LEVELSSERIAL;
		MainMenuBottomBar.MoveToPostion(1,false);
		BackButton.MoveToPostion(0,false,1);
		LevelsMain.MoveToPostion(0,false,0.5f);
		BG.MoveToPostion(0,false,0.25f);
		Main2.MoveToPostion(1,false);
		CategoryUpgradeSection.MoveToPostion(1,false);
		storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
		freezeEnvironmentRotation=false;
		StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();
		OnPlayFromStore();
	}

	public void MoveToUpgradeSection(int id, bool hasCash, bool isTutorial)
	{
		currentView = View.START2;
		MainMenuBottomBar.MoveToPostion(1,false);
		BackButton.MoveToPostion(0,false,1);
		freezeEnvironmentRotation=true;
		Main2.MoveToPostion(0,false,0.25f);
		// The upgrade messages wait until the category section has finished sliding in. Ids 0 to 3
		// are damage, stability, zoom and clip size. Each upgrade is sent only when hasCash is
		// true, and any other id sends nothing.
		CategoryUpgradeSection.MoveToPostion(0,false,0.7f,()=>{
			if(!isTutorial)
			StorePrefab.SendMessage("OnSelectedGunUpgrade");
			switch(id)
			{
			case 0:
				if(hasCash)
					StorePrefab.SendMessage("upgradeDamage");
				break;
			case 1:
				if(hasCash)
					StorePrefab.SendMessage("upgradeStability");
				break;
			case 2:
				if(hasCash)
					StorePrefab.SendMessage("upgradeZoom");
				break;
			case 3:
				if(hasCash)
					StorePrefab.SendMessage("upgradeClipSize");
				break;
			}
		});
		LevelsMain.MoveToPostion(1,false,0.5f);
		BG.MoveToPostion(1,false,0.25f);
		LeanTween.rotateLocal(storeCamera,cameraBaseRotation,0.5f);
		setIsGunSelected();
		switch(PreferenceManager.getSelectedGun())
		{
		case 1:
			StorePrefab.SendMessage("Rifle1");
			break;
		case 2:
			StorePrefab.SendMessage("Rifle2");
			break;
		case 3:
			StorePrefab.SendMessage("Rifle3");
			break;
		case 4:
			StorePrefab.SendMessage("Rifle4");
			break;
		}
		
				
		// Preselects the highest unlocked level for the next battle.
		int levelToSelect = LevelButtonController.MaxUnlockedLevel;
		Constants.Selected_Level = levelToSelect;
	}

	public void setIsGunSelected()
	{
		// gunMoveCounter counts from 0 and the selected gun from 1. If the gun in view is locked,
		// both buttons keep their current state.
		if(!Constants.getIsGunUnLocked(StorePrefab.GetComponent<NewStoreScript>().gunMoveCounter+1))
			return;
		// For example, counter 1 with selected gun 2 shows Equipped. Counter 0 with selected gun 2
		// shows Equip.
		if(StorePrefab.GetComponent<NewStoreScript>().gunMoveCounter == (PreferenceManager.getSelectedGun()-1)){
			equipButton.SetActive(false);
			equippedButton.SetActive(true);

		}else{
			equipButton.SetActive(true);
			equippedButton.SetActive(false);

		}
	}


	void onStartBattle(){
		Debug.Log("Current Gun"+PreferenceManager.getSelectedGun());
			
			LoadGameAfterAllChecks();

	}
	
	
	

	void LoadGameAfterAllChecks()
	{
		AllChecksSuccessfullLoadGameplay();
	}

	void AllChecksSuccessfullLoadGameplay()
	{
		// The sound and bar animation run now, but energy is actually taken only in
		// loadGameplayScene, three seconds later.
		Methods.playSound (energyConsumedSound);
		ReduceEnergyWithAnim();

		Invoke("loadGameplayScene",3f);
		loadingEnergy = true;
	}

	private void ReduceEnergyWithAnim()
	{
		// Draws the bar at the value it will have after UseEnergy.
		mEnergyBar.updateBar (EnergyManager.EnergyValue-1f);

		// EnergyValue is still unchanged here, so with 3 energy this lights the child of
		// energyBars[2], the last full bar.
		GameObject a = energyBars [(int)EnergyManager.EnergyValue - 1].transform.GetChild (0).gameObject;
		a.SetActive (true);

		sparks.SetActive (true);
		Invoke ("MakeEnergyBarDisappear", 1f);

	}

	private void MakeEnergyBarDisappear()
	{
		sparks.SetActive(false);
		// One second later energy is still not used, so this shrinks the same bar that was lit
		// above.
		iTween.ScaleTo (energyBars [(int)EnergyManager.EnergyValue - 1], new Vector3(0.0f,0.0f,1f), 1f);
	}
	
	private bool loadingEnergy = false;
	void loadGameplayScene()
	{
		EnergyManager.UseEnergy();

		loadingEnergy = false;
		Debug.Log("Selected level is " + Constants.Selected_Level);
		
		// The target is "ShipLevel" plus the selected level, so level 5 gives "ShipLevel5". It is
		// set before LoadingScene is loaded.
		SwitchScreenScript.Target = "ShipLevel" + Constants.Selected_Level;
		Constants.Bullet_Fired = 0;
		Application.LoadLevel("LoadingScene");
	}
	
	void OnOptionsPressed()
	{

		ItemSelected();
		currentView = View.OPTIONS;
		MainMenuBottomBar.MoveToPostion(1,false);
		BackButton.MoveToPostion(0,false,1);
		OptionsMenu.MoveToPostion(0,false,0.5f);
		// Rotation freezes only after the background has finished sliding in.
		BG.MoveToPostion(0,false,0.25f,()=>{
			freezeEnvironmentRotation=true;
		});
	}
	
	void OnOffersPressed()
	{
		Constants.IAPEventFlowString = "IAPScreen";
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);

		ItemSelected();
		// Set so the back key sends onBACK to the in-app screen instead of going back a menu.
		isIAPView=true;
		IAPScreen.MoveToPostion(0,false,0.0f,()=>{
			// EnableBackBtn is sent only once the in-app screen has slid in.
			IAPScreen.SendMessage("EnableBackBtn");
		});
		AdManager.ShowPHContent("iap_open");
	}
	
	void OnAdCoinsPressed()
	{
		// Input stays blocked after this method returns.
		SetIgnoreInput(true);
		Constants.IAPEventFlowString = "IAPScreen";
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);
		
		isIAPView=true;
		IAPScreen.MoveToPostion(0,false,0.0f,()=>{
			// The coins tab opens only after the in-app screen's tween finishes. The cash handler
			// below does the same with onGetCash.
			IAPScreen.SendMessage("onGetCoins");
		});
		AdManager.ShowPHContent("iap_open");
	}
	
	void OnAdCashPressed()
	{
		SetIgnoreInput(true);
		Constants.IAPEventFlowString = "IAPScreen";
		GAManager.LogDesignEvent(Constants.IAPEventFlowString);


		isIAPView=true;
		IAPScreen.MoveToPostion(0,false,0.0f,()=>{
			IAPScreen.SendMessage("onGetCash");
		});
		AdManager.ShowPHContent("iap_open");

	}
	
	void OnStarterPressed()
	{
	 
	}
	
	
	
	public void OnBackButtonPressed()
	{
		print (currentView);
		// Also blocked for 0.9 s after each ItemSelected, so a press during a transition is
		// dropped.
		if(ignoreInput)
			return;

		if(currentView == View.START)
		{
			// Back from the first screen quits the application.
			Application.Quit();
		}
		else if(currentView == View.OPTIONS)
		{
			ItemSelected();
			currentView = View.START;
			MainMenuBottomBar.MoveToPostion(0,false,0.5f);
			
			BackButton.MoveToPostion(1,false);
			OptionsMenu.MoveToPostion(1,false,0.0f);
			BG.MoveToPostion(1,false,0.125f);
			freezeEnvironmentRotation=false;
		}
		else if(currentView == View.START2)
		{
			// START2 and UPGRADE both send the upgrade request first, and go back to START only
			// when the request's callback runs.
			UpgradePanel.SendItemsUpgradeRequest(()=>backFromUpgradeMenu());

		}
		else if(currentView == View.LEVELSMAIN)
		{
			currentView = View.START;
			MainMenuBottomBar.MoveToPostion(0,false,0.5f);
			
			BackButton.MoveToPostion(1,false);
			BG.MoveToPostion(1,false,0.125f);
			freezeEnvironmentRotation=false;
			LevelsMain.MoveToPostion(1,false);
			CategoryUpgradeSection.MoveToPostion(1,false);
		}
		else if(currentView == View.LEVELSSERIAL)

		{

			// Back from level selection returns to the gun screen, turns the camera back to its
			// rest angle and re-shows the equipped rifle.
			currentView = View.START2;
			Main2.MoveToPostion(0,false,0.5f);
			LevelsMain.MoveToPostion(1,false);
			CategoryUpgradeSection.MoveToPostion(0,false,0.6f);
			freezeEnvironmentRotation=true;
			LeanTween.rotateLocal(storeCamera,cameraBaseRotation,0.5f);
			BG.MoveToPostion(1,false,0.125f);
			switch(PreferenceManager.getSelectedGun())
			{
			case 1:
				StorePrefab.SendMessage("Rifle1");
				break;
			case 2:
				StorePrefab.SendMessage("Rifle2");
				break;
			case 3:
				StorePrefab.SendMessage("Rifle3");
				break;
			case 4:
				StorePrefab.SendMessage("Rifle4");
				break;
			}

		}
		else if(currentView == View.UPGRADE)
		{
			UpgradePanel.SendItemsUpgradeRequest(()=>backFromUpgradeMenu());

		}
		else if(currentView == View.STOREMAIN)
		{
			currentView = View.START2;
			StoreCategoryBottom.MoveToPostion(1,false,0);
			StoreTitle.MoveToPostion(1,false);
			OffersButtons.MoveToPostion(1,false);
			Main2.MoveToPostion(0,false,0.5f,()=>{
				
			});
			NewStoreScript script = StorePrefab.GetComponent<NewStoreScript>();
			// Resets the store's gun view to the equipped gun before the upgrade section slides
			// back in.
			script.ChangeGun(PreferenceManager.getSelectedGun());
			CategoryUpgradeSection.MoveToPostion(0,false,0.6f);

			// During the tutorial, leaving the store moves from step 4 to step 5.
			if(Constants.isComingFromTutorial){
				tutorialFlow4.MoveToPostion(1,true,0.5f);
				tutorialFlow5.gameObject.SetActive(true);
				tutorialFlow5.MoveToPostion(0,false,0.9f);
			}
		}
		else if(currentView == View.StoreCategory)
		{
			currentView = View.START2;
			ButtonsCategorySection.MoveToPostion(1,false,0.5f);
			RifleBottomBar.MoveToPostion(1,false);
			CategoryUpgradeSection.MoveToPostion(1,false);
			GunsModel.MoveToPostion(1,false);
			Main2.MoveToPostion(0,false,0.5f);
			NewStoreScript script = StorePrefab.GetComponent<NewStoreScript>();
			script.ChangeGun(PreferenceManager.getSelectedGun());
			script.resetUpgradeButtonsPanel();
			CategoryUpgradeSection.MoveToPostion(0,false,0.6f);
		}
	}

	void backFromUpgradeMenu()
	{
		ItemSelected();
		// Returns every panel to the START layout and restarts the camera rotation.
		currentView = View.START;
		MainMenuBottomBar.MoveToPostion(0,false,0.5f);
		LevelsMain.MoveToPostion(1,false);
		freezeEnvironmentRotation=false;
		storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
		BackButton.MoveToPostion(1,false);
		Main2.MoveToPostion(1,false);
		BG.MoveToPostion(1,false,0.25f);
		CategoryUpgradeSection.MoveToPostion(1,false);
		StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();
	}
	
	void OnSoundsPressed()
	{
		// Each toggle reads the saved setting and writes its opposite. The label and the Methods
		// flag follow the new value.
		if(PreferenceManager.getSoundStatus())
		{
			PreferenceManager.setSoundStatus(false);
			Methods.isSoundEnabled = false;
			soundLabel.text="Sounds / Off";
		}
		else
		{
			PreferenceManager.setSoundStatus(true);
			Methods.isSoundEnabled = true;
			soundLabel.text="Sounds / On";
		}

	}
	
	void OnMusicPressed()
	{
		if(PreferenceManager.getMusicStatus())
		{
			PreferenceManager.setMusicStatus(false);
			Methods.isMusicEnabled = false;
			musicLabel.text="Music / Off";
			Methods.stopMusic(BG.GetComponent<AudioSource>());
		}
		else
		{
			PreferenceManager.setMusicStatus(true);
			Methods.isMusicEnabled = true;
			musicLabel.text="Music / On";
			Methods.playMusic(BG.GetComponent<AudioSource>());
		}
	}

	
	void OnNotificationPressed()
	{
		if(PreferenceManager.getNotificationStatus())
		{
			PreferenceManager.setNotificationStatus(false);
			notificationLabel.text="Notification / Off";
		}
		else
		{
			PreferenceManager.setNotificationStatus(true);
			notificationLabel.text="Notification / On";
		}
	}
	
	void OnRemoveAdsPressed()
	{
	}
	
	void OnFBLikePressed()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	void OnRestorePressed()
	{
		InAppHandler.RestorePurchases();
	}
	
	void OnEnergyPressed()
	{

		ItemSelected();
		// Sets the flag so the back key closes this panel through OnEnergyRefillCanceled.
		isEnergyView = true;
		Energy.MoveToPostion(0, false, 0.0f);
	}
	
	void OnHealthPressed()
	{
		ItemSelected();
		isHealthView = true;
		Health.MoveToPostion(0, false, 0.0f);
	}
	
	void OnLeaderboardPressed()
	{

		ItemSelected();
		isLeaderboardView = true;

		Leaderboard.MoveToPostion(0, false, 0.0f);

		// While loading is still in progress, the connecting screen stays up until the leaderboard
		// callback answers. After a failure it falls back to the monthly tab.
		if(leaderboardStatus == 0)
		{
			ShowConnectingScreen("Loading");
			isShowingConnectingForLeaderboard = true;
		}
		else if(leaderboardStatus < 0)
		{
			Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
		}
		AdManager.ShowPHContent("gangwars_leaderboard_promo");
	
	}
	
	void OnEnergyRefillPressed()
	{
		// A refill costs 1000 coins and only happens when energy is below full. With enough coins
		// and full energy, nothing happens.
		if(PreferenceManager.getPlayerCoins() >= 1000 && EnergyManager.EnergyPercentage < 1.0f)
		{
			EnergyManager.FillEnergy();
			PreferenceManager.decrementPlayerCoins(1000);
			reloadCash();
			OnEnergyRefillCanceled();

			Methods.playSound(energyRefillSound) ;

			mEnergyBar.updateBar(EnergyManager.EnergyValue);
		}
		else if(PreferenceManager.getPlayerCoins() < 1000)
		{
			// Below 1000 coins, the in-app panel opens with true and the energy panel closes.
			StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel (true);
			OnEnergyRefillCanceled();
		}
		
	}
	
	void OnEnergyRefillCanceled()
	{
		isEnergyView = false;
		Energy.MoveToPostion(1, false, 0.0f);
	}
	
	void OnHealthRefillCanceled()
	{
		isHealthView = false;
		Health.MoveToPostion(1, false, 0.0f);
	}
	
	void OnLeaderboardBack()
	{
		isLeaderboardView = false;
		Leaderboard.MoveToPostion(1, false, 0.0f);
	}
	
	private void OnRandomHuntPressed()
	{
		selectedLevelType = LevelType.RANDOM;
		LevelsMain.MoveToPostion(1,false);
		// -1 marks a random hunt in place of a level number.
		Constants.Selected_Level = -1;
		currentView = View.START2;
		Main2.MoveToPostion(0,false,0.25f);
		GunsModel.MoveToPostion(0,false,0.5f);
		CategoryUpgradeSection.MoveToPostion(0,false,0.7f);

	}
	

	/// <summary>
	/// Counts episodes from 0, while Constants.CURRENT_EPISODE counts the same episode from 1.
	/// </summary>
	int SelectedEpisode = 0;
	private void OnSerialHuntPressed1()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 1;
		SelectedEpisode = 0;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelsMain.MoveToPostion(1,false);
	}
	
	private void OnSerialHuntPressed2()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 2;
		SelectedEpisode = 1;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelsMain.MoveToPostion(1,false);
	}
	
	private void OnSerialHuntPressed3()
	{
		ItemSelected();
		Constants.CURRENT_EPISODE = 3;
		SelectedEpisode = 2;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelsMain.MoveToPostion(1,false);
	}
	
	private void OnSerialHuntPressed4()
	{
		ItemSelected();
		
		Constants.CURRENT_EPISODE = 4;
		SelectedEpisode = 3;
		currentView = View.LEVELSSERIAL;
		selectedLevelType = LevelType.SERIAL;
		LevelsMain.MoveToPostion(1,false);
	}
	
	private void OnSpecialHuntPressed()
	{
	}
	
	private void OnLevelUpContinuePressed()
	{
		SetIgnoreInput(false);
		LevelUp.MoveToPostion(1,false,0.0f,()=>{
			// The rate prompt comes on every third play (3, 6, 9 and so on) until the player has
			// rated. It also refills energy and blocks input while it is open.
			if(!PreferenceManager.HasRatedUs && Constants.PlayCount > 0 && Constants.PlayCount % 3 == 0)
			{
				RateUs.MoveToPostion(0);
				SetIgnoreInput(true);
				EnergyManager.FillEnergy();
			}
		});
	}
	
	void ShowLevels()
	{
		LevelSelectScreen.SetActive(true);
	}

	/// <summary>
	/// Unlocks Constants.selectedEpisode for its cash price; with too little cash the cash in-app
	/// panel opens instead.
	/// </summary>
	public void UnlockEpisodeWithCash(int cash)
	{
		if(PreferenceManager.getPlayerCash() >= cash)
		{
			PreferenceManager.decrementPlayerCash(cash);
			PreferenceManager.setEpisodeUnlockedStatus(Constants.selectedEpisode, true);
			// Redraws the episode screen so it shows the new unlocked state.
			FindObjectOfType<LevelButtonsInitializer>().refreshEpisodeScreen();
			reloadCash();
		}
		else
		{
			StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(false);
		}
	}

	void ShowLevelUpScreen(int level)
	{
		// Input stays blocked until OnLevelUpContinuePressed clears it. Only the coin label is
		// refreshed.
		SetIgnoreInput(true);
		levelUpScreenVal.text=level.ToString();
		levelUpScreenReward.text="1";
		coinCurrency.text=""+PreferenceManager.getPlayerCoins();
		LevelUp.MoveToPostion(0);
		Methods.playSound(levelUpSound);

	}
}
