using UnityEngine;
/// <summary>
/// Keeps the solved marks, the credits and the unlocked sets in PlayerPrefs.
/// </summary>
public class PrefManager : MonoBehaviour {
	public bool[] IsFinished;
	string SolvedPref = "Solved";
	string CreditsPref = "Credits";
	string UnlockingsPref = "Unlockings";
	void Awake() {
		DoLoad();
	}
	public void DoLoad() {
		MasterObject master = FindObjectOfType<MasterObject>();
		IsFinished = new bool[master.TotalCreatedPuzzles];
		for (int i = 0; i < IsFinished.Length; i++) {
			IsFinished[i] = PlayerPrefs.GetInt(SolvedPref + i) == 1;
		}
		// The first set of 96 is open, and each unlocking opens one more.
		master.TotalAvailablePuzzles = 96 * (HowManyUnlockings() + 1);
	}
	public void AddToSolveds(int n) {
		IsFinished[n] = true;
		PlayerPrefs.SetInt(SolvedPref + n, 1);
	}
	public void ClearSolveds() {
		for (int i = 0; i < IsFinished.Length; i++) {
			IsFinished[i] = false;
			PlayerPrefs.SetInt(SolvedPref + i, 0);
		}
	}
	public int HowManyUnlockings() {
		return PlayerPrefs.GetInt(UnlockingsPref);
	}
	public void Unlock() {
		PlayerPrefs.SetInt(UnlockingsPref, HowManyUnlockings() + 1);
		DoLoad();
	}
	public int GetCredits() {
		return PlayerPrefs.GetInt(CreditsPref);
	}
	public void SetCredits(int n) {
		PlayerPrefs.SetInt(CreditsPref, n);
	}
}
