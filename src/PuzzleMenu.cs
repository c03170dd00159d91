/*
 * Shows one page of puzzle selector buttons at a time, numbering them from the page's offset and
 * marking finished puzzles with a different sprite. ProAct opens the menu and puts the master in
 * its LIST state; a puzzle click or DeAct puts it back in NORMAL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class PuzzleMenu : MonoBehaviour {

	public PuzzleSelector[] pSelector;
	public Sprite doneSprite;
	public Sprite regSprite;
	MasterObject master;
	public int WhichPage=0;
	public GameObject UnlockMoreButton;
	public UnlockingPanel unlockingPanel;
	// Use this for initialization
	void Start() {
		SetUp (0);
	}
	void SetUp(int Page) {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;
		// Page p starts at p*96, so on page 1 the third selector gets MyNumber 98 and the label
		// 99, because the label is set after the increment.
		int num = Page*96;
		foreach(PuzzleSelector p in pSelector) {
			p.MyNumber=num;
			num++;
			p.myText.text=num+"";
		}
		UnlockMoreButton.SetActive (master.AreThereLockedPuzzles());
	}
	public void NextButton() {
		PrefManager pMan = FindObjectOfType<PrefManager>();
		int numUnlockings = pMan.HowManyUnlockings();
		// Paging forward stops when the page index equals the unlock count, so with 2 unlockings
		// only pages 0 to 2 can be reached.
		if (WhichPage == numUnlockings) {
			return;
		}
		print ("hit next");
		WhichPage++;
		SetUp (WhichPage);
		ProAct ();
	}
	public void PrevButton() {
		if (WhichPage == 0) {
			return;
		}

		print ("hit prev");
		WhichPage--;
		SetUp (WhichPage);
		ProAct ();
	}
	public void PuzzleClicked(int num) {
		DeAct ();
		master.NewPuzzle(num);
	}
	public void DeAct() {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;
		master.STATE = master.NORMAL;
		gameObject.SetActive (false);
	}
	public void OpenRewardPanel() {
		unlockingPanel.gameObject.SetActive (true);
		unlockingPanel.ProAct ();
	}
	public void ProAct() {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;

		PrefManager pMan = FindObjectOfType<PrefManager>();
		pMan.DoLoad ();
		int num = 0;
		print (WhichPage+"page;");
		foreach(PuzzleSelector p in pSelector) {
			// Uses the same page*96 offset as SetUp so each sprite matches its selector's
			// MyNumber; DoLoad above refreshes IsFinished first.
			if (pMan.IsFinished[num+WhichPage*96]) {
				p.GetComponent<Image>().sprite=doneSprite;
			}
			else {
				p.GetComponent<Image>().sprite=regSprite;
			}
			num++;
		}
		master.STATE = master.LIST;
		gameObject.SetActive(true);
	}
}
