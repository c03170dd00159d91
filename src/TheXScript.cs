using UnityEngine;
using UnityEngine.UI;
public class TheXScript : MonoBehaviour {

	float alph;
	Text t;
	// Use this for initialization
	void OnEnable () {
		t = GetComponent<Text>();
		// alph drops by 56 per second from 100, so the X hides after about 1.8 seconds.
		t.color = new Color(250,0,0,100);
		alph=100;
	}
	void Update () {
		alph -= Time.deltaTime*56;
		t.color = new Color(250,0,0,alph);
		if (alph <= 0) {
			gameObject.SetActive(false);
		}
	}
}
