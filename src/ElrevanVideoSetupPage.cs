using UnityEngine;
using UnityEngine.UI;

public class ElrevanVideoSetupPage : MonoBehaviour {
	public Toggle[] QulitySet=new Toggle[4];


	// Use this for initialization
	void Start() {

	}

	void OnEnable() {
		int quality = PlayerPrefs.GetInt("Setting_Qulity", 3);
		// Stored quality values start at 2, mapping onto toggles 0..3; unset reads as 3, the
		// default that the player's first-play setup stores.
		QulitySet[quality - 2].isOn = true;
		Debug.Log("QulityUI SET : " + quality);
	}

	// Update is called once per frame
	void Update() {

	}
}
