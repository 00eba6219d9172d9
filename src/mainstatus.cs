/*
 * Holds static limits and counters shared by other scripts. Start restores total play time and the
 * death count and picks the BGM track from the active scene's name. Update adds elapsed seconds to
 * time every frame. Play time is stored as a string and written on scene change or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainstatus : MonoBehaviour {
	public static int Deadcount;
	/// <summary>
	/// MAXHP and MAXbattery start at 6 and are overwritten by HP and battery in their Start methods
	/// from saved levels.
	/// </summary>
	public static int MAXHP = 6;
	public static int MAXbattery = 6;
	public static int MAXKnife = 1;
	public static int MAXInventory = 6; 
	public static int MAXWeight = 60;

	public static int mapcomp;
	public static double time;

	// Use this for initialization
	void Start () {
		SceneManager.activeSceneChanged += OnActiveSceneChanged;
		// time is saved with ToString and read back with double.Parse, both using the current
		// culture.
		time = double.Parse(SaveData.GetString(KeyHelper.getKey(KEY.initPlayTime), "0"));
		Deadcount = SaveData.GetInt (KeyHelper.getKey (KEY.initDeadCount), 0);

		// BGMの設定
		string name = SceneManager.GetActiveScene ().name;
		// Any scene not named in these lists falls through to DangerWest.
		if (name == "main_a_cave" || name == "main_d_cave") {
			MainSoundScript.setMusic ((int)BGM.洞窟);
		} else if (name == "main_a7" || name == "main_a8" || name == "main_a9" ||
				   name == "main_d1" || name == "main_d2" || name == "main_d3" || name == "main_d4" ||
				   name == "main_d9" || name == "main_d10") {
			MainSoundScript.setMusic ((int)BGM.DangerEast);
		} else if (name == "main_b4" || name == "main_b5" ||
				   name == "main_c5" || name == "main_c6") {
			MainSoundScript.setMusic ((int)BGM.DangerNorth);
		} else {
			MainSoundScript.setMusic ((int)BGM.DangerWest);
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
	}

	private void OnActiveSceneChanged (Scene prevScene, Scene nextScene) {
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		SaveData.SetString (KeyHelper.getKey (KEY.initPlayTime), time.ToString ());
		SaveData.Save ();
	}

	private void OnApplicationQuit() {
		SaveData.SetString (KeyHelper.getKey (KEY.initPlayTime), time.ToString ());
		SaveData.Save ();
	}
}
