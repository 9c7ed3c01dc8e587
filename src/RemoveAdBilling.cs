/*
 * Handles the remove-ads purchase: Start destroys the object when the purchase flag is already
 * saved, Click starts billing and logs an analytics event, and BuySucceeded turns off interstitial
 * ads, saves the flag and destroys the object.
 */
using UnityEngine;

public class RemoveAdBilling : ZallalinComponent
{ 
	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefs.GetInt("removeAdsStr", 0) == 1)
        {
            Destroy(gameObject);
        }
	}
	
	void Click () 
    {

        ZallalinSDK.Instance().BillItem(this, "remove_ads");

        GoogleAnalyticsV4.getInstance().LogEvent("PressRemoveADsBtn",Application.loadedLevelName,"money",0);
    }

    public override void BuySucceeded() 
    {
        base.BuySucceeded();

        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        // Same key as MyGameManager.removeAdsStr, which PressRemoveAdsBtn checks before sending
        // Click.
        PlayerPrefs.SetInt("removeAdsStr", 1);
        Destroy(gameObject);
    }
}
