using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller of the "characterset" scene. Shows the window chosen on the ship (mode 0 upgrade,
/// 1 processing, 2 chest) and goes back to the area saved under KEY.initScene.
/// </summary>
public class characterset : MonoBehaviour {

	public static int mode;

	// 0:強化 1:加工 2:倉庫
	private GameObject[] windows;

	private bool btntouchflag = true;

	// Use this for initialization
	void Start () {
		// The windows are the objects kyoka, kakou and souko sit on; they are found while still
		// active and kept, since inactive ones can no longer be found by name.
		windows = new GameObject[] { GameObject.Find ("kyoka"), GameObject.Find ("kakou"), GameObject.Find ("souko") };
		showWindow ();
	}

	void showWindow () {
		for (int i = 0; i < windows.Length; i++) {
			windows [i].SetActive (i == mode);
		}
	}

	/// <summary>
	/// Tab buttons in each window: 0 upgrade, 1 processing, 2 chest.
	/// </summary>
	public void changeWindow (int _mode) {
		setSE.SE (4);
		mode = _mode;
		// Reloaded as from the ship, so the window starts from the item list the others changed.
		SceneManager.LoadScene ("characterset");
	}

	/// <summary>
	/// Close button: fades out and loads the scene the ship was in. The position was saved by
	/// ShipButtons before coming here.
	/// </summary>
	public void close () {
		if (!btntouchflag) {
			return;
		}
		btntouchflag = false;
		setSE.SE (2);

		string _scenename = SaveData.GetString (KeyHelper.getKey (KEY.initScene), "main2");
		Fade fd = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();
		fd.FadeIn (0.1f, () => {
			SceneManager.LoadScene (_scenename);
		});
	}
}
