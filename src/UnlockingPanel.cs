using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class UnlockingPanel : MonoBehaviour {
	int NumCredits;
	MasterObject master;

	public Text CreditsText;
	public Text LeftToUnlockText;

	PrefManager pMan;
	/// <summary>
	/// E.g. 5 credits become 3 after one unlock.
	/// </summary>
	int CreditsPerUnlock = 2;
	// Use this for initialization
	void Start () {
		 
		pMan = FindObjectOfType<PrefManager> ();
		NumCredits = pMan.GetCredits ();
		SetCreditsText ();
		SetLeftText ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DeAct() {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;
		master.STATE = master.NORMAL;
		gameObject.SetActive (false);
	}
	public void ProAct() {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;

		// Opens only from NORMAL so panels don't stack.
		if (master.STATE != master.NORMAL) {
			return;
		}
		master.STATE = master.UNLOCK;
		gameObject.SetActive (true);
	}
	public void ClickedButton() {
		MasterObject m = FindObjectOfType<MasterObject> ();
		UnityAdsExample u = m.UnityAd;

			if (u.ShowReward(RewardPlayer)) {
				// RewardPlayer runs once the ad reports Finished.
			}
			else {
				// The name is called by string, so renaming RewardPlayer breaks this path. With no
				// ad ready, this branch grants one credit.
				Invoke ("RewardPlayer",.4f);
			}
	}
	void RewardPlayer() {
		NumCredits++;
		SetCreditsText ();
		// Credits are saved each time so they persist across sessions.
		pMan.SetCredits (NumCredits);
	}
	void SetCreditsText() {
		CreditsText.text = "Credits:    "+NumCredits.ToString ();
	}
	void SetLeftText() {
		MasterObject m = FindObjectOfType<MasterObject> ();
		LeftToUnlockText.text = "Puzzle Sets left to unlock: "+m.HowManyLockedSets().ToString ();
	}
	public void CheckToDoUnlock() {
		MasterObject m = FindObjectOfType<MasterObject>();
		// Needs a locked set and at least CreditsPerUnlock credits. Otherwise nothing changes.
		if (m.AreThereLockedPuzzles () && NumCredits >= CreditsPerUnlock) {
			m.DoUnlockAnime ();
			NumCredits-=CreditsPerUnlock;
			pMan.Unlock ();
			SetCreditsText();
			pMan.SetCredits (NumCredits);
			SetLeftText ();
		}
	}
}
