/*
 * Drives the in-app purchase screen: slides the cash and coin panels in and out through
 * AnimateTweenUsingPositionArray, hands input back to MainMenu, starts purchases through
 * InAppHandler and writes store prices into the product labels. Analytics share one path string,
 * Constants.IAPEventFlowString. Opening a panel appends its section name once. Each offer logs
 * that path plus a BuyCash amount, then attaches fail and success loggers before starting the
 * purchase. Prices are read from Constants.InApp_PriceList when the component starts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class IAPScreenManager : MonoBehaviour {

    /// <summary>
    /// Position index 0 is used to bring a panel in and index 1 to take it out.
    /// </summary>
    public AnimateTweenUsingPositionArray CashPanel, CoinsPanel, IAPScreen;
    public GameObject BackBtn;
    /// <summary>
    /// Records the open panel: 1 after onGetCash or onGetCashNoGa, 2 after onGetCoins, 0 after
    /// onBACK.
    /// </summary>
    int Scene = 0;
    public MainMenu MenuScript;
    [Serializable]
    public class InappProduct
    {
        public String productId;
        public GameObject priceText;

    }

    public InappProduct[] inAppPrices;

    
	// Use this for initialization
	void Start () {
        // Runs once; prices that reach InApp_PriceList later only appear if the public
        // getLocalPrices is called again.
        getLocalPrices();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void onGetCash()
    {

        Scene = 1;
        // Menu input is re-enabled only when the 0.3 s tween completes, through the callback.
        CashPanel.MoveToPostion(0, false, 0.3f, () => { MenuScript.SetIgnoreInput(false); });

        // Contains keeps each section in the path once: a path of Store becomes Store:AddCash and
        // is logged, while a second visit neither appends nor logs. The check matches any
        // substring.
        if (!Constants.IAPEventFlowString.Contains("AddCash"))
        {
            Constants.IAPEventFlowString += ":AddCash";
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        }

    }

    void onGetCoins()
    {

        Scene = 2;
        CoinsPanel.MoveToPostion(0, false, 0.3f, () => { MenuScript.SetIgnoreInput(false); });

        if (!Constants.IAPEventFlowString.Contains("AddCoins"))
        {
            Constants.IAPEventFlowString += ":AddCoins";
            GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        }

    }

    /// <summary>
    /// Back key in the IAP view: slides the screen and its panels out and gives input back to the
    /// menu.
    /// </summary>
    void onBACK()
    {
        Scene = 0;
        IAPScreen.MoveToPostion(1);
        CashPanel.MoveToPostion(1);
        CoinsPanel.MoveToPostion(1);
        BackBtn.SetActive(false);
        // Input is restored right away here, while the three panels are still moving out.
        MenuScript.isIAPView = false;
        MenuScript.SetIgnoreInput(false);
    }

    void EnableBackBtn()
    {
        BackBtn.SetActive(true);
    }

    void onGetCashNoGa()
    {

        Scene = 1;
        // Same slide as onGetCash but with no analytics and no completion callback, so menu input
        // is not re-enabled here.
        CashPanel.MoveToPostion(0, false, 0.3f);

    }

    void Offer7Selected()
    {
        // The amount is appended to the current path, so Store:AddCash gives
        // Store:AddCash:BuyCash650. The handlers below capture this string, so their Fail or
        // Success events carry the same label.
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 650;
        GAManager.LogDesignEvent(gaString);

        // These handlers are added on every tap; InAppHandler clears them after each purchase
        // result, so each logs Fail or Success once.
        InAppHandler.InAppCanceled += () =>
            {
                GAManager.LogDesignEvent(gaString + ":Fail");
            };

        InAppHandler.InAppCompleted += () =>
            {
                GAManager.LogDesignEvent(gaString + ":Success");
            };

        InAppHandler.Purchase_Cash1();
    }

    void Offer8Selected()
    {
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 3100;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };

        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash2();
    }

    void Offer9Selected()
    {
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 5500;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };

        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash3();
    }

    void Offer10Selected()
    {
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 7500;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash4();
    }

    void Offer11Selected()
    {
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 12500;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash5();
    }

    void Offer12Selected()
    {
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 45000;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash6();
    }


    void Offer12aSelected()
    {
        // Uses the same BuyCash45000 label as Offer12Selected while buying through Purchase_Cash7.
        String gaString = Constants.IAPEventFlowString + ":BuyCash" + 45000;
        GAManager.LogDesignEvent(gaString);
        InAppHandler.InAppCanceled += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () =>
        {
            GAManager.LogDesignEvent(gaString + ":Success");
        };
        InAppHandler.Purchase_Cash7();
    }

    void Offer12bSelected()
    {
    }

    void removeAdsSelected()
    {

        // Only logs an analytics event, for example Level3:Store:RemoveAds at level 3; no purchase
        // is started here.
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber().ToString() + ":Store:RemoveAds");


    }

    public void getLocalPrices()
    {

        // With an empty price list the labels keep their scene text; products missing from the
        // list are also left as they are.
        if (Constants.InApp_PriceList.Count > 0)
        {
            for (int i = 0; i < inAppPrices.Length; i++)
            {
                if (Constants.InApp_PriceList.ContainsKey(inAppPrices[i].productId))
                {
                    inAppPrices[i].priceText.GetComponent<TextMesh>().text = Constants.InApp_PriceList[inAppPrices[i].productId];


                }
            }
        }

        foreach (KeyValuePair<string, string> priceText in Constants.InApp_PriceList)
        {

            Debug.LogError(priceText.Key + " _____ " + priceText.Value);
        }

    }
}
