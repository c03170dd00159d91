using UnityEngine;
/// <summary>
/// The puzzle's MAX_LETTERS places, each a top letter (the player's) over a bottom letter (the
/// scrambled one). A place with the cursor shows its top letter in CursorColor.
/// </summary>
public class PuzzleLettersRow : MonoBehaviour {
	[System.Serializable]
	public class Pair {
		public TopLetter Top;
		public BottomLetter Bottom;
	}
	public Pair[] pairs = new Pair[MasterObject.MAX_LETTERS];
	public Color NormalColor;
	public Color CursorColor;
	public void SetTop(string str) {
		for (int i = 0; i < pairs.Length; i++)
			pairs[i].Top.MyText.text = str[i] + "";
	}
	public void SetBottom(string str) {
		for (int i = 0; i < pairs.Length; i++)
			pairs[i].Bottom.MyText.text = str[i] + "";
	}
	public void CursorsOnChar(char c) {
		foreach (Pair p in pairs)
			p.Top.MyText.color = p.Bottom.MyText.text == c + "" ? CursorColor : NormalColor;
	}
	public void AllCursorsOff() {
		ResetColor();
	}
	public void ResetColor() {
		foreach (Pair p in pairs)
			p.Top.MyText.color = NormalColor;
	}
	/// <summary>
	/// The check button: each place filled with a wrong letter shows its X.
	/// </summary>
	public void CheckLetters() {
		foreach (Pair p in pairs)
			p.Top.EnableXIfWrong();
	}
}
