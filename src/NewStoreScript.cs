/*
 * Runs a gun store screen. It shows each gun's stats, prices and lock state, sells guns for cash
 * or gold coins, and sells per-gun stat upgrades and reload-time upgrades. Picking a category or
 * gun sets gunMoveCounter, the 0-based gun index most methods read; UpdateGunsStats and
 * CheckGunStatus then refresh texts and buttons, while unlock, selection and reload-time calls use
 * the 1-based id gunMoveCounter + 1. A stat upgrade runs in this order: an attribute handler such
 * as OnDamage caches RequiredCoins and RquiredCash, an upgradeX method picks the currency, the
 * confirmation panel slides in, and OnUpgradeConfirmationYes applies the upgrade and charges the
 * player. When funds fall short, an offer ladder picks an in-app tier from the balance plus fixed
 * tier amounts. Balances, levels and stats persist in PreferenceManager, and the static tables
 * come from STATCONSTANTS.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NewStoreScript : MonoBehaviour
{
    /// <summary>
    /// updateCashCoin parses the current text of txtPlayerCash and txtPlayerCoins as integers to
    /// start its count animation, so these texts must always hold plain whole numbers.
    /// </summary>
    public TextMesh txtPlayerCash;
    public TextMesh txtPlayerCoins;
    public TextMesh txtGunUpgradeCost;
    public TextMesh txtGunPrice;
    public TextMesh txtGunTitle;
    /// <summary>
    /// checkGunsUnlocked toggles selectedSprite and lockSprite: the lock shows for a gun that is
    /// not unlocked, and the selected marker shows when the displayed gun is the saved selected
    /// gun.
    /// </summary>
    public GameObject selectedSprite;
    public GameObject lockSprite;
    /// <summary>
    /// updateReloadProgressBar sets only the x scale of gunUpgradeBarSprite, from 0 at the slowest
    /// reload time to 1 at the fastest.
    /// </summary>
    public GameObject gunUpgradeBarSprite;
    public GameObject GunUpgradePanel;
    public GameObject GunBuyPanel;
    public GameObject GunsModelParent;
    /// <summary>
    /// ChangeGun activates GunsModelArray[gunMoveCounter] and hides every other entry, so the array
    /// order must match the gun index table below.
    /// </summary>
    public GameObject[] GunsModelArray;
    public GameObject CoinBuyPanel;

    /// <summary>
    /// These are highlight sets with one active entry at a time. The helpers wrap DownSprites at 3,
    /// DownSpritesUpgrade and DownSpritesRifle at 4, and DownSpritesSniper and DownSpritesSpecial
    /// at 8, so each array needs at least that many entries.
    /// </summary>
    public GameObject[] DownSprites;
    public GameObject[] DownSpritesUpgrade;
    public GameObject[] DownSpritesRifle;
    public GameObject[] DownSpritesSniper;
    public GameObject[] DownSpritesSpecial;
    /// <summary>
    /// Each category bottom bar is moved to position 0 when its category opens; the main-screen
    /// tweens go to position 1 at the same time.
    /// </summary>
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray MainScreenBottomBar;
    public AnimateTweenUsingPositionArray CategoryScreenUpgrdaesection;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray MainScreenTitle;
    public AnimateTweenUsingPositionArray MainScreenOffersButton;
    /// <summary>
    /// UpgradeConfirmation is moved to position 0 when an upgrade is affordable, and back to
    /// position 1 on either answer.
    /// </summary>
    public AnimateTweenUsingPositionArray UpgradeConfirmation;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public TextMesh UpGradeConfirmationText;
    public TextMesh UpGradeArriveText;
    public GameObject[] Guns;
    public TextMesh[] GunNames;
    /// <summary>
    /// gunMoveCounter is the 0-based index of the displayed gun. It indexes the STATCONSTANTS
    /// tables, GunLevelPrice and GunsModelArray. Adding one gives the gun id that unlock, selection
    /// and reload-time calls expect.
    /// </summary>
    public int gunMoveCounter = 0;

    public MainMenu MenuScript;

    public GameObject ButtonBuyGun;
    public GameObject BuyGunPanel;
    public GameObject ButtonquipGun;
    public GameObject ButtonUpgradeGun;


    /// <summary>
    /// Each plain text (DamageText, StabilityText, ZoomText, ClipSize) shows the value and its
    /// step, and its first child shows the value alone. Each "1" text shows the cost, and its
    /// parent must have a child named "CashIcon" with a tk2dSprite. All eight objects need a
    /// ScaleAnimation component for the confirm pulse and setOffFlare.
    /// </summary>
    public TextMesh DamageText, DamageText1, StabilityText, StabilityText1, ZoomText, ZoomText1, ClipSize,ClipSize1;


    /// <summary>
    /// txtGunUpgradeCostCoins and txtGunUpgradeCostCash show both currency prices of the selected
    /// attribute, whichever one will actually be charged.
    /// </summary>
    public TextMesh GunPrice, txtGunUpgradeCostCoins, txtGunUpgradeCostCash;
    /// <summary>
    /// isFromAwake is true only from Awake until the end of the first UpdateGunsStats call.
    /// </summary>
    private bool isFromAwake = false;
    /// <summary>
    /// The tutorial panels advance in order: flow2 leaves and flow3 enters in OnRifle, then flow3
    /// leaves and flow4 enters in OnSelectGun.
    /// </summary>
    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow3;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    /// <summary>
    /// IAPScreen receives offer and tab choices by SendMessage with the method name as a string, so
    /// renaming a receiver on that object breaks these calls without a compile error.
    /// </summary>
    public AnimateTweenUsingPositionArray IAPScreen;
    /// <summary>
    /// GunLevelPrice is indexed by gunMoveCounter. Each entry gives the cash cost (GetXCost) and
    /// the gold cost (GetXCostGold) of a stat for a given level.
    /// </summary>
    public UpgradePrices[] GunLevelPrice;
    public AnimateTweenUsingPositionArray UgrdaeSpeedUp;
    public GameObject flareobject;

    /// <summary>
    /// RequiredCoins and RquiredCash hold the costs of the attribute last chosen by OnDamage,
    /// OnStability, OnZoom or OnClipSize. The OnUpgradeWith methods check them and
    /// OnUpgradeConfirmationYes charges them.
    /// </summary>
    private int RequiredCoins;
    private int RquiredCash;
    /// <summary>
    /// OnUpgradeConfirmationYes sets IsFromUpdate, and the next attribute handler that finds a
    /// level below 10 clears it.
    /// </summary>
    private bool IsFromUpdate = false;
    /// <summary>
    /// waittimer reads DelayedUpdateId and DelayedGunId. Its ids run 1 to 4 for damage, stability,
    /// zoom and capacity, one higher than UpdateId.
    /// </summary>
    private int DelayedUpdateId;
    private int DelayedGunId;
    
    public StatsPanel PurchaseMenuStats;
    public StatsPanel upgradeMenuStats;
    public StatsPanel upgradeMenuStats2;
    /// <summary>
    /// The slots of upgradeButtons are in order stability, zoom, damage, clip size, which differs
    /// from the UpdateId order.
    /// </summary>
    public GameObject[] upgradeButtons;
    public GameObject lockUpgradeMenu;

    public AudioSource gunBuySound;

    #region Upgrades
    int UpdateId = 0;                           ///0= damage , 1 = stability, 2=zoom, 3=clipsize
    /// <summary>
    /// isWitchCash records the currency chosen when the confirmation opened: true charges
    /// RquiredCash, false charges RequiredCoins.
    /// </summary>
    bool isWitchCash = true;
    /// <summary>
    /// These events start with an empty delegate, so they can be raised with no null check even
    /// when nothing has subscribed.
    /// </summary>
    public static event System.Action UpgradeWithCashEvent = delegate { };
    public static event System.Action UpgradeWithCashConfirmEvent = delegate { };
    public static event System.Action UpgradeMainEvent = delegate { };

    #endregion

    /// <summary>
    /// These events have no initial delegate, so OnStorePlayPressed and OnGunUpgraded are checked
    /// for null before they are raised.
    /// </summary>
    public static event System.Action OnStorePlayPressed;
    public static event System.Action OnGunUpgraded;
    public static event System.Action OnShieldUpgraded;

    public AnimateTweenUsingPositionArray upgradeButtonsPanel;
    /// <summary>
    /// isDown mirrors upgradeButtonsPanel: true after it is moved to position 0, false after
    /// position 1.
    /// </summary>
    bool isDown = false;
    
    /// <summary>
    /// GunIDForGunMoveCounter gives the gunMoveCounter value of each gun. Autos 1-4 are 0-3,
    /// snipers 1-4 are 4-7, specials 1-4 are 8-11, and the fifth-and-later guns run 12-24. The
    /// matching unlock id is one higher; for example Sniper1 = 4 gives id 5.
    /// </summary>
    public static class GunIDForGunMoveCounter
    {
        public const int Sniper1 = 4;
        public const int Sniper2 = 5;
        public const int Sniper3 = 6;
        public const int Sniper4 = 7;
        public const int Auto1 = 0;
        public const int Auto2 = 1;
        public const int Auto3 = 2;
        public const int Auto4 = 3;
        public const int Special1 = 8;
        public const int Special2 = 9;
        public const int Special3 = 10;
        public const int Special4 = 11;
        public const int Sniper5 = 12;
        public const int Sniper6 = 13;
        public const int Sniper7 = 14;
        public const int Sniper8 = 15;
        public const int Auto5 = 16;
        public const int Auto6 = 17;
        public const int Auto7 = 18;
        public const int Auto8 = 19;
        public const int Special5 = 20;
        public const int Special6 = 21;
        public const int Special7 = 22;
        public const int Special8 = 23;
		public const int Auto9 = 24;
	}



    /// <summary>
    /// Shows the stats of the gun at the inspector's gunMoveCounter and preselects the damage
    /// attribute, so RequiredCoins, RquiredCash and UpdateId are filled before any upgrade tap. It
    /// then fills the gun name labels.
    /// </summary>
    void Awake()
    {
        isFromAwake = true;
        UpdateGunsStats(gunMoveCounter);
        OnDamage();
        for(int i = 0; i<GunNames.Length;i++)
        {
            // The label at position i takes STATCONSTANTS.gunNames[i], passed through
            // ResolveTextSize with 11. GunNames must therefore not be longer than that table.
            GunNames[i].text = Constants.ResolveTextSize(STATCONSTANTS.gunNames[i], 11);
        }

    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    /// <summary>
    /// Refreshes all four stat rows of the gun at index: value plus step, plain value in the child
    /// text, and the next cost with its currency icon. It then updates both stats panels and hides
    /// the upgrade button and the step of any stat at level 10 or above.
    /// </summary>
    public void UpdateGunsStats(int index)
    {
        // The "+" value is the step of the displayed gun (gunMoveCounter).
        StabilityText.text = ((int)PreferenceManager.getAirGunStability(index)).ToString() + " + " + ((int)StepCountStability()).ToString();
        // The child text shows the value without the "+ step" suffix, for the second display.
        StabilityText.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)PreferenceManager.getAirGunStability(index)).ToString();
        int level = PreferenceManager.getAirGunStabilityLevel(index);
        // Up to level 5 the price is in cash with the cash icon; from level 6 it is in gold with
        // the gold icon. For example, level 5 shows GetStabilityCost(5) with "icon-cash", and
        // level 6 shows GetStabilityCostGold(6) with "gold-icon". The upgradeX methods use the
        // same split to pick the currency.
        if (level <= 5)
        {
            StabilityText1.text = GunLevelPrice[index].GetStabilityCost(level).ToString();
            StabilityText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            StabilityText1.text = GunLevelPrice[index].GetStabilityCostGold(level).ToString();
            StabilityText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }


        ZoomText.text = PreferenceManager.getAirGunZoom(index).ToString("0.0") + " + " + StepCountZoom().ToString("0.0");
        ZoomText.transform.GetChild(0).GetComponent<TextMesh>().text = PreferenceManager.getAirGunZoom(index).ToString("0.0");
        level = PreferenceManager.getAirGunZoomLevel(index);
        if (level <= 5)
        {
            ZoomText1.text = GunLevelPrice[index].GetZoomCost(level).ToString();
            ZoomText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            ZoomText1.text = GunLevelPrice[index].GetZoomCostGold(level).ToString();
            ZoomText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }



        float DamageVal = PreferenceManager.getAirGunDamage(index);
        DamageText.text = ((int)DamageVal).ToString() + " + " + ((int)StepCountDamage()).ToString();
        DamageText.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)DamageVal).ToString();
        Debug.Log("DamageFromPref" + PreferenceManager.getAirGunDamage(index));
        level = PreferenceManager.getAirGunDamageLevel(index);
        if (level <= 5)
        {
            DamageText1.text = GunLevelPrice[index].GetDamageCost(level).ToString();
            DamageText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            DamageText1.text = GunLevelPrice[index].GetDamageCostGold(level).ToString();
            DamageText1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }

        ClipSize.text = ((int)PreferenceManager.getAirGunCapacity(index)).ToString() + " + " + ((int)StepCountClipSize()).ToString();
        ClipSize.transform.GetChild(0).GetComponent<TextMesh>().text = ((int)PreferenceManager.getAirGunCapacity(index)).ToString();
        level = PreferenceManager.getAirGunCapacityLevel(index);
        if (level <= 5)
        {
            ClipSize1.text = GunLevelPrice[index].GetClipSizeCost(level).ToString();
            ClipSize1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("icon-cash");
        }
        else
        {
            ClipSize1.text = GunLevelPrice[index].GetClipSizeCostGold(level).ToString();
            ClipSize1.transform.parent.FindChild("CashIcon").GetComponent<tk2dSprite>().SetSprite("gold-icon");
        }

        // The first panel's fill is set now. updateAfterFrame sets the second panel's fill only
        // after the copied texts are refreshed and two physics steps have passed.
        upgradeMenuStats.updateFillerScales(index);
        StartCoroutine(updateAfterFrame(index));
        int upgraadeLevel = PreferenceManager.getAirGunStabilityLevel(index);

        // Level 10 is the cap: the button hides and the text drops its "+ step" part. For example,
        // at level 9 the button stays and the text reads "value + step".
        if (upgraadeLevel < 10)
        {
            upgradeButtons[0].SetActive(true);
        }
        else
        {

            upgradeButtons[0].SetActive(false);
            StabilityText.text = ((int)PreferenceManager.getAirGunStability(index)).ToString();
        }
        upgraadeLevel = PreferenceManager.getAirGunDamageLevel(index);
        if (upgraadeLevel < 10)
        {
            upgradeButtons[2].SetActive(true);
        }
        else
        {
            upgradeButtons[2].SetActive(false);
            DamageText.text = ((int)PreferenceManager.getAirGunDamage(index)).ToString();

        }
        upgraadeLevel = PreferenceManager.getAirGunZoomLevel(index);
        if (upgraadeLevel < 10)
        {
            upgradeButtons[1].SetActive(true);
        }
        else
        {
            upgradeButtons[1].SetActive(false);
            ZoomText.text = PreferenceManager.getAirGunZoom(index).ToString("0.0");
        }
        upgraadeLevel = PreferenceManager.getAirGunCapacityLevel(index);
        if (upgraadeLevel < 10)
        {
            upgradeButtons[3].SetActive(true);
        }
        else
        {
            upgradeButtons[3].SetActive(false);
            ClipSize.text = ((int)PreferenceManager.getAirGunCapacity(index)).ToString();
        }
        if (isFromAwake)
        {
            isFromAwake = false;
        }
    }

    /// <summary>
    /// Forces every CopyTextOnEnable to refresh, then waits two fixed-update steps before setting
    /// upgradeMenuStats2's fill scales for index. The wait means the second panel changes later
    /// than the first.
    /// </summary>
    IEnumerator updateAfterFrame(int index)
    {
        CopyTextOnEnable.ForceUpdateAll();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        upgradeMenuStats2.updateFillerScales(index);

    }


    /// <summary>
    /// Moves the bottom bar, offers button and title to their position 1, clearing the main store
    /// view before a category bar comes in.
    /// </summary>
    void MoveMainScreenItems()
    {
        MainScreenBottomBar.MoveToPostion(1);
        MainScreenOffersButton.MoveToPostion(1);
        MainScreenTitle.MoveToPostion(1);
    }

    /// <summary>
    /// Opens the rifle category on its first gun. It sets the menu view, highlights the rifle tab
    /// and first slot, swaps the bars, then runs Rifle1, which sets gunMoveCounter and the prices
    /// again.
    /// </summary>
    void OnRifle()
    {
        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        // Gun id 1 is Auto1 (index 0) plus one.
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
		gunMoveCounter = 0;


        MoveMainScreenItems();
		RifleBottomBar.MoveToPostion(0, false, 0.5f);
		ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
		CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);

		Rifle1 ();
        // In tutorial mode the flow moves to the next step, the price text is reset to gun 0, and
        // 50 coins are granted each time this method runs.
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            PreferenceManager.incrementPlayerCoins(50);
            updateCashCoin();
        }
    }
    /// <summary>
    /// Same as the parameterless OnRifle, but opens on a chosen rifle. id 0, 1 and 2 open Rifle1 to
    /// Rifle3, and 4 or any other value opens Rifle4; for example id 3 falls to the default and
    /// shows Rifle4.
    /// </summary>
    public void OnRifle(int id)
    {
        MenuScript.OnStoreButtonPressed();
        MenuScript.ItemSelected();
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Rifle");
        setDownSprite(0);
        setDownSpriteRifle(0);
        gunMoveCounter = 0;


        MoveMainScreenItems();
        RifleBottomBar.MoveToPostion(0, false, 0.5f);
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        switch (id)
        {
            case 0:
                Rifle1();
                break;
            case 1:
                Rifle2();
                break;
            case 2:
                Rifle3();
                break;
            case 4:
                Rifle4();
                break;
            default:
                Rifle4();
                break;

        }
        if (Constants.isComingFromTutorial)
        {
            tutorialFlow2.MoveToPostion(1, true, 0.5f);
            tutorialFlow3.gameObject.SetActive(true);
            tutorialFlow3.MoveToPostion(0, false, 0.9f);
            gunMoveCounter = 0;
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            PreferenceManager.incrementPlayerCoins(50);
            updateCashCoin();
        }
    }


    /// <summary>
    /// Opens the sniper category. The first sniper slot is highlighted here, but Sniper2 then
    /// highlights slot 1 and displays Sniper2, so the category opens on the second sniper.
    /// </summary>
    void OnMachineGun()
    {
        MenuScript.ItemSelected();
        setDownSpriteSniper(0);
        CheckGunStatus(1);
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("MachineGun");
        setDownSprite(1);


        MoveMainScreenItems();
        MachineBottomBar.MoveToPostion(0, false, 0.5f);
        gunMoveCounter = 0;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        Sniper2();
    }

    /// <summary>
    /// Opens the specials category. Unlike the rifle and sniper openers it does not call
    /// CheckGunStatus itself; Special1 does, with id 9.
    /// </summary>
    void OnSpecial()
    {
        MenuScript.ItemSelected();
        MenuScript.currentView = MainMenu.View.StoreCategory;
        Debug.Log("Specials");
        setDownSprite(2);
        setDownSpriteSpecial(0);

        MoveMainScreenItems();
        SpecialBottomBar.MoveToPostion(0, false, 0.5f);
        // Set before the price lookup so the price shown is the first special's.
        gunMoveCounter = GunIDForGunMoveCounter.Special1;
        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        Special1();
    }






    /// <summary>
    /// Same wait as updateAfterFrame, but tells upgradeMenuStats2 which attribute is selected
    /// instead of refreshing its fills.
    /// </summary>
    IEnumerator updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES up)
    {
        CopyTextOnEnable.ForceUpdateAll();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        upgradeMenuStats2.upgradeAttributeSelectionChanged(up);

    }
    /// <summary>
    /// Selects damage as the attribute to upgrade for the displayed gun. Below level 10 it shows
    /// both prices and caches them in RequiredCoins and RquiredCash. At level 10 or above the cost
    /// fields and cached prices keep their previous values. UpdateId, the highlight and both stats
    /// panels switch to damage in either case.
    /// </summary>
    void OnDamage()
    {
        int index = gunMoveCounter;
        int damageLevel = PreferenceManager.getAirGunDamageLevel(index);
        // Slot 2 of upgradeButtons is the damage button.
        upgradeButtons[2].SetActive((damageLevel < 10));
        if (damageLevel < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetDamageCostGold(damageLevel).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetDamageCost(damageLevel).ToString();
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetDamageCostGold(damageLevel);
                RquiredCash = GunLevelPrice[index].GetDamageCost(damageLevel);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetDamageCostGold(damageLevel);
                RquiredCash = GunLevelPrice[index].GetDamageCost(damageLevel);
            }
        }
        UpdateId = 0;
        setDownSpriteUpgrade(0);
        // The stats panels call the damage attribute TURRET; stability maps to ARMOR, zoom to
        // BARREL and clip size to ENGINE.
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.TURRET);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.TURRET));
    }
    /// <summary>
    /// Stability version of OnDamage: same caching and level-10 rule, with UpdateId 1, button slot
    /// 0 and the ARMOR attribute.
    /// </summary>
    void OnStability()
    {
        int index = gunMoveCounter;
        int stabilityLevel = PreferenceManager.getAirGunStabilityLevel(index);
        upgradeButtons[0].SetActive(stabilityLevel < 10);
        if (stabilityLevel < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetStabilityCostGold(stabilityLevel).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetStabilityCost(stabilityLevel).ToString();
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetStabilityCostGold(stabilityLevel);
                RquiredCash = GunLevelPrice[index].GetStabilityCost(stabilityLevel);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetStabilityCostGold(stabilityLevel);
                RquiredCash = GunLevelPrice[index].GetStabilityCost(stabilityLevel);
            }
        }
        UpdateId = 1;
        setDownSpriteUpgrade(1);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ARMOR);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.ARMOR));
    }
    /// <summary>
    /// Zoom version of OnDamage: same caching and level-10 rule, with UpdateId 2, button slot 1 and
    /// the BARREL attribute.
    /// </summary>
    void OnZoom()
    {
        int index = gunMoveCounter;
        int zoomLevel = PreferenceManager.getAirGunZoomLevel(index);
        upgradeButtons[1].SetActive((zoomLevel < 10));
        if (zoomLevel < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetZoomCostGold(zoomLevel).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetZoomCost(zoomLevel).ToString();
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetZoomCostGold(zoomLevel);
                RquiredCash = GunLevelPrice[index].GetZoomCost(zoomLevel);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetZoomCostGold(zoomLevel);
                RquiredCash = GunLevelPrice[index].GetZoomCost(zoomLevel);
            }
        }
        UpdateId = 2;
        setDownSpriteUpgrade(2);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.BARREL);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.BARREL));
    }
    /// <summary>
    /// Clip-size version of OnDamage: same caching and level-10 rule, with UpdateId 3, button slot
    /// 3 and the ENGINE attribute.
    /// </summary>
    void OnClipSize()
    {
        int index = gunMoveCounter;
        int clipSizeLevel = PreferenceManager.getAirGunCapacityLevel(index);
        upgradeButtons[3].SetActive((clipSizeLevel < 10));
        if (clipSizeLevel < 10)
        {
            txtGunUpgradeCostCoins.text = GunLevelPrice[index].GetClipSizeCostGold(clipSizeLevel).ToString();
            txtGunUpgradeCostCash.text = GunLevelPrice[index].GetClipSizeCost(clipSizeLevel).ToString();
            if (IsFromUpdate)
            {
                RequiredCoins = GunLevelPrice[index].GetClipSizeCostGold(clipSizeLevel);
                RquiredCash = GunLevelPrice[index].GetClipSizeCost(clipSizeLevel);
                IsFromUpdate = false;
            }
            else
            {
                RequiredCoins = GunLevelPrice[index].GetClipSizeCostGold(clipSizeLevel);
                RquiredCash = GunLevelPrice[index].GetClipSizeCost(clipSizeLevel);
            }
        }
        UpdateId = 3;
        setDownSpriteUpgrade(3);
        upgradeMenuStats.upgradeAttributeSelectionChanged(STATCONSTANTS.TANK_UPGRADES.ENGINE);
        StartCoroutine(updateAfterFrameSpecific(STATCONSTANTS.TANK_UPGRADES.ENGINE));
    }
    /// <summary>
    /// Coin path of a stat upgrade. If the coin balance covers RequiredCoins, it blocks menu input
    /// and slides in the confirmation with coins as the currency. Otherwise it opens the in-app
    /// store with a coin offer sized by ShowSuggestedInapp.
    /// </summary>
    void OnUpgradeWithCoins()
    {
        // UpgradeWithCashEvent is raised before the funds check, so subscribers hear it whether or
        // not the upgrade is affordable; the coin path raises the same event as the cash path.
        UpgradeWithCashEvent();
        if (PreferenceManager.getPlayerCoins() >= RequiredCoins)
        {
            MenuScript.SetIgnoreInput(true);
            UpgradeConfirmation.MoveToPostion(0);
            isWitchCash = false;
        }
        else
        {
            // Only attributes 1 to 3 log the analytics design event here; damage (0) logs nothing.
            switch(UpdateId)
            {
                case 0:
                break; 
                case 1:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
                case 2:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
                case 3:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break;
            }
            MenuScript.isIAPView = true;
            ShowSuggestedInapp(RequiredCoins, true);
        }
    }
    
    /// <summary>
    /// Entry point for the stability upgrade button. It sets the prompt, refreshes the cached
    /// prices through OnStability so a previous upgrade's new level is priced, then charges cash up
    /// to level 5 and coins from level 6. For example, level 5 goes to OnUpgradeWithCash and level
    /// 6 to OnUpgradeWithCoins.
    /// </summary>
    public void upgradeStability()
    {
        UpGradeConfirmationText.text = "UPGRADE ARMOR?";
        UpdateId = 1;
        OnStability();
        int stabilityLevel = PreferenceManager.getAirGunStabilityLevel(gunMoveCounter);
        if (stabilityLevel <= 5)
        {
            OnUpgradeWithCash();
        }
        else
        {
            OnUpgradeWithCoins();
        }
    }
    /// <summary>
    /// Damage version of upgradeStability: OnDamage refreshes the prices, then cash is used up to
    /// level 5 and coins above it.
    /// </summary>
    public void upgradeDamage()
    {
        UpGradeConfirmationText.text = "UPGRADE DAMAGE?";
        UpdateId = 0;
        OnDamage();
        int damageLevel = PreferenceManager.getAirGunDamageLevel(gunMoveCounter);
        if (damageLevel <= 5)
        {
            OnUpgradeWithCash();
        }
        else
        {
            OnUpgradeWithCoins();
        }
       
    }
    /// <summary>
    /// Zoom version of upgradeStability: the prompt text reads "SPEED", and the cash-or-coins
    /// choice uses the zoom level.
    /// </summary>
    public void upgradeZoom()
    {
        UpGradeConfirmationText.text = "UPGRADE SPEED?";
        UpdateId = 2;
        OnZoom();
        int zoomLevel = PreferenceManager.getAirGunZoomLevel(gunMoveCounter);
        if (zoomLevel <= 5)
        {
            OnUpgradeWithCash();
        }
        else 
        {
            OnUpgradeWithCoins();
        }
    }
    /// <summary>
    /// Clip-size version of upgradeStability: the prompt text reads "RELOAD", and the cash-or-coins
    /// choice uses the capacity level.
    /// </summary>
    public void upgradeClipSize()
    {
        UpGradeConfirmationText.text = "UPGRADE RELOAD?";
        UpdateId = 3;
        OnClipSize();
        int clipSizeLevel = PreferenceManager.getAirGunCapacityLevel(gunMoveCounter);
        if (clipSizeLevel <= 5)
        {
            OnUpgradeWithCash();
        }
        else 
        {
            OnUpgradeWithCoins();
        }
    }
    /// <summary>
    /// Cash path of a stat upgrade. If the cash balance covers RquiredCash, it blocks input and
    /// shows the confirmation with cash as the currency. Otherwise it logs the IAP design event for
    /// every UpdateId and opens a cash offer through ShowSuggestedInapp.
    /// </summary>
    void OnUpgradeWithCash()
    {
        UpgradeWithCashEvent();
        if (PreferenceManager.getPlayerCash() >= RquiredCash)
        {
            MenuScript.SetIgnoreInput(true);
            UpgradeConfirmation.MoveToPostion(0);
            isWitchCash = true;
        }
        else
        {
            switch (UpdateId)
            {
                case 0:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
                case 1:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
                case 2:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
                case 3:
                    GAManager.LogDesignEvent(Constants.IAPEventFlowString);
                    break; 
            }
            MenuScript.isIAPView = true;
            ShowSuggestedInapp(RquiredCash, false);
        }
    }

   /// <summary>
   /// Per-upgrade increment: the min-to-max range split into nine steps, so nine upgrades move the
   /// stat from min to max. Example: min 20, max 47 gives (47 - 20) / 9 = 3 per level. The index is
   /// the displayed gun, gunMoveCounter.
   /// </summary>
   private float StepCountDamage()
    {
        int index = gunMoveCounter;
        Debug.Log("DamageCalculated="+ ((STATCONSTANTS.GunMaxDamage[index] - STATCONSTANTS.GunMinDamage[index])) / 9.0f);
        return (((STATCONSTANTS.GunMaxDamage[index] - STATCONSTANTS.GunMinDamage[index])) / 9.0f);
    }
    /// <summary>
    /// Same ninth-of-range step as StepCountDamage, taken from the armor min and max tables for the
    /// displayed gun.
    /// </summary>
    private float StepCountStability()
    {
        int index = gunMoveCounter;
        Debug.Log("StaabilityCalculated=" + ((STATCONSTANTS.GunMaxArmor[index] - STATCONSTANTS.GunMinArmor[index])) / 9.0f);
        return (((STATCONSTANTS.GunMaxArmor[index] - STATCONSTANTS.GunMinArmor[index])) / 9.0f);
    }
    /// <summary>
    /// Ninth-of-range step from the barrel tables. ZoomText shows it with one decimal, for example
    /// a range of 1.8 gives "0.2".
    /// </summary>
    private float StepCountZoom()
    {
        int index = gunMoveCounter;
        Debug.Log("ZoomCalculated=" + ((STATCONSTANTS.GunMaxBarrel[index] - STATCONSTANTS.GunMinBarrel[index])) / 9.0f);
        return (((STATCONSTANTS.GunMaxBarrel[index] - STATCONSTANTS.GunMinBarrel[index])) / 9.0f);
    }
    /// <summary>
    /// Ninth-of-range step from the engine tables. The clip-size texts cast it to int, so a step of
    /// 2.7 shows as 2 while the stored value gains 2.7.
    /// </summary>
    private float StepCountClipSize()
    {
        int index = gunMoveCounter;
        return (((STATCONSTANTS.GunMaxEngine[index] - STATCONSTANTS.GunMinEngine[index])) / 9.0f);
    }

    /// <summary>
    /// Polls once per frame until the timer's RemainingSeconds reaches zero or below. It then
    /// applies one step of the stat chosen by DelayedUpdateId to DelayedGunId and clears that gun's
    /// upgrading flag. Ids outside 1 to 4 change nothing.
    /// </summary>
    IEnumerator waittimer(GenericTimer tim)
    {
        while (tim.RemainingSeconds > 0)
        {
            yield return null;
        }

        switch (DelayedUpdateId)
        {
            case 1:
                PreferenceManager.upgradeAirGunDamage(DelayedGunId, StepCountDamage());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 2:
                PreferenceManager.upgradeAirGunStability(DelayedGunId, StepCountStability());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 3:
                PreferenceManager.upgradeAirGunZoom(DelayedGunId, StepCountZoom());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 4:
                PreferenceManager.upgradeAirGunCapacity(DelayedGunId, StepCountClipSize());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
        }

    }
    /// <summary>
    /// Applies the confirmed upgrade. It restores input, raises the confirm event, and adds one
    /// step and one level to the stat chosen by UpdateId. It then charges the cached price in the
    /// chosen currency, checks achievements, refreshes the screen and starts the pulse timeout.
    /// </summary>
    void OnUpgradeConfirmationYes()
    {
        MenuScript.SetIgnoreInput(false);
        UpgradeWithCashConfirmEvent();
        int index = gunMoveCounter;
        int isUpgrading = 0;
        Debug.Log("GunIs" + index+" and Index"+UpdateId);
        ItemUpgradeManager.LoadBackup();
        switch (UpdateId)
        {
            case 0:
               
                    if (isUpgrading == 0)
                    {
                        // Example: damage 20 at level 0 with a step of 3 becomes 23 at level 1.
                        // The cost text starts pulsing until setOffFlare turns it off.
                        PreferenceManager.upgradeAirGunDamage(index, StepCountDamage());
                        DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;

                    }
                    PreferenceManager.upgradeAirGunDamageLevel(index, 1);
                // The next attribute handler clears IsFromUpdate when it re-reads the prices for
                // the new level.
                IsFromUpdate = true;
                break;
            case 1:
               
                    if (isUpgrading == 0)
                {
                    PreferenceManager.upgradeAirGunStability(index, StepCountStability());
                    StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;

                }
                PreferenceManager.upgradeAirGunStabilityLevel(index, 1);
                IsFromUpdate = true;
                break;
            case 2:
                
                    if (isUpgrading == 0)
                    {
                        PreferenceManager.upgradeAirGunZoom(index, StepCountZoom());
                        ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = true;

                    }
                    PreferenceManager.upgradeAirGunZoomLevel(index, 1);
                IsFromUpdate = true;
                break;
            case 3:
                
                    if (isUpgrading == 0)
                    {
                    PreferenceManager.upgradeAirGunCapacity(index, StepCountClipSize());
                    ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = true;

                }
                PreferenceManager.upgradeAirGunCapacityLevel(index, 1);
              
                IsFromUpdate = true;
                break;
        }
        // Only the currency chosen when the confirmation opened is charged. ItemUpgradeManager
        // gets the amount spent as (cash, 0) or (0, coins).
        if (isWitchCash)
        {
            PreferenceManager.decrementPlayerCash(RquiredCash);
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
            ItemUpgradeManager.itemUpgraded(RquiredCash, 0);
        }
        else
        {
            PreferenceManager.decrementPlayerCoins(RequiredCoins);
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
            ItemUpgradeManager.itemUpgraded(0, RequiredCoins);
        }
        // The per-gun achievement needs all four stats of the displayed gun at level 9.
        if(checkUpgradeAchievements(index))
        {
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
        }
        bool isAchievement = true;
        // Holds only when every gun 0 to 11 is fully upgraded.
        for(int i=0;i<12;i++)
        {
            isAchievement = isAchievement && checkUpgradeAchievements(i);
        }
        if(isAchievement)
        {
            PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
        }
        // The balances animate first, then UpdateGunsStats shows the new level's value and cost,
        // before the panel leaves.
        updateCashCoin();
        UpdateGunsStats(gunMoveCounter);
        UpgradeConfirmation.MoveToPostion(1);
        StartCoroutine("setOffFlare");
    }

    /// <summary>
    /// Returns true only when capacity, damage, zoom and stability levels of the gun at index all
    /// equal exactly 9.
    /// </summary>
    bool checkUpgradeAchievements(int index)
    {
        if (PreferenceManager.getAirGunCapacityLevel(index)==9 && PreferenceManager.getAirGunDamageLevel(index)==9 && PreferenceManager.getAirGunZoomLevel(index)==9 && PreferenceManager.getAirGunStabilityLevel(index)==9)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Started by name from OnUpgradeConfirmationYes. After 1.5 seconds it turns off the
    /// ScaleAnimation on all eight stat texts, ending the pulse whichever stat was upgraded.
    /// </summary>
    IEnumerator setOffFlare()
    {
        yield return new WaitForSeconds(1.5f);
        StabilityText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        StabilityText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ClipSize.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ClipSize1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ZoomText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        ZoomText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        DamageText.gameObject.GetComponent<ScaleAnimation>().enabled = false;
        DamageText1.gameObject.GetComponent<ScaleAnimation>().enabled = false;
    }

    /// <summary>
    /// Declining charges nothing and changes no level; it only restores input and hides the
    /// confirmation.
    /// </summary>
    void OnUpgradeConfirmationNo()
    {
        MenuScript.SetIgnoreInput(false);
        UpgradeConfirmation.MoveToPostion(1);
    }




    /// <summary>
    /// Highlights one attribute tab and clears the other three by wrapping at 4. For example,
    /// ActiveIndex 2 shows 2 and hides 3, 0 and 1.
    /// </summary>
    private void setDownSpriteUpgrade(int ActiveIndex)
    {
        DownSpritesUpgrade[ActiveIndex].SetActive(true);
        DownSpritesUpgrade[(ActiveIndex + 1) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 2) % 4].SetActive(false);
        DownSpritesUpgrade[(ActiveIndex + 3) % 4].SetActive(false);
    }

    /// <summary>
    /// Highlights one of the three category tabs. For example, ActiveIndex 1 shows 1 and hides 2
    /// and 0.
    /// </summary>
    private void setDownSprite(int ActiveIndex)
    {
        DownSprites[ActiveIndex].SetActive(true);
        DownSprites[(ActiveIndex + 1) % 3].SetActive(false);
        DownSprites[(ActiveIndex + 2) % 3].SetActive(false);
    }
    private void ChangeGun()
    {
        // Shows only the model of the displayed gun.
        for (int i = 0; i < GunsModelArray.Length; i++)
        {
            GunsModelArray[i].SetActive(i == gunMoveCounter);
        }
    }

    /// <summary>
    /// selectedGun is a 1-based gun id. For example, 5 sets gunMoveCounter to 4 (Sniper1) before
    /// the model swap.
    /// </summary>
    public void ChangeGun(int selectedGun)
    {
        gunMoveCounter = selectedGun - 1;
        ChangeGun();
    }
    /// <summary>
    /// Highlights one rifle slot and clears three others by wrapping at 4. For example, ActiveIndex
    /// 3 shows 3 and hides 0, 1 and 2.
    /// </summary>
    private void setDownSpriteRifle(int ActiveIndex)
    {
        DownSpritesRifle[ActiveIndex].SetActive(true);
        DownSpritesRifle[(ActiveIndex + 1) % 4].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 2) % 4].SetActive(false);
        DownSpritesRifle[(ActiveIndex + 3) % 4].SetActive(false);
    }
    /// <summary>
    /// Wraps at 8 and clears the seven other slots. Example: index 0 hides 1 to 7.
    /// </summary>
    private void setDownSpriteSpecial(int ActiveIndex)
    {

        DownSpritesSpecial[ActiveIndex].SetActive(true);
        DownSpritesSpecial[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSpecial[(ActiveIndex + 7) % 8].SetActive(false);
    }


    /// <summary>
    /// index is the 1-based gun id. An unlocked gun shows the equip and upgrade buttons and hides
    /// the buy button, buy panel and lock overlay; a locked gun gets the reverse.
    /// </summary>
    private void CheckGunStatus(int index)
    {
        if (Constants.getIsGunUnLocked(index))
        {

            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);
            BuyGunPanel.gameObject.SetActive(false);
            lockUpgradeMenu.SetActive(false);
            ButtonUpgradeGun.SetActive(true);
        }
        else
        {
            ButtonquipGun.SetActive(false);
            ButtonBuyGun.SetActive(true);
            BuyGunPanel.SetActive(true);
            lockUpgradeMenu.SetActive(true);
            ButtonUpgradeGun.SetActive(false);
        }
    }


    /// <summary>
    /// Displays the first auto rifle. Rifle1 to Rifle4 move the store camera and the model tween to
    /// positions 0 to 3, pass literal ids 1 to 4 to CheckGunStatus, mark a gun as selected in the
    /// menu and reset the upgrade panel. Later guns do none of these extra steps.
    /// </summary>
    void Rifle1()
    {

        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
        gunMoveCounter = GunIDForGunMoveCounter.Auto1;
        CheckGunStatus(1);
		UpdateGunsStats (gunMoveCounter);
        setDownSpriteRifle(0);
        // ChangeGun is the callback of the model tween, so the visible model changes when the
        // tween calls it, not at once.
        GunsModel.MoveToPostion(0, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
    }


    void Rifle2()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
        gunMoveCounter = GunIDForGunMoveCounter.Auto2;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(2);
        setDownSpriteRifle(1);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        // discountTimer is the promo's remaining time in whole seconds. A promo ending 90 seconds
        // from now gives 90, and a past end gives a negative value.
        int discountTimer = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;

        // The discounted price shows only when discount info exists and time remains. Otherwise
        // the regular table price for index 1 is shown.
        if (Constants.discountedWeaponInfo != null && discountTimer > 0)
        {
            GunPrice.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
        }
        else
        {
            GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        }

          MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
    }

    void Rifle3()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(2);
        gunMoveCounter = GunIDForGunMoveCounter.Auto3;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(3);
        setDownSpriteRifle(2);
        GunsModel.MoveToPostion(2, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
    }

    void Rifle4()
    {
        MenuScript.ItemSelected();
        MenuScript.storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(3);
        gunMoveCounter = GunIDForGunMoveCounter.Auto4;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(4);
        setDownSpriteRifle(3);
        GunsModel.MoveToPostion(3, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
        MenuScript.setIsGunSelected();
        resetUpgradeButtonsPanel();
    }

    /// <summary>
    /// From this rifle on, the status check uses the id plus one.
    /// </summary>
    void Rifle5()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Auto5;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(4);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
    void Rifle6()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Auto6;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(5);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
    void Rifle7()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Auto7;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(6);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }


    void Rifle8()
    {
        MenuScript.ItemSelected();
        gunMoveCounter = GunIDForGunMoveCounter.Auto8;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(7);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }


    void Rifle9()
    {
        MenuScript.ItemSelected();
		gunMoveCounter = GunIDForGunMoveCounter.Auto9;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter + 1);
        setDownSpriteRifle(8);
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }



    private void setDownSpriteSniper(int ActiveIndex)
    {
        DownSpritesSniper[ActiveIndex].SetActive(true);
        DownSpritesSniper[(ActiveIndex + 1) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 2) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 3) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 4) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 5) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 6) % 8].SetActive(false);
        DownSpritesSniper[(ActiveIndex + 7) % 8].SetActive(false);
    }
        /// <summary>
        /// Sniper1 to Sniper8 share one pattern: set the index, refresh stats, check lock status
        /// with the index plus one (Sniper1 = 4 gives id 5), highlight sniper slots 0 to 7, move
        /// the model tween to position 1, and show the table price.
        /// </summary>
        void Sniper1()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper1;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(0);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }

        void Sniper2()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper2;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(1);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }

        void Sniper3()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper3;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(2);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }

        void Sniper4()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper4;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(3);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Sniper5()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper5;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(4);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }

        void Sniper6()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper6; 
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(5);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }

        void Sniper7()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper7; 
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(6);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }


        void Sniper8()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Sniper8;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSniper(7);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }




        /// <summary>
        /// Special1 to Special8 follow the sniper pattern with special slots 0 to 7. Special1 = 8
        /// gives gun id 9.
        /// </summary>
        void Special1()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special1;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(0);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
    }
        void Special2()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special2;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(1);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special3()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special3;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(2);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special4()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special4;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(3);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special5()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special5;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(4);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special6()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special6;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(5);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special7()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special7;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(6);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }
        void Special8()
        {
            MenuScript.ItemSelected();

            gunMoveCounter = GunIDForGunMoveCounter.Special8;
            UpdateGunsStats(gunMoveCounter);
            CheckGunStatus(gunMoveCounter + 1);
            setDownSpriteSpecial(7);
            GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();

    }


    void OnOffersSelected()
    {
    }

    /// <summary>
    /// Deactivates the store and raises OnStorePlayPressed when it has subscribers. If the store
    /// was opened from the menu it records the loading scene and loads "LoadingScene"; otherwise it
    /// only records gameplay as the current scene and loads nothing.
    /// </summary>
    void onPlayPressed()
    {
        gameObject.SetActive(false);

        if (OnStorePlayPressed != null)
        {
            OnStorePlayPressed();
        }

        if (Constants.StoreFromMenu)
        {
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Application.LoadLevel("LoadingScene");
        }
        else
        {

            Debug.Log("Scene name changed");
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        }


    }


        /// <summary>
        /// Deactivates the store, records the menu as the current scene and loads the scene named
        /// "Menu 1".
        /// </summary>
        void onBackPressed()
        {
            gameObject.SetActive(false);
            Constants.Current_Scene = Constants.Android_Scene.MENU;
            Application.LoadLevel("Menu 1");
            
        }

    /// <summary>
    /// Saves the displayed gun as the player's selection, by 1-based id, only if it is unlocked. In
    /// tutorial mode the tutorial advances from flow3 to flow4 even when nothing was saved.
    /// </summary>
    void OnSelectGun()
    {
        if (Constants.getIsGunUnLocked(gunMoveCounter + 1))
        {
            PreferenceManager.setSelectedGun(gunMoveCounter+1);
            MenuScript.setIsGunSelected();
        }
		if (Constants.isComingFromTutorial) {
			this.tutorialFlow3.MoveToPostion (1, true, 0.0f);
			this.tutorialFlow4.gameObject.SetActive (true);
			this.tutorialFlow4.MoveToPostion (0, false, 0.3f);
		}
    }

    /// <summary>
    /// Reload-time upgrade for the displayed gun, paid in cash only. If the cash covers the price
    /// from getNewGunUpgradePrice, it charges that price, lowers the reload time by one step, logs
    /// an analytics event, and refreshes the balances, the bar, the price and the panel. If not, it
    /// only sets Constants.CashSelected.
    /// </summary>
    void onUpgradeGunPressed()
    {
        int UpgradePrice = getNewGunUpgradePrice(gunMoveCounter + 1);
        if (PreferenceManager.getPlayerCash() >= UpgradePrice)
        {

			// OnGunUpgraded is raised only while the store tutorial has not been marked as shown.
			if (!PreferenceManager.getStoreTutorialShown() && OnGunUpgraded != null)
			{
				OnGunUpgraded();
			}

            PreferenceManager.decrementPlayerCash(UpgradePrice);
            upgradeReloadTime(gunMoveCounter + 1);
            // The event name joins the level and the gun id. For example, level 3 and gun id 5
            // give "Level3:Upgrade:Gun5".
            GA.API.Design.NewEvent ("Level"+PreferenceManager.getLevelNumber().ToString()+":Upgrade:Gun"+(gunMoveCounter + 1).ToString());
            updateCashCoin();
            updateReloadProgressBar(gunMoveCounter + 1);
            gunFullyUpgraded(gunMoveCounter + 1);
        }
        else
        {
            Constants.CashSelected = true;
        }
    }


    /// <summary>
    /// Builds the analytics name of a purchase from the currency type and the table price. Price
    /// type 2 means coins: a coin price of 250 gives "GoldGun250", and any other type gives
    /// "CashGun" plus the price.
    /// </summary>
    string getGunSelectGAEventString()
    {
        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2);
        if (GunIsGoldPurchase)
        {
            return "GoldGun" + STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
        }
        else
        {
            return "CashGun" + STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];
        }
    }

    /// <summary>
    /// Buy flow. If funds suffice, it shows "Purchasing", checks the collection achievements and
    /// completes the purchase. An active promo for this gun is handed to PromoScreenScript.
    /// Otherwise the in-app store opens with an offer that covers the shortfall.
    /// </summary>
    void OnBuyGun()
    {



		// During the tutorial, tutorialFlow3 swaps its first message for its second as soon as buy
		// is tapped, whatever the outcome.
		if (Constants.isComingFromTutorial) {
			tutorialFlow3.transform.FindChild ("Message1").gameObject.SetActive (false);
			tutorialFlow3.transform.FindChild ("Message2").gameObject.SetActive (true);
		}

        // Price type 2 means the gun costs coins; any other type means cash. CanBuy compares the
        // matching balance with the table price.
        bool GunIsGoldPurchase = (STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2);
        bool CanBuy = false;

        if (GunIsGoldPurchase)
        {
            CanBuy = (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);

        }
        else
        {
            CanBuy = (PreferenceManager.getPlayerCash() >= STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
        }


        int discountTimer = -1;

        // A stored promo time of DateTime.MinValue means no promo was set, so discountTimer stays
        // -1 and the promo branch below is skipped.
        if (PreferenceManager.getPromoTimer() == DateTime.MinValue)
        {
            discountTimer = -1;
        }

        else
        {
            discountTimer = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;
        }


        // The promo applies only to the gun whose 1-based id matches the discount info, after the
        // promo was shown and while time remains.
        if (Constants.discountedWeaponInfo != null &&
            Constants.discountedWeaponInfo.id == (gunMoveCounter + 1) &&
            PreferenceManager.getIsPromoShown()
            && discountTimer > 0)
        {
            // The promo price is always compared with coins, even for a cash gun, and it replaces
            // the CanBuy result computed from the table price.
            CanBuy = (PreferenceManager.getPlayerCoins() >= Constants.discountedWeaponInfo.discountedbuyingAmount);

            if (CanBuy)
            {
                // PromoScreenScript completes the discounted purchase, so this method returns
                // without charging anything or unlocking the gun itself.
                FindObjectOfType<PromoScreenScript>().OnBuyPressed_Old();
                return;
            }
        }




        if (CanBuy)
        {
            // The "Purchasing" screen is shown and hidden within this same call.
            MenuScript.ShowConnectingScreen("Purchasing");
			if (Constants.getIsGunUnLocked(2) && Constants.getIsGunUnLocked(3) && Constants.getIsGunUnLocked(4))
			{
				PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
			}
			if (Constants.getIsGunUnLocked(6) && Constants.getIsGunUnLocked(7) && Constants.getIsGunUnLocked(8))
			{
				PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
			}
			if (Constants.getIsGunUnLocked(9) && Constants.getIsGunUnLocked(10) && Constants.getIsGunUnLocked(11) && Constants.getIsGunUnLocked(12))
			{
				PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_6");
			}
			if (Constants.getIsGunUnLocked(2) && Constants.getIsGunUnLocked(3) && Constants.getIsGunUnLocked(4) && Constants.getIsGunUnLocked(6) && Constants.getIsGunUnLocked(7) && Constants.getIsGunUnLocked(8) && Constants.getIsGunUnLocked(9) && Constants.getIsGunUnLocked(10) && Constants.getIsGunUnLocked(11) && Constants.getIsGunUnLocked(12))
			{
				PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_7");
			}
			// Completes the purchase: charge the gun's currency, unlock it and refresh the store.
			if (GunIsGoldPurchase)
			{
				PreferenceManager.decrementPlayerCoins(STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
			}
			else
			{
				PreferenceManager.decrementPlayerCash(STATCONSTANTS.gunCashGoldPrice[gunMoveCounter]);
			}
			// The unlock is stored under the 1-based id, and CheckGunStatus then switches the
			// buttons from buy to equip.
			PreferenceManager.setGunUnlocked(gunMoveCounter + 1);
			PlayGunBuySound();
			GAManager.LogDesignEvent(getGunSelectGAEventString());
			MenuScript.HideConnectingScreen();
			CheckGunStatus(gunMoveCounter + 1);
			updateCashCoin();
		}
        else
        {
            // The store opens on the smallest offer tier that the balance plus the tier's amount
            // would cover.
            MenuScript.isIAPView = true;
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);

            int price = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter];

            if (GunIsGoldPurchase)
            {
                Constants.CashSelected = false;

                // Example: 20 coins and a price of 60 gives 35 and then 50, both short, then 100,
                // which covers it, so Offer3Selected is sent.
                if ((PreferenceManager.getPlayerCoins() + 15) >= price)
                {
                    IAPScreen.SendMessage("Offer1Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 30) >= price)
                {
                    IAPScreen.SendMessage("Offer2Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 80) >= price)
                {
                    IAPScreen.SendMessage("Offer3Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 165) >= price)
                {
                    IAPScreen.SendMessage("Offer4Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 250) >= price)
                {
                    IAPScreen.SendMessage("Offer5Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 520) >= price)
                {
                    IAPScreen.SendMessage("Offer6Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 900) >= price)
                {
                    IAPScreen.SendMessage("Offer6aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer6bSelected");
                }
            }
            else
            {
                Constants.CashSelected = true;

                // Example: 1,000 cash and a price of 5,000 gives 1,650 and then 4,100, both short,
                // then 6,500, which covers it, so Offer9Selected is sent.
                if ((PreferenceManager.getPlayerCash() + 650) >= price)
                {
                    IAPScreen.SendMessage("Offer7Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 3100) >= price)
                {
                    IAPScreen.SendMessage("Offer8Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 5500) >= price)
                {
                    IAPScreen.SendMessage("Offer9Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 7500) >= price)
                {
                    IAPScreen.SendMessage("Offer10Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 12500) >= price)
                {
                    IAPScreen.SendMessage("Offer11Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 45000) >= price)
                {
                    IAPScreen.SendMessage("Offer12Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 45000) >= price)
                {
                    IAPScreen.SendMessage("Offer12aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer12bSelected");
                }
            }
            AdManager.ShowPHContent("iap_open");
            // When the in-app purchase is canceled, the store screen slides to position 0 and then
            // opens the coin or cash tab that matches this gun's currency.
            InAppHandler.InAppCanceled += () =>
            {
                IAPScreen.MoveToPostion(0, false, 0, () =>
               {
                   if (GunIsGoldPurchase)
                   {
                       IAPScreen.SendMessage("onGetCoins");
                   }
                   else
                   {
                       IAPScreen.SendMessage("onGetCash");
                   }
               });
            };
        }
    }

    /// <summary>
    /// Opens the in-app store on an offer tier for a stat upgrade, with the same ladder and cancel
    /// handling as OnBuyGun. price is the full cost, not the shortfall. For example, a coin price
    /// of 100 with 40 coins tries 55, 70 and 120, and sends Offer3Selected.
    /// </summary>
    public void ShowSuggestedInapp(int price, bool GunIsGoldPurchase)
    {
            if (GunIsGoldPurchase)
            {
                Constants.CashSelected = false;

                if ((PreferenceManager.getPlayerCoins() + 15) >= price)
                {
                    IAPScreen.SendMessage("Offer1Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 30) >= price)
                {
                    IAPScreen.SendMessage("Offer2Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 80) >= price)
                {
                    IAPScreen.SendMessage("Offer3Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 165) >= price)
                {
                    IAPScreen.SendMessage("Offer4Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 250) >= price)
                {
                    IAPScreen.SendMessage("Offer5Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 520) >= price)
                {
                    IAPScreen.SendMessage("Offer6Selected");
                }
                else if ((PreferenceManager.getPlayerCoins() + 900) >= price)
                {
                    IAPScreen.SendMessage("Offer6aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer6bSelected");
                }
            }
            else
            {
                Constants.CashSelected = true;

                if ((PreferenceManager.getPlayerCash() + 650) >= price)
                {
                    IAPScreen.SendMessage("Offer7Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 3100) >= price)
                {
                    IAPScreen.SendMessage("Offer8Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 5500) >= price)
                {
                    IAPScreen.SendMessage("Offer9Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 7500) >= price)
                {
                    IAPScreen.SendMessage("Offer10Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 12500) >= price)
                {
                    IAPScreen.SendMessage("Offer11Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 45000) >= price)
                {
                    IAPScreen.SendMessage("Offer12Selected");
                }
                else if ((PreferenceManager.getPlayerCash() + 45000) >= price)
                {
                    IAPScreen.SendMessage("Offer12aSelected");
                }
                else
                {
                    IAPScreen.SendMessage("Offer12bSelected");
                }
            }
        AdManager.ShowPHContent("iap_open");
        InAppHandler.InAppCanceled += () =>
        {
            IAPScreen.MoveToPostion(0, false, 0, () =>
            {
                if (GunIsGoldPurchase)
                {
                    IAPScreen.SendMessage("onGetCoins");
                }
                else
                {
                    IAPScreen.SendMessage("onGetCash");
                }
            });
        };
    }

    /// <summary>
    /// Plays the gun-purchase sound through Methods.playSound.
    /// </summary>
    public void PlayGunBuySound()
    {
        Methods.playSound(gunBuySound);
    }

    /// <summary>
    /// Opens the in-app store on the coin tab when gold is true and on the cash tab otherwise. It
    /// sets CashSelected to the opposite of gold first and sends the tab message after the
    /// slide-in.
    /// </summary>
    public void ShowInAppPanel(bool gold)
    {
        MenuScript.isIAPView = true;
        if (gold)
        {
            Constants.CashSelected = false;
        }
        else
        {
            Constants.CashSelected = true;
        }

        IAPScreen.MoveToPostion(0, false, 0, () =>
            {
                if (gold)
                {
                    IAPScreen.SendMessage("onGetCoins");
                }
                else
                {
                    IAPScreen.SendMessage("onGetCash");
                }
            });
       
    }

    /// <summary>
    /// Resets any negative stored balance to zero, then animates both counters from the number they
    /// currently display to the stored balance. The displayed text must parse as an integer, since
    /// Convert.ToInt32 throws FormatException otherwise.
    /// </summary>
    public void updateCashCoin()
    {
        int CoinVal = PreferenceManager.getPlayerCoins();
        int CashVal = PreferenceManager.getPlayerCash();
        if (CoinVal < 0)
        {
            PreferenceManager.setPlayerCoins(0);
        }
        if (CashVal < 0)
        {
            PreferenceManager.setPlayerCash(0);
        }
        Constants.AnimateText(this, txtPlayerCoins, Convert.ToInt32(txtPlayerCoins.text), PreferenceManager.getPlayerCoins(), 1);
        Constants.AnimateText(this, txtPlayerCash, Convert.ToInt32(txtPlayerCash.text), PreferenceManager.getPlayerCash(), 1);
    }


    public void updateHealthShieldText()
    {
    }

    /// <summary>
    /// Shows the lock, price and buy panel for a locked gun, or the upgrade panel for an unlocked
    /// one, using the 1-based id. It marks the gun if it is the saved selection and refreshes the
    /// reload bar and price.
    /// </summary>
    public void checkGunsUnlocked()
    {
        if (Constants.getIsGunUnLocked(gunMoveCounter+1))
        {
            lockSprite.SetActive(false);
            GunBuyPanel.SetActive(false);
            GunUpgradePanel.SetActive(true);
        }
        else
        {
            txtGunPrice.text = STATCONSTANTS.gunCashGoldPrice[gunMoveCounter].ToString();
            lockSprite.SetActive(true);
            GunBuyPanel.SetActive(true);
            GunUpgradePanel.SetActive(false);
        }

        if (gunMoveCounter + 1 == PreferenceManager.getSelectedGun())
        {
            selectedSprite.SetActive(true);
        }
        else
        {
            selectedSprite.SetActive(false);
        }
        updateReloadProgressBar(gunMoveCounter + 1);
    }




    /// <summary>
    /// Health costs 700 plus 700 for each full 10 points above 100, using integer division. For
    /// example, 130 health gives 700 + 3 × 700 = 2800, and 135 gives the same.
    /// </summary>
    public int getHealthCost()
    {
        return 700 + (((PreferenceManager.getPlayeHealth() - 100) / 10) * 700);
    }

    /// <summary>
    /// The cost is 11 plus the level times a step that grows with the level. For example, level 5
    /// gives 11 + 5 × 2 = 21, and level 7 gives 11 + 7 × 3 = 32.
    /// </summary>
    public int getInvulCost()
    {
        return 11 + (PreferenceManager.getInvisiabilityLevel() * getPowerCoinStep(PreferenceManager.getInvisiabilityLevel()));
    }

    /// <summary>
    /// Returns a step of 2 below level 6, 3 from levels 6 to 11, and 4 from level 12 up.
    /// </summary>
    private int getPowerCoinStep(int powerLevel)
    {
        if (powerLevel >= 12)
        {
            return 4;
        }
        else if (powerLevel >= 6)
        {
            return 3;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// id is the 1-based gun id used as the reload-time key.
    /// </summary>
    public float getReloadTime(int id)
    {
        return PreferenceManager.getReloadTime(id);
    }


    public void upgradeReloadTime(int id)
    {
        // One ninth of the way from the max reload time toward the min, never below the min.
        float step = (STATCONSTANTS.GunMaxReloadTime[id - 1] - STATCONSTANTS.GunMinReloadTime[id - 1]) / 9f;
        // Example: max 3.0 and min 1.2 give a step of 0.2. A current time of 1.3 would drop to
        // 1.1, so it is clamped to 1.2.
        PreferenceManager.setReloadTime(id, Mathf.Max(STATCONSTANTS.GunMinReloadTime[id - 1], getReloadTime(id) - step));
    }

    /// <summary>
    /// The bar scale runs from 0 at the max reload time to 1 at the min. For example, min 1, max 3
    /// and current 2 give 1 - (-1 / -2) = 0.5. Equal min and max would divide by zero. The price
    /// text is refreshed from getNewGunUpgradePrice.
    /// </summary>
    public void updateReloadProgressBar(int id)
    {

        float minTime = STATCONSTANTS.GunMinReloadTime[id - 1];
        float maxTime = STATCONSTANTS.GunMaxReloadTime[id - 1];
        float barScale = 1 - ((minTime - getReloadTime(id)) / (minTime - maxTime));
        gunUpgradeBarSprite.transform.localScale = new Vector3(barScale, 1, 1);
        Debug.Log("Upgrade price : " + getReloadTime(id));
        txtGunUpgradeCost.text = getNewGunUpgradePrice(id).ToString();
    }

    /// <summary>
    /// Price grows linearly with the time already cut from the max reload time. For example, base
    /// 100, step 50, max 3 and current 2 give 100 + 1 × 50 = 150.
    /// </summary>
    public int getGunUpgradePrice(int id)
    {
        return (int)(STATCONSTANTS.GunRateBasePrice[id - 1] + ((STATCONSTANTS.GunMaxReloadTime[id - 1] - getReloadTime(id)) * STATCONSTANTS.GunRatePriceStep[id - 1]));
    }

    /// <summary>
    /// Scales Methods.getPercentage of the current time between min and max by 100, multiplies it
    /// by the gun's price step, adds the base and rounds up. For example, a scaled value of 25 with
    /// base 100 and step 2 gives 150.
    /// </summary>
    public int getNewGunUpgradePrice(int id)
    {
        float maxRT = STATCONSTANTS.GunMaxReloadTime[id - 1];
        float minRT = STATCONSTANTS.GunMinReloadTime[id - 1];
        float currentRT = getReloadTime(id);
        float percent_ = 100f * Methods.getPercentage(minRT, maxRT, currentRT);
        float gunPrice_ = Mathf.Ceil(STATCONSTANTS.GunRateBasePrice[id - 1] + (percent_ * STATCONSTANTS.GunRatePriceStep[id - 1]));
        return (int)gunPrice_;
    }

    /// <summary>
    /// Hides the reload upgrade panel once the reload time has reached the gun's minimum.
    /// </summary>
    private void gunFullyUpgraded(int id)
    {
        if (getReloadTime(id) <= STATCONSTANTS.GunMinReloadTime[id - 1])
        {
            GunUpgradePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the upgrade buttons panel between positions 0 and 1, keeping isDown in step, and
    /// raises UpgradeMainEvent on every tap.
    /// </summary>
    public void OnSelectedGunUpgrade()
    {
        if (isDown)
        {
            upgradeButtonsPanel.MoveToPostion(1);
            isDown = false;
        }
        else
        {
            upgradeButtonsPanel.MoveToPostion(0);
            isDown = true;
        }
        UpgradeMainEvent();
    }

    /// <summary>
    /// Returns the panel to position 1 and clears isDown, so the next OnSelectedGunUpgrade moves it
    /// to position 0.
    /// </summary>
    public void resetUpgradeButtonsPanel()
    {
        upgradeButtonsPanel.MoveToPostion(1);
        isDown = false;
    }
}
