/*
 * A panel that opens into CLUE and displays the given clue.
 */
using UnityEngine.UI;
public class CluePanel : StatePanel {
	public Text ClueText;
	protected override int OpenState() {
		return master.CLUE;
	}
	public void SetText(string clue) {
		ClueText.text = clue;
	}
}
