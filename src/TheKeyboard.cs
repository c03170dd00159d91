/*
 * Drives the 26 on-screen letter keys. OnEnable labels them from the uppercase string, and Update
 * maps physical key presses onto the same buttons only while the master is NORMAL.
 */
using UnityEngine;
using UnityEngine.UI;
public class TheKeyboard : CrackObject {
	public KeyboardButton[] key= new KeyboardButton[26];
	string QWERTY="QWERTYUIOPASDFGHJKLZXCVBNM";
	string qwerty="qwertyuiopasdfghjklzxcvbnm";
	public Button DEL;
	public Button DELALL;
	MasterObject master;
	public char CurrentCharToReplace;
	public PuzzleLettersRow PLR;
	void Update() {
		if (master.STATE != master.NORMAL) {
			return;
		}
		for(int i=0;i<26;i++) {
			// Both strings have the same order, so lowercase key i presses the button labelled
			// with uppercase character i.
			if (Input.GetKeyDown(qwerty[i]+"")) {
				key[i].Pressed();
			}
		}
		if (Input.GetKeyDown(KeyCode.Backspace)) {
			DEL.GetComponent<KeyboardButton>().Pressed();
		}

	}
	void OnEnable() {
		master = FindObjectOfType(typeof(MasterObject)) as MasterObject;

		for(int i=0;i<26;i++){
			key[i].Set(QWERTY[i]);
		}
	}
	public void SetKeysOnAndOff() {
		foreach(KeyboardButton k in key) {
			char c = k.MyChar;
			// When dupes are disallowed, any letter already in MasterObject.MyKey hides its key.
			if (master.DontAllowDupes && MasterObject.MyKey.IndexOf(c+"")>-1) {
				k.gameObject.SetActive (false);
			}
			else {
				k.gameObject.SetActive(true);
			}
		}
	}
	public void SetAllKeysOff() {
		foreach(KeyboardButton k in key) {
				k.gameObject.SetActive (false);
		}
	}
	public void SetDeletes(bool ON) {
		DEL.gameObject.SetActive (ON);
		DELALL.gameObject.SetActive (ON);
	}
}
