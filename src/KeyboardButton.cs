using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// An on-screen key. DEL carries one whose char is '-', the mark of an open place in MyKey.
/// </summary>
public class KeyboardButton : MonoBehaviour {
	public char MyChar;
	public Text MyText;
	public void Set(char c) {
		MyChar = c;
		MyText.text = c + "";
	}
	public void Pressed() {
		// A hidden key does nothing, so a physical key is ignored while its button is hidden.
		if (!gameObject.activeInHierarchy)
			return;
		MasterObject master = FindObjectOfType<MasterObject>();
		TheKeyboard board = FindObjectOfType<TheKeyboard>();
		MasterObject.ChangeKey(board.CurrentCharToReplace, MyChar);
		board.SetKeysOnAndOff();
		if (MasterObject.IsSolved()) {
			master.AddCurrentToSolveds();
			board.SetAllKeysOff();
			board.SetDeletes(false);
			board.PLR.AllCursorsOff();
			master.SetCheckWinAnim(true);
			master.BringInAnswer();
		}
		else if (master.AutoMove && MyChar != '-') {
			// The cursor moves on to the next open place, wrapping to the start.
			string rev = MasterObject.Revealed;
			for (int n = 1; n < rev.Length; n++) {
				int i = (master.CursorPos + n) % rev.Length;
				if (rev[i] == '-') {
					board.PLR.pairs[i].Top.GetReady();
					break;
				}
			}
		}
	}
}
