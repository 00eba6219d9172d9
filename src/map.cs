/*
 * Keeps the explored-area minimap and opens the full map window. The 128 by 128 grid sel and its
 * texture are static, created once and reused by later instances, and each explored cell is also
 * saved as an "x,y" string so Start can repaint it. mapC moves the map camera onto an entered
 * cell, draws it as the current cell, saves it and checks the completion goals, while
 * mapcompletion turns the explored count into a percentage. Update opens the map when the minimap
 * line is pressed, and activeMap sets up the window, the warp labels and the camera viewport.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

[System.Serializable]

public class map : MonoBehaviour {

	public static Texture2D texture;
	public GameObject btn;

	public GameObject tasu;
	public GameObject hiku;
	public GameObject slider;
	public GameObject mapwin;

	public GameObject[] warpObjects;
	public Text[] warpPointText;
	public GameObject[] warpPointImage;
	public Text warpTitleText;

	public static GameObject cam;

	/// <summary>
	/// 0 opens the plain map; 1 also shows the warp choices in activeMap.
	/// </summary>
	public static int mapmode = 0;
	public static int[,] sel;
	private GameObject buggy;
	public GameObject tutorialwindow;
	public GameObject tanmatu;

	void Awake () {
		buggy = GameObject.Find("buggy");
	}

	void Start () {
		cam = GameObject.Find ("mapCamera");
		// Only the first instance builds the grid and texture. Later ones reuse the static pair,
		// so the exploration already drawn carries over.
		if(sel == null){
			sel = new int[128,128];

			texture =  new Texture2D(128, 128);
			texture.filterMode = FilterMode.Point;
		}

		GetComponent<Renderer>().material.mainTexture=texture;

		// Cells still at 0 are painted black, and explored cells keep what is already on the
		// texture.
		for (int y = 0; y < texture.height; y++) {
			for (int x = 0; x < texture.width; x++) {
				if(sel[x,y]==0){
					Color color = Color.black;
					texture.SetPixel(x, y, color);
				}
			}
		}


		// Each saved entry is split at the comma into x and y, then marked explored and painted in
		// the explored colour.
		List<string> cords = SaveData.GetList(KeyHelper.getKey(KEY.initMap), new List<string>()); 
		foreach (var cord in cords)
		{
			int x = int.Parse(cord.Split(","[0])[0]);
			int y = int.Parse(cord.Split(","[0])[1]);
			sel[x,y] = 1;
			Color color = new Color(0.39f, 0.78f, 0.78f);
			texture.SetPixel(x, y, color);
		}
		mapcompletion();

		texture.Apply();

		// ピンの再設定
		List<string> mappinname = SaveData.GetList(KeyHelper.getKey(KEY.mappinname), new List<string>()); 
		List<Vector2> mappinpos = SaveData.GetList(KeyHelper.getKey(KEY.mappinpos), new List<Vector2>()); 
		List<Vector2> mappinpos2 = SaveData.GetList(KeyHelper.getKey(KEY.mappinpos2), new List<Vector2>()); 

		List<GameObject> pinobj = new List<GameObject> ();
		for (int i = 0; i < mappinname.Count; ++i)
		{
			// Pins are rebuilt from Prefab resources named in mappinname and placed at the same
			// index in mappinpos. mappinpos2 is handed to mappop unchanged.
			GameObject objc = Instantiate (Resources.Load ("Prefab/" + mappinname [i]),mappinpos[i], Quaternion.identity) as GameObject;
			objc.name = mappinname[i];
			pinobj.Add (objc);
		}

		mappop.pin = pinobj;
		mappop.pinpos = mappinpos2;

	}
	/// <summary>
	/// X and Y hold the current cell and start at the grid centre, 64,64.
	/// </summary>
	public static int X=128/2;
	public static int Y=128/2;

	// マップ選択
	public static void mapC(int x,int y){
		// Example: cell 64,64 puts the camera at x = -1.35 - 0.0859375 * 64 = -6.85 and y = 16.5 +
		// 0.0921875 * 64 = 22.4. Cell 128,0 gives -1.35, 16.5.
		cam.transform.position = new Vector3 (-1.35f - 0.0859375f * (128 - x), 16.5f + 0.0921875f * y , -5);

		sel[x, y] = 1;
		// 0,0 is treated as no current cell and reset to the centre before it is repainted.
		if(X==0 && Y==0){
			X=128/2;
			Y=128/2;
		}

		Color defaultColor = new Color(0.39f, 0.78f, 0.78f);
		// Repaints the previous cell from yellow back to explored colour and saves the entered
		// cell, skipping duplicate entries.
		texture.SetPixel(X, Y, defaultColor);

		List<string> cords = SaveData.GetList(KeyHelper.getKey(KEY.initMap), new List<string>()); 
		bool addFlag = true;
		foreach (var cord in cords)
		{
			if (cord == x + "," + y)
			{
				addFlag = false;
				break;
			}
		}
		if (addFlag)
		{
			cords.Add(x + "," + y);
		}
		SaveData.SetList(KeyHelper.getKey(KEY.initMap), cords); 
		SaveData.Save();
			
		// The new cell becomes current and is drawn yellow.
		X = x;
		Y = y;
		Color color = Color.yellow;
		texture.SetPixel(x, y, color);
		texture.Apply();
		
		// タンマツのゴール
		if(mapcompletion()==10){
			tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
			tan.setGoalClearedList(17);
		}else if(mapcompletion()==30){
			tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
			tan.setGoalClearedList(18);
		}else if(mapcompletion()==50){
			tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
			tan.setGoalClearedList(19);
		}else if(mapcompletion()==100){
			// The completion story plays once, because the mapComp flag saved afterwards blocks
			// any repeat.
			if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.mapComp), false)) {
				GameObject ourin = GameObject.Find ("MessageCanvas");
				Message.selectflag=true;
				string[] storysubject = ourin.GetComponent<MessageList>().getMessageList (7);
				Message.skey = STORYKEY.mapComp;
				ourin.GetComponent<SetStory> ().setMainStory (STORYKEY.mapComp, storysubject);
				SaveData.SetBool (StoryKeyHelper.getKey (Message.skey), true);
				SaveData.Save ();
			}
		}

	}

	/// <summary>
	/// Counts the cells marked 1, scales the count by 219 with integer division, and also stores
	/// the result in mainstatus.mapcomp. Example: 22 cells give 2200 / 219 = 10, and 219 cells give
	/// 100.
	/// </summary>
	public static int mapcompletion(){
		int explored = 0;

		for (int y = 0; y < texture.height; y++) {
			for (int x = 0; x < texture.width; x++) {
				if(sel[x,y]==1){
					explored++;
				}
			}
		}

		mainstatus.mapcomp = explored*100/219;
		return explored*100/219;
	}


	/// <summary>
	/// Setting movemode to 画面遷移 also pauses the timers in itempoint and koumyaku while the map is
	/// open. From 跨ぎ, the buggy is set to 居ない instead, which pauses them as well.
	/// </summary>
	public void activeMap(){
		setSE.SE(1);
		//移動モード、ボタン配置VS
		if(move.movemode == (int)MOVEMODE.跨ぎ){
			buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
		}else if(move.movemode == (int)MOVEMODE.停止 || move.movemode == (int)MOVEMODE.画面遷移){
		}else{
			move.movemode=(int)MOVEMODE.画面遷移;
		}
		GameObject.Find ("weapontab").GetComponent<weapontab>().tabclose();

		btn.SetActive(true);

		mapwin.SetActive (true);
		slider.SetActive (true);

		tasu.SetActive(true);
		hiku.SetActive(true);


		if(SystemScript.language == LANGUAGE.jp){
			warpPointText[0].text = "拠点";
			warpPointText[1].text = "Aポイント";
			warpPointText[2].text = "Bポイント";
			warpPointText[3].text = "Cポイント";

			warpTitleText.text = "ワープ先を選択してください";
		}else{
			warpPointText[0].text = "Spaceship base";
			warpPointText[1].text = "Point A";
			warpPointText[2].text = "Point B";
			warpPointText[3].text = "Point C";

			warpTitleText.text = "Where will you teleport?";
		}

		// In warp mode, the current scene's point is labelled as the current location, and any
		// other point whose warp_ save value is still 0 is hidden. Scenes main2, main_a2, main_b2
		// and main_d2 map to slots 0 to 3, which are read under warp_1 to warp_4.
		if(mapmode == 1){
			foreach(GameObject target in warpObjects){
				target.SetActive(true);
			}

			string sceneName = SceneManager.GetActiveScene().name;

			if(sceneName == "main2"){
				if(SystemScript.language == LANGUAGE.jp){
					warpPointText[0].text = "現在地";
				}else{
					warpPointText[0].text = "You are here";
				}

				if(SaveData.GetInt("warp_" + 2,0) == 0){
					warpPointText[1].gameObject.SetActive(false);
					warpPointImage[1].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 3,0) == 0){
					warpPointText[2].gameObject.SetActive(false);
					warpPointImage[2].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 4,0) == 0){
					warpPointText[3].gameObject.SetActive(false);
					warpPointImage[3].SetActive(false);
				}
			}

			if(sceneName == "main_a2"){
				if(SystemScript.language == LANGUAGE.jp){
					warpPointText[1].text = "現在地";
				}else{
					warpPointText[1].text = "You are here";
				}

				if(SaveData.GetInt("warp_" + 1,0) == 0){
					warpPointText[0].gameObject.SetActive(false);
					warpPointImage[0].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 3,0) == 0){
					warpPointText[2].gameObject.SetActive(false);
					warpPointImage[2].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 4,0) == 0){
					warpPointText[3].gameObject.SetActive(false);
					warpPointImage[3].SetActive(false);
				}
			}

			if(sceneName == "main_b2"){
				if(SystemScript.language == LANGUAGE.jp){
					warpPointText[2].text = "現在地";
				}else{
					warpPointText[2].text = "You are here";
				}

				if(SaveData.GetInt("warp_" + 1,0) == 0){
					warpPointText[0].gameObject.SetActive(false);
					warpPointImage[0].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 2,0) == 0){
					warpPointText[1].gameObject.SetActive(false);
					warpPointImage[1].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 4,0) == 0){
					warpPointText[3].gameObject.SetActive(false);
					warpPointImage[3].SetActive(false);
				}
			}

			if(sceneName == "main_d2"){
				if(SystemScript.language == LANGUAGE.jp){
					warpPointText[3].text = "現在地";
				}else{
					warpPointText[3].text = "You are here";
				}

				if(SaveData.GetInt("warp_" + 1,0) == 0){
					warpPointText[0].gameObject.SetActive(false);
					warpPointImage[0].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 2,0) == 0){
					warpPointText[1].gameObject.SetActive(false);
					warpPointImage[1].SetActive(false);
				}

				if(SaveData.GetInt("warp_" + 3,0) == 0){
					warpPointText[2].gameObject.SetActive(false);
					warpPointImage[2].SetActive(false);
				}
			}
		}

		// scaleHeight compares the screen aspect with 16:9. At 16:9 it is 1, so the last branch
		// runs and the viewport is 0.8 by 0.8, starting at 0.1. At 4:3 it is 0.75, so h is 0.6 and
		// the first branch centres a strip 0.6 high at y 0.2.
		float targetRatio = 16.0f / 9.0f; // 想定のアスペクト比
			float windowAspect = (float)Screen.width / (float)Screen.height;
			float scaleHeight = windowAspect / targetRatio;

		float w = 0.8f; // 高さ
		float h = scaleHeight* w; // 幅
		Debug.Log("change:"+ scaleHeight);

			// 横に黒い、あるいは上下黒
			if (1f > scaleHeight) {
			cam.GetComponent<Camera> ().rect = new Rect(0.105f, (1.0f - h) / 2.0f, 0.79f, h);
			} else if(1.1f < scaleHeight){
				cam.GetComponent<Camera> ().rect = new Rect(0.165f, 0.1f, 0.67f, 0.8f);
			} else {
				cam.GetComponent<Camera> ().rect = new Rect((1.0f - h) / 2.0f, 0.1f, h, 0.8f);
			}
		// Clearing targetTexture makes the map camera draw straight to the screen inside the rect.
		cam.GetComponent<Camera> ().targetTexture = null;
		cam.GetComponent<Camera> ().orthographicSize = 2.7f;

		slider.GetComponent<Slider>().value = 10.0f;

	}

	void Update () {

		// Holding the button over the collider named minimap_bgLine opens the plain map. This is
		// skipped if the tutorial or tanmatu window is up, the screen is in 画面遷移, or the buggy is
		// in 精算待ち or 居ない.
		if(Input.GetMouseButton(0)){
			Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D  collition2d = Physics2D.OverlapPoint (tapPoint);

			if(collition2d != null){

				if(collition2d.transform.gameObject.name == "minimap_bgLine"){

					int status = 0;
					if(buggy != null){
						status = buggy.GetComponent<buggy>().mode;
					}

					if(!tutorialwindow.activeSelf && !tanmatu.activeSelf && move.movemode != (int)MOVEMODE.画面遷移 && status != (int)BUGGYMODE.精算待ち && status != (int)BUGGYMODE.居ない){
						map.mapmode = 0;
						activeMap();
					}

				}
			}
		}
	}
}
