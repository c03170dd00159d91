using UnityEngine;
public class CrackObject : MonoBehaviour {
	/// <summary>
	/// Each letter A-Z becomes the key's letter at that letter's place in OrgAlph. Anything else
	/// stays.
	/// </summary>
	public static string Convert(string text, string key) {
		char[] converted = text.ToCharArray();
		for (int i = 0; i < converted.Length; i++) {
			int ind = MasterObject.OrgAlph.IndexOf(converted[i]);
			if (ind > -1)
				converted[i] = key[ind];
		}
		return new string(converted);
	}
}
