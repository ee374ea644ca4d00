using UnityEngine;

/// <summary>
/// In-level HUD: move counter, cash, XP bar, level-up and add-energy panels. Starting a level
/// shows the player's cash and XP level and requests the play's interstitial.
/// </summary>
public class Hud : MonoBehaviour {

	public static bool IsPaused = false;
	static int moveCount = 0;

	public TextMesh movesText, cashText, levelText;
	public Transform xpBar;
	public AnimateTweenUsingPositionArray levelUpScreen, addEnergyScreen;

	void Start () {
		moveCount = 0;
		UpdateCash();
		UpdateExperienceLevelBar();
		AdManager.RequestAdMobInterstitial();
	}

	public static void IncrementMoveCounter()
	{
		moveCount++;
		Hud hud = FindObjectOfType<Hud>();
		if(hud != null)
			hud.movesText.text = moveCount.ToString();
	}

	public void ShowLevelUpScreen()
	{
		levelUpScreen.MoveToPostion(0);
	}

	public void UpdateCash()
	{
		cashText.text = PreferenceManager.getPlayerCash().ToString();
	}

	public void UpdateExperienceLevelBar()
	{
		int current = 0, max = 1;
		levelText.text = PreferenceManager.getXP_LEVEL(ref current, ref max).ToString();
		xpBar.localScale = new Vector3((float)current / (float)max, 1f, 1f);
	}

	public void OnAddEnergyPressed()
	{
		addEnergyScreen.MoveToPostion(0);
	}
}
