using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Hands the game's ads on to Chartboost, and opens the game's store page.
/// </summary>
public class AdsInappManager : MonoBehaviour {
	public string storePageUrl;

	public void showChartboostInterstitial () {
		Chartboost.showInterstitial(CBLocation.Default);
	}

	/// Caches the next interstitial.
	public void loadChartboostInterstitial () {
		Chartboost.cacheInterstitial(CBLocation.Default);
	}

	public void showMoreApps () {
		Chartboost.showMoreApps(CBLocation.Default);
	}

	public void showRateUs () {
		Application.OpenURL(storePageUrl);
	}
}
