using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAdsExample : MonoBehaviour {

	string ID = "YOUR_GAME_ID";


	public void ShowAd() {
		// Plays the default placement. If none is ready it only logs.
		if (Advertisement.IsReady()) {
			print ("ready");
			Advertisement.Show ();
		}
		else {
			print("not ready");
		}
	}
	public bool ShowReward(System.Action onFinished) {
		if (Advertisement.IsReady()) {
			// The ad plays on after Show returns: onFinished runs later, only when the callback
			// reports Finished. No ready ad returns false.
			var options = new  ShowOptions { resultCallback = (result) => { if (result == ShowResult.Finished) { onFinished(); }} };
			Advertisement.Show("rewardedVideo", options);
			return true;
		}
		return false;
	}
}
