/*
 * Shows tutorial alerts and full tutorial pages, and records which pages the player has opened as
 * a list of page numbers in SaveData under the tutorialVisible key. Start picks one unseen page
 * for the current scene and calls setAlert with its title from TutorialList, whose lookup also
 * stores the page number in the static tutorialnum. setAlert fills the alert and restarts a banner
 * fade that Update runs frame by frame, using Invoke for the hold. open then shows page
 * tutorialnum through Tutorialshow, which marks it seen, saves and pauses movement, and close
 * restores movement and may offer the next page's alert.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Tutorial : MonoBehaviour {

	public GameObject window;
	public GameObject alert;
	public Text alert_text;
	public GameObject[] tuto;
	public GameObject AlertText;
	public GameObject Tutorialbtn;
	public GameObject chara;


	/// <summary>
	/// Fade state read by Update: 1 fades in, 2 schedules the fade-out, 3 waits for setFadeOut, 4
	/// fades out. It stays 4 after a finished fade-out until setAlert or open sets it back to 1.
	/// </summary>
	private int fadeAlert = 1;


	/// <summary>
	/// Static, so it is shared by every Tutorial and written by TutorialList.getTutorialList on
	/// each title lookup; open shows this page and close uses it to decide which alert comes next.
	/// </summary>
	public static int  tutorialnum = 0;

	GameObject buggy;

	void Awake(){
		// Looked up by name once here; close and Tutorialshow use it when the movement mode is
		// MOVEMODE.跨ぎ.
		buggy = GameObject.Find("buggy");
	}

	public Tutorial(){

	}

	Animator _alertanim;

	// Use this for initialization
	void Start () {
		// The alert's Animator is cached only when alert is assigned; open fires its popdown
		// trigger.
		if(alert) {
			_alertanim = alert.GetComponent<Animator>();
		}
			
		//表示するアラート
		string scene = SceneManager.GetActiveScene().name;
		// Each scene branch offers at most one alert, and the else-if order means a later page is
		// offered only once the earlier one is seen. In main2, page 4 waits for the openingAfter
		// story flag and page 5 follows; main_d1 gates pages 0 and 1 on the firstColdArea flag;
		// main_c1 offers 0 then 1, while main_a1 and main_b1 offer only 0.
		if(scene == "main2") {
			if(!checkVisible(4)) {
				if(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.openingAfter), false)){
					setAlert(GetComponent<TutorialList>().getTutorialList(4));
				}
			} else if(!checkVisible(5)) {
				//ミニマップ
				setAlert(GetComponent<TutorialList>().getTutorialList(5));
			}
		} else if (scene == "main_d1"){
			if(!checkVisible(0)) {
				if(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstColdArea), false)) {
					setAlert(GetComponent<TutorialList>().getTutorialList(0));
				}
			} else if(!checkVisible(1)) {
				if(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstColdArea), false)) {
					setAlert(GetComponent<TutorialList>().getTutorialList(1));
				}
			}
		} else if (scene == "main_a1" || scene == "main_b1" || scene == "main_c1"){
			if(!checkVisible(0)) {
				setAlert(GetComponent<TutorialList>().getTutorialList(0));
			} else if(scene== "main_c1" && !checkVisible(1)){
				setAlert(GetComponent<TutorialList>().getTutorialList(1));
			}
		} else if (scene == "main_a2" || scene == "main_b2"){
			if(!checkVisible(1)) {
				setAlert(GetComponent<TutorialList>().getTutorialList(1));
			}
		} else if (scene == "main_d2"){
		if(!checkVisible(8)) {
			setAlert(GetComponent<TutorialList>().getTutorialList(8));
		}
		}
	}

	public void setAlert(string tex){
		setSE.SE(7);
		alert_text.text = tex;
		// Japanese text gets size 19 and every other language 17; the banner below uses 48 and 42
		// the same way.
		if(SystemScript.language == LANGUAGE.jp){
			alert_text.fontSize = 19;
		} else {
			alert_text.fontSize = 17;
		}
		// Toggling alert off and on re-enables it, so its Animator starts again from its default
		// state even if the alert is already showing.
		alert.SetActive(false);
		alert.SetActive(true);

		// The banner and its fade only run when AlertText is assigned; without it, the Tutorialbtn
		// prompt is not shown either.
		if(AlertText) {
			AlertText.transform.Find("Text").GetComponent<Text>().text = tex;

			if(SystemScript.language == LANGUAGE.jp){
				AlertText.transform.Find("Text").GetComponent<Text>().fontSize = 48;
				AlertText.transform.Find("Text (1)").GetComponent<Text>().text = "チュートリアル";
			} else {
				AlertText.transform.Find("Text").GetComponent<Text>().fontSize = 42;
				AlertText.transform.Find("Text (1)").GetComponent<Text>().text = "Tutorial";
			}

			dispAlert = true;
			// Restarts the fade cycle at fade-in, so a new alert shown mid-fade begins from its
			// current alpha; a fade-out still pending from the last alert is dropped.
			fadeAlert = 1;
			CancelInvoke("setFadeOut");
			if(Tutorialbtn) {
				Tutorialbtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reloads the seen list from SaveData on each call and scans it for checknum; a missing key
	/// gives an empty list, so every page counts as unseen.
	/// </summary>
	public bool checkVisible(int checknum) {
		List<int> seenPages = SaveData.GetList<int>(KeyHelper.getKey(KEY.tutorialVisible), new List<int>());
		foreach(int check in seenPages) {
			if(check == checknum) {
				return true;
			}
		}
		return false;
	}

	bool dispAlert;
	// Update is called once per frame
	void Update () {
		// Alpha moves 0.02 per frame, so a full fade-in from 0 takes 50 frames, about 0.83 seconds
		// at 60 fps. State 2 lasts a single frame and moves to 3 before invoking setFadeOut, so
		// the Invoke is scheduled once rather than every frame; 1.5 seconds later state 4 fades
		// back to 0 and stops the loop.
		if(dispAlert) {
			Color alpha = AlertText.GetComponent<Image>().color;
			if(fadeAlert == 1) {
				alpha.a +=  0.02f;
				if(alpha.a >= 1) {
					alpha.a = 1;
					fadeAlert = 2;
				}
			} else if(fadeAlert == 2) {
				fadeAlert = 3;
				Invoke("setFadeOut",  1.5f);
			} else if (fadeAlert == 4) {
				alpha.a -= 0.02f;
				if(alpha.a <= 0) {
					alpha.a = 0;
					dispAlert = false;
				}
			}
			AlertText.GetComponent<Image>().color = alpha;
		}

		// Keeps the prompt button at chara's x each frame while leaving its y alone.
		if(Tutorialbtn && chara) {
			Tutorialbtn.transform.position = new Vector2(chara.transform.position.x, Tutorialbtn.transform.position.y);

		}


	}
	/// <summary>
	/// Called by the Invoke in Update; it only switches the state, and Update does the fading.
	/// </summary>
	void setFadeOut(){
		fadeAlert = 4;
	}

	/// <summary>
	/// Copied from tanmatu.tutorialwindowflag each time Tutorialshow runs; when set, close hands
	/// control back to tanmatuWindow instead of restoring movement and offering further alerts.
	/// </summary>
	bool _tanmatuflag;

	public void close(){
		setSE.SE(2);
		window.SetActive(false);
		// When _tanmatuflag is false, movement is restored and the next alert is chained from the
		// page just closed: 4 leads to 5, 0 leads to 1 in main_c1 and main_d1, and 5, or 1 in
		// main_a2 and main_b2, leads to 8. Each title lookup rewrites tutorialnum, so the next
		// open shows the new page.
		if(_tanmatuflag) {
			GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().self();
		} else {
			// Mode 3 is driving the buggy; its mode goes back to 2 instead of resetting movemode.
			// Map pin mode 2, kept by Tutorialshow, is kept here too.
			if(move.movemode == (int)MOVEMODE.跨ぎ) {
				buggy.GetComponent<buggy>().mode = 2;
			} else if(move.movemode != (int)MOVEMODE.停止) {
				// Every other mode except MOVEMODE.停止 goes to MOVEMODE.通常, undoing the
				// MOVEMODE.画面遷移 that Tutorialshow set.
				move.movemode = (int)MOVEMODE.通常;
			}

			//チュートリアルアラートを表示
			if(tutorialnum == 4) {
				if(!checkVisible(5)) {
					//ミニマップ
					setAlert(GetComponent<TutorialList>().getTutorialList(5));
				}
			} else if(tutorialnum ==0) {
				string scene = SceneManager.GetActiveScene().name;
				if(scene == "main_c1"|| scene == "main_d1") {
					if(!checkVisible(1)) {
						setAlert(GetComponent<TutorialList>().getTutorialList(1));
					}
				}
			} else if(tutorialnum == 5) {
				if(!checkVisible(8)) {
					setAlert(GetComponent<TutorialList>().getTutorialList(8));
				}
			} else if(tutorialnum ==1) {
				string scene = SceneManager.GetActiveScene().name;
				if(scene == "main_a2"|| scene == "main_b2") {
					if(!checkVisible(8)) {
						//ワープポイント
						setAlert(GetComponent<TutorialList>().getTutorialList(8));
					}
				}
			}

		}

	}

	public void open(){

		// _alertanim must already be cached by Start, since the popdown trigger is fired without a
		// check.
		_alertanim.SetTrigger("popdown");


		// tutorialnum holds the page from the last title lookup, normally the alert currently
		// offered.
		Tutorialshow(tutorialnum);

		//アラートも非表示
		if(AlertText) {
			// Hides the banner at once rather than fading it, and resets the state so the next
			// setAlert fades in from zero.
			Color alpha = AlertText.GetComponent<Image>().color;
			alpha.a = 0;
			AlertText.GetComponent<Image>().color = alpha;
			dispAlert = false;
			fadeAlert = 1;
		}
	}


	public void Tutorialshow(int n){
		_tanmatuflag = tanmatu.tutorialwindowflag;
		setSE.SE(4);

		// n is appended only when absent, so the list holds no duplicates, and SaveData.Save runs
		// right away so the page stays seen on the next load.
		if(checkVisible(n) == false) {
			List<int> seenPages = SaveData.GetList<int>(KeyHelper.getKey(KEY.tutorialVisible), new List<int>());
			seenPages.Add(n);
			SaveData.SetList<int>(KeyHelper.getKey(KEY.tutorialVisible), seenPages);
			SaveData.Save();
		}

		// Every scene but characterset must contain an object named weapontab, which is closed
		// while the page is up.
		if(SceneManager.GetActiveScene().name != "characterset" ) {
			GameObject.Find("weapontab").GetComponent<weapontab>().tabclose();
		}

		// All pages are hidden first so only page n is left showing.
		for(int i=0; i<tuto.Length; i++){
			tuto[i].SetActive(false);
			if(Tutorialbtn) {
				Tutorialbtn.SetActive(false);
			}
		}
		// Movement is paused only when the window opens, not when it switches pages while already
		// open; the buggy mode goes to BUGGYMODE.居ない or movemode to MOVEMODE.画面遷移, and MOVEMODE.停止
		// is left as it is.
		if(!window.activeSelf) {
			window.SetActive(true);
			if(move.movemode == (int)MOVEMODE.跨ぎ) {
				buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
			} else if(move.movemode != (int)MOVEMODE.停止) {
				move.movemode = (int)MOVEMODE.画面遷移;
			}

		}
		// n must be a valid index into tuto; the text is filled before the page is activated.
		setLanguage(n);
		tuto[n].SetActive(true);

	}

	//言語設定
	void setLanguage(int n) {
		// The three lookups run for every page, so each page needs Text, Text (1) and Image
		// children even when its branch leaves them unused. Pages 0, 1, 6, 8 and 9 also fill Text
		// (2), pages 2, 3 and 10 load a sprite from Resources with an _en suffix for non-Japanese,
		// and any n outside 0 to 11 changes nothing.
		Text mainText = tuto[n].transform.Find("Text").GetComponent<Text>();
		Text secondText = tuto[n].transform.Find("Text (1)").GetComponent<Text>();
		Image image = tuto[n].transform.Find("Image").GetComponent<Image>();

		if(n == 0) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "資源・アイテムの取得";
				secondText.text = "資源・アイテムの上で停止すると、プレイヤーの上部にゲージが表示します。\n\nゲージが溜まると、資源・アイテムを取得できます。";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "※ゲージを溜めている途中で、資源・アイテムから離れると、ゲージはリセットされます。";
			} else {
				mainText.text = "The acquisition of resources and items";
				secondText.text = "When you stop on the resource item, ta gauge will appear on the player.\n\nYou can get the resources and items when the gauge accumulated full.";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "* If you were away from the resource item when be increasing the gauge, the gauge will be reset.";
			}
		} else if(n == 1) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "戦闘方法";
				secondText.text = "画面左にあるウィンドウから、武器を選択します。\n\n宇宙生命体に近づくと、（宇宙生命体）上部にターゲットが表示し、自動で戦闘が始まります。\n\n宇宙生命体から一定距離離れると、戦闘は終了します。";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "※エネルギー銃を使用すると、 「BATTERY」を消費します。";
			} else {
				mainText.text = "Combat methods";
				secondText.text = "From the tab on the left side of the screen, select the weapon.\n\nWhen you approach monster, monster is displayed target on the top, you starts battle automatically\n\nyou can end the battle when away from monster certain distance.";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "* When you use the energy gun, gun will consumes the space suit BATTERY.";
			}
		} else if(n == 2) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "強化方法";
				secondText.text = "「BATTERY」か「LIFE」を選択し、必要素材が足りている場合、強化ができます。";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_03");
			} else {
				mainText.text = "Upgrade method";
				secondText.text = "Select the \"BATTERY\" or \"LIFE\", if the necessary material is sufficient, you can upgrade.";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_03_en");
			}
		} else if(n == 3) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "加工方法";
				secondText.text = "（資源には、加工しないと使用できないものがあります。）\n\n上部のリストから、加工後のアイテムを選択します。\n\n下部・右で、作成したい数を選択し、必要素材が足りている場合、加工ができます。";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_04");
			} else {
				mainText.text = "Processing method";
				secondText.text = "( If you don't process, part of resources can't uses to the investigation. )\n\nPlease you select the processing item from the list of the top.\n\nAt the bottom-right, select the number you want to create.\n\nIf the necessary material is sufficient, you can work.";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_04_en");
			}
		} else if(n == 4) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "BATTERYとLIFE";
				secondText.text = "「BATTERY」は、探索中、徐々にゲージが減少していきます。\n\nゲージが０になると、（生命維持ができなくなり、）ゲームオーバーになります。\n\n「LIFE」は、宇宙生命体から攻撃を受けるとゲージが減少します。\n\nゲージが０になると、ゲームオーバーになります。";
			} else {
				mainText.text = "BATTERY and LIFE";
				secondText.text = "\"BATTERY\" will gradually decrease gauge during investigation.\n\nWhen the battery gauge is zero (since will not be able to sustain life) you will be game over soon.\n\n\"LIFE\" will reduce gauge when you have attacked from monster.\n\nWhen the life gauge decrease to zero, you will be game over at once.";
			}
		} else if(n == 5) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "マップの使用方法①";
				secondText.text = "画面右上にあるミニマップをタップすると、全体マップを確認できます。\n\nマップには、探索済みの道が表示されます。";
			} else {
				mainText.text = "How to use the map";
				secondText.text = "When you tap the mini-map in the upper right corner of the screen, can see the big map.\n\nMap will appear the already investigated road.";
			}
		} else if(n == 6) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "マップの使用方法②";
				secondText.text = "全体マップ上で、長押しをすると、マップピン選択ウィンドウが表示します。\n\n危険な場所や、資源ポイントの印として使用できます。";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "※使用できるマップピンの数は、制限があります。";
			} else {
				mainText.text = "How to use the map";
				secondText.text = "After you are holding down a screen in the big map, selection window of map pin will appear.\n\nMap pin can use to mark point at such as  dangerous place and resource place.";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "* The number of map pin that can be used, there is a limit.";
			}
		} else if(n == 7) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "アイテムレーダーの使用方法";
				secondText.text = "ミニマップの下に、宇宙生命体からドロップするアイテムが表示します。";
			} else {
				mainText.text = "How to use the items radar";
				secondText.text = "it's show the item to drop from monster under the mini-map.";
			}
		} else if(n == 8) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "ワープポイントの使用方法";
				secondText.text = "ワープポイントの上で停止すると、プレイヤー上部にゲージが表示します。\n\nゲージが溜まると、ワープポイントが解放されます。既に解放している場合は、ワープ先の選択ウィンドウが表示します。";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "※ワープをするには、「BATTERY」を消費します。";
			} else {
				mainText.text = "How to use the teleport point";
				secondText.text = "When you stop on the teleport point, a gauge will appear on the player.\n\nWhen the gauge is accumulate full, teleport point is released.\n\nIf you already released it, show teleport selection window.";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "* teleport requires the \"BATTERY\"";
			}
		} else if(n == 9) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "資源・アイテムについて";
				secondText.text = "資源・アイテムには重量があります。\n重量に気を付けながら、資源を集めましょう。";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "※重量が最大になった場合、ITEMLISTの枠が空いている場合でも、資源・アイテムの取得はできません。";
			} else {
				mainText.text = "For resources and items";
				secondText.text = "The resources and items have weight.\nBe careful to weight limitation of the ITEMLIST , let's collect the resources.";
				tuto[n].transform.Find("Text (2)").GetComponent<Text>().text = "* If the bag weight is maximum,  you can't get the resources and items, even if ITEMLIST has empty frame.";
			}
		} else if(n == 10) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "強化方法（武器）";
				secondText.text = "「武器強化」ボタンを選択し、必要素材が足りている場合、強化ができます。";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_11");
			} else {
				mainText.text = "Upgrade method (weapon)";
				secondText.text = "Select the \"Upgrade weapon\" button, if the necessary material is sufficient, you can upgrade.";
				image.sprite = Resources.Load<Sprite> ("UI/tutorialImage_11_en");
			}
		} else if(n == 11) {
			if(SystemScript.language == LANGUAGE.jp) {
				mainText.text = "マップの使用方法③";
				secondText.text = "全体マップ上で、2本指でスクロールすると、マップをスクロールすることができます。";
			} else {
				mainText.text = "How to use the map";
				secondText.text = "in the big map, when you slide with two fingers, can scroll the map.";
			}
		}
	}
}
