/*
 * Handles one letter of the puzzle's top row. GetReady points the cursor and the keyboard's
 * replace target at the paired bottom letter. EnableXIfWrong shows the X when the revealed
 * character at this position differs from the original.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopLetter : MonoBehaviour {
	public Text MyText;
	public MasterObject master;
	public int MyNumber;
	public PuzzleLettersRow PLR;
	public TheXScript TheX;
	TheKeyboard keyBoard;
	void OnEnable() {
		keyBoard = FindObjectOfType(typeof(TheKeyboard)) as TheKeyboard;
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;
		PLR = FindObjectOfType(typeof(PuzzleLettersRow)) as PuzzleLettersRow;
	}
	public void EnableXIfWrong() {
		// Only the first character is checked, and a character not found in OrgAlph never gets an
		// X.
		char c = MyText.text [0];
		if (!IsLetter (c)) {
			return;
		}
		if (MasterObject.Revealed [MyNumber] != MasterObject.Original [MyNumber]) {
			TheX.gameObject.SetActive(true);
		}
	}
	public void GetReady() {
		// Clicks are ignored outside the NORMAL state or after the puzzle is solved.
		if (master.STATE!=master.NORMAL) {
			print("we are not in normal state so cancelling getready;");
			return;
		}
		if (MasterObject.IsSolved()) {
			print ("the puzzle is solved so cancelling getready");
			return;
		}

		BottomLetter b = PLR.pairs [MyNumber].Bottom;


		// Only a bottom text found in OrgAlph moves the cursor; its first character becomes the
		// keyboard's target and is passed to PLR.CursorsOnChar.
		if (IsLetter (b.MyText.text)) {
			master.CursorPos=MyNumber;
			keyBoard.CurrentCharToReplace=b.MyText.text[0];
			PLR.CursorsOnChar(keyBoard.CurrentCharToReplace);
		}
	}
	public bool IsLetter(string s) {
		return (MasterObject.OrgAlph.Contains (s));
	}
	public bool IsLetter(char s) {
		return (MasterObject.OrgAlph.Contains (s+""));
	}
}
