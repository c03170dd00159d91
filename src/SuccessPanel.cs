/*
 * Fades in a message once a puzzle is solved: Appear resets alpha and shows the panel, then each
 * frame raises alpha and applies it to both texts.
 */
using UnityEngine;

using UnityEngine.UI;

public class SuccessPanel : MonoBehaviour {
	public Text MyAnswer;
	public Text Author;
	Color col;
	float alpha;
	public void Appear() {
		alpha = 0;
		gameObject.SetActive (true);
		Fresh ();
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha rises by 0.4 per second, so it reaches 1 after 2.5 seconds.
		alpha += Time.deltaTime / 2.5f;
		Fresh ();
	}
	void Fresh() {
		col.a = alpha;
		MyAnswer.color = col;
		Author.color = col;
	}
	public void SetText(string str) {
		// Text before the first '*' becomes the answer and the rest the author, so "Hi*Bob" gives
		// "Hi" and "Bob".
		int num = str.IndexOf ('*');
		if (num > -1) {
			MyAnswer.text = str.Remove (num);
			Author.text = str.Remove (0, num + 1);
		}
		else {
			MyAnswer.text = str;
			Author.text = string.Empty;
		}

	}
	public void Disappear() {
		gameObject.SetActive (false);
	}
	public string RemoveDoubleSpaces(string s) {
		while (s.Contains("  ")) {
			s=s.Replace("  "," ");
		}
		return s;
	}
}
