// Stands in for the game's ads manager: no ad service here, it logs what it would show or open; no banner or interstitial once ads are removed.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void showBannerAd ()
	{
		ShowAd("banner");
	}

	public void hideBannerAd ()
	{
		Debug.Log("Ads: banner hidden");
	}

	public void showInterstitialAd ()
	{
		ShowAd("interstitial");
	}

	public void showMoreApps ()
	{
		Debug.Log("Ads: more apps opened");
	}

	public void showRateUs ()
	{
		Debug.Log("Ads: rate us opened");
	}

	public void ShowPrivacyPolicy ()
	{
		Debug.Log("Ads: privacy policy opened");
	}

	void ShowAd (string ad)
	{
		if (PlayerPrefs.GetInt("inAppPurchased") != 1)
			Debug.Log("Ads: " + ad + " shown");
	}
}
