// Stand-in for the AdMob ad plugin: there is no ad network here, so no ad is shown and a request
// is only written to the console.
using UnityEngine;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() { return instance; }

	public void LoadInterstitialAd() { Debug.Log("AdmobAd: interstitial requested"); }
}
