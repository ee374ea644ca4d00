/*
 * Drives the in-app store panel: each Offer method starts an InAppHandler purchase and logs a
 * design event tagged with the player's level. Balances refresh when InAppHandler raises
 * CashPurchased. The handler stays subscribed to InAppHandler's static events only between
 * OnEnable and OnDisable, so a hidden panel gets no callbacks. OnEnable shows the cash or coin
 * panel according to Constants.CashSelected and slides the panel in.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

	public TextMesh coinCurrency;
	public TextMesh cashCurrency;
	public GameObject CoinsPanel;
	public GameObject CashPanel;
	// Use this for initialization
	void Start () {
		// Unity runs Start after the first OnEnable, so the event handlers are already attached
		// when the purchase layer is initialized.
		InAppHandler.initialize ();
		reloadCash ();
	}

	void OnEnable(){
		Debug.Log (Constants.CashSelected);
		if(Constants.CashSelected){
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}else{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}
		LeanTween.moveLocalY (gameObject, 20, 1.0f).setEase (LeanTweenType.easeInBack);
		// Static events keep their subscribers, so every += here is matched by a -= in OnDisable;
		// without it each re-enable would add another handler and a purchase would refresh the
		// balances several times.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}
	
	void OnDisable(){
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	void updateCash(int c){
		print("Coins bought"+c);
		reloadCash ();
	}

	void reloadCash(){
		coinCurrency.text = string.Empty+PreferenceManager.getPlayerCoins ();
		cashCurrency.text = string.Empty+PreferenceManager.getPlayerCash ();
	}

	private void AdStatus(bool status){
		print ("Ad Status = "+status);
		// Only a true status removes ads: the flag is persisted and the banner hidden, while false
		// changes nothing.
		if(status){
			PreferenceManager.AdsRemoved = true;
			AdManager.hideAdmob();
		}
	}

	void Offer1Selected(){
		InAppHandler.Purchase_Cash1();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins25");
	}
	void Offer2Selected(){
		InAppHandler.Purchase_Cash2();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins75");
	}
	void Offer3Selected(){
		InAppHandler.Purchase_Cash3();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins150");
	}
	void Offer4Selected(){
		InAppHandler.Purchase_Cash4();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins275");
	}
	void Offer5Selected(){
		InAppHandler.Purchase_Cash5();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Cash50000");
	}
	void Offer6Selected(){
		InAppHandler.Purchase_Cash6();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins520");
	}
	void Offer6aSelected(){
		InAppHandler.Purchase_Cash7();
		GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber()+":Store:Coins900");
	}
	void Offer6bSelected(){
	}

	public void OnClosePressed(){
	
		LeanTween.moveLocalY (gameObject, 500, 1.0f).setEase(LeanTweenType.easeSpring);
		this.gameObject.SetActive(false);
		AdManager.showAdmob ();
	}
}
