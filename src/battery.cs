/*
 * Does for the battery what HP.cs does for health. Start sizes the frame at 30 pixels per saved
 * battery level, raised to at least 6, so level 6 gives a maximum of 180. It then restores the
 * carried-over charge. Update pushes the charge ratio to the slider and sets the static emptyFlag,
 * which HP reads to start draining health. BatteryDM and BatteryRC clamp into 0..maxbattery, and
 * the charge is saved on scene change or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class battery : MonoBehaviour {
	public Slider slider;
	public GameObject waku;
	public GameObject effect;
	public static int maxbattery;
	public static int Battery = -1;
	public static bool emptyFlag;

	// Use this for initialization
	void Start () {
		SceneManager.activeSceneChanged += OnActiveSceneChanged;
		int initMaxBattery = SaveData.GetInt (KeyHelper.getKey (KEY.batteryLevel), 0);
		if (initMaxBattery < 6) {
			initMaxBattery = 6;
			SaveData.SetInt (KeyHelper.getKey (KEY.batteryLevel), 6);
			SaveData.Save ();
		}
		mainstatus.MAXbattery = initMaxBattery;

		waku.GetComponent<RectTransform>().sizeDelta = new Vector2(30 * mainstatus.MAXbattery, 36);
		maxbattery = (int)waku.GetComponent<RectTransform>().sizeDelta.x;
		slider.GetComponent<RectTransform>().sizeDelta = new Vector2(maxbattery - 8, 56);
		int initBattery = SaveData.GetInt (KeyHelper.getKey (KEY.initBattery), -1);
		// Unlike HP, a stored 0 is kept, so an empty battery stays empty across scenes; only the
		// -1 default refills it.
		if (initBattery < 0) {
			Battery = maxbattery;
		} else {
			Battery = initBattery;
		}
	}
	
	// Update is called once per frame
	void Update () {
		slider.value = (float)Battery / (float)maxbattery;
		// emptyFlag is recomputed every frame from the slider value rather than from Battery
		// directly.
		if (slider.value <= 0.0f) {
			emptyFlag = true;
		} else {
			emptyFlag = false;
		}
	}
	public static void BatteryDM(int d){
		Battery -= d;
		if (Battery < 0) {
			Battery = 0;
		}
	}
	public void BatteryRC(int d){
		// The recharge effect plays only when the battery was below maximum before charging.
		if(Battery<maxbattery){
			setEffect();
		}
		Battery += d;
		if (Battery >= maxbattery) {
			Battery = maxbattery;
		}
	}

	void setEffect () {
		effect.GetComponent<ParticleSystem> ().time = 0;
		effect.SetActive (true);
	}

	private void OnActiveSceneChanged (Scene prevScene, Scene nextScene) {
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), Battery);
		SaveData.Save ();
	}

	private void OnApplicationQuit() {
		SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), Battery);
		SaveData.Save ();
	}
}
