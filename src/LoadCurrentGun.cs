/*
 * Polls saved preferences every frame to set one gun card's button: "Equip" when gun gunIndx is
 * unlocked but not equipped, "BUY" when it is locked (gun 1 keeps its text), and "Equiped" when it
 * is the current gun.
 */
using UnityEngine;

public class LoadCurrentGun : MonoBehaviour {
	public GameObject fbshare,dummy;
	public int currentGun;
	public int gunIndx;
	public UnityEngine.UI.Text equipText;
	public GameObject lockImg;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (PlayerPrefs.GetString ("gunUnlocked" + gunIndx) == "unlocked" && PlayerPrefs.GetInt ("currentGunSelected") != gunIndx) {
			if (fbshare != null) {
				fbshare.SetActive (false);
			}
			if (dummy != null) {
				dummy.SetActive (true);
			}
			equipText.text = "Equip";
		} else if (PlayerPrefs.GetString ("gunUnlocked" + gunIndx) != "unlocked") {
			if (gunIndx != 1) {
				equipText.text = "BUY";
			}
			if (dummy != null) {
				dummy.SetActive (false);
			}
		} else if (PlayerPrefs.GetInt ("currentGunSelected") == gunIndx) {
			if (fbshare != null) {
				fbshare.SetActive (false);
			}
			if (dummy != null) {
				dummy.SetActive (true);
			}
			equipText.text = "Equiped";
		}
	}
}
