/*
 * Keeps one AdMob interstitial loaded and chooses between it and Chartboost when showAds runs. The
 * first instance survives scene loads and later copies destroy themselves. Closing an ad destroys
 * it and starts loading a replacement.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;

public class AdsControl : MonoBehaviour
{
    public bool PaidVersion = false;
    public static AdsControl Instance { get { return _instance; } }
    private static AdsControl _instance;
    private InterstitialAd interstitial;

    protected AdsControl() { } // guarantee this will be always a singleton only - can't use the constructor!

    private void Awake()
    {
        // The count includes this object, so a second copy sees 2 and removes itself before it can
        // load an ad or replace _instance.
        if (FindObjectsOfType(typeof(AdsControl)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        MakeNewAdmobAd();
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        if (interstitial != null)
            interstitial.Destroy();
        MakeNewAdmobAd();
    }

	void MakeNewAdmobAd(){
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        interstitial.AdClosed += HandleAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
	}

    public void showAds()
    {
		// Random.Range with ints excludes the upper bound, so a value of 0 comes up in roughly one
		// call of three (0, 1 or 2).
		if (UnityEngine.Random.Range(0,3)==0) {
				if (Chartboost.hasInterstitial (CBLocation.Default)) {
					Chartboost.showInterstitial (CBLocation.Default);
				} else {
			
					interstitial.Show();
				}
		}else if (interstitial != null && interstitial.IsLoaded()){
			interstitial.Show();
		}
		else 
		{
			// Runs when AdMob has nothing loaded.
			Chartboost.showInterstitial (CBLocation.Default);
		}
    }
}
