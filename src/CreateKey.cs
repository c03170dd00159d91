/*
 * Randomly permutes the cipher key, redrawing until no letter keeps its own alphabet place.
 */
using UnityEngine;
public class CreateKey : MonoBehaviour {
	/// <summary>
	/// Shuffles MasterObject.CorrectKey until no letter stands for itself.
	/// </summary>
	public void GenerateKey() {
		char[] key = MasterObject.CorrectKey.ToCharArray();
		do {
			// Fisher–Yates shuffle: j runs from 0 to i, so every order is equally likely.
			for (int i = key.Length - 1; i > 0; i--) {
				int j = Random.Range(0, i + 1);
				char c = key[i];
				key[i] = key[j];
				key[j] = c;
			}
		} while (LeavesALetter(key));
		MasterObject.CorrectKey = new string(key);
	}
	bool LeavesALetter(char[] key) {
		for (int i = 0; i < key.Length; i++) {
			if (key[i] == MasterObject.OrgAlph[i])
				return true;
		}
		return false;
	}
}
