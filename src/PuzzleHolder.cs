using UnityEngine;
/// <summary>
/// The puzzles, a line each of Resources/Puzzles.txt: "PHRASE*AUTHOR@CLUE".
/// </summary>
public class PuzzleHolder : MonoBehaviour {
	public string[] Puzzle;
	void Awake() {
		TextAsset data = Resources.Load<TextAsset>("Puzzles");
		Puzzle = data.text.Trim().Split('\n');
	}
}
