/*
 * Holds the Text that shows one place's scrambled letter.
 */
using UnityEngine;
using UnityEngine.UI;
public class BottomLetter : MonoBehaviour {
	public Text MyText;
}
