/*
 * Shows an interstitial ad and hides the intro's parent when the intro animation ends, and skips
 * the intro on later loads.
 */
using UnityEngine;

public class LogoAnim : MonoBehaviour {
	/// <summary>
	/// Static, so it persists across scene reloads within the app session.
	/// </summary>
	public static bool OnAnimDone = false;
	void Awake() {
		if(OnAnimDone){
			ConsoliAds.Instance.ShowInterstitial(0);
			print("2ndCall");
			transform.parent.gameObject.SetActive(false); // disable intro if not first time
		} 
    }
	public void CallAd() {
		print("SplashCall");
		ConsoliAds.Instance.ShowInterstitial(7);
	}
    void OnAnimEnd()
    {
		ConsoliAds.Instance.ShowInterstitial(0);
		print("1stMenuCall");
		OnAnimDone = true;
		transform.parent.gameObject.SetActive(false);
    }

}
