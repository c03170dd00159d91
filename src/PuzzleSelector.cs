/*
 * Forwards a click to the scene's PuzzleMenu with this selector's number, which PuzzleMenu.SetUp
 * assigns.
 */
using UnityEngine;
using UnityEngine.UI;
public class PuzzleSelector : MonoBehaviour {

	public int MyNumber;
	public Text myText;
	PuzzleMenu puzzleMenu;
	void Start() {
		puzzleMenu = FindObjectOfType(typeof(PuzzleMenu)) as PuzzleMenu;
	}
	public void Clicked() {
		puzzleMenu.PuzzleClicked (MyNumber);
	}
}
