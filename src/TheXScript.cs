using UnityEngine;
using UnityEngine.UI;
public class TheXScript : MonoBehaviour {

	float alph;
	Text t;
	// Use this for initialization
	void OnEnable () {
		t = GetComponent<Text>();
		// alph drops by .56 per second from 1, so the X fades and hides after about 1.8 seconds.
		t.color = new Color(1,0,0,1);
		alph=1;
	}
	void Update () {
		alph -= Time.deltaTime*.56f;
		t.color = new Color(1,0,0,alph);
		if (alph <= 0) {
			gameObject.SetActive(false);
		}
	}
}
