// Stand-in for the ad plugin (not the plugin): it shows and fetches no ad; it keeps what was
// requested, loaded, hidden and shown, and logs each change.
using UnityEngine;

public class AdMobPlugin {
	public static bool bannerLoaded;
	public bool bannerRequested, interstitialLoaded;
	public int interstitialsShown;

	public void requesntBanner() {
		bannerRequested = true;
		Debug.Log("ad: banner requested");
	}
	public void HandleAdLoaded() {
		bannerLoaded = true;
		Debug.Log("ad: banner loaded and shown");
	}
	public void hideBanner() {
		bannerLoaded = false;
		Debug.Log("ad: banner hidden");
	}
	public void HandleInterstitialLoaded() {
		interstitialLoaded = true;
		Debug.Log("ad: interstitial loaded");
	}
	// Shows only a loaded interstitial.
	public void fullshow() {
		if(interstitialLoaded){
			interstitialLoaded = false;
			interstitialsShown++;
			Debug.Log("ad: interstitial shown");
		}
	}
}
