/*
 * Runs the title screen. Start restores the volumes, the language and the cleared-ending stars
 * from saved data. StartBtn either resumes play or, when an ending kind is saved and the saved
 * scene is not the ending, opens a window asking whether to carry data over. ContinueNoBtn wipes
 * saved progress and static state before loading the opening, while ContinueYesBtn only resets the
 * ending kind. btntouchflag blocks repeat presses while a fade runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour {

	public GameObject continueWindow;
	public GameObject optionwin;

	public GameObject[] clearStars;

	public Text[] languageObjects;

	private bool btntouchflag = true;
	// Use this for initialization
	void Start () {
                // Both volumes default to 5 when never saved.
                SystemScript.bgmVolume = SaveData.GetFloat(KeyHelper.getKey(KEY.initMusicVolume), 5f);
                SystemScript.seVolume = SaveData.GetFloat(KeyHelper.getKey(KEY.initSeVolume), 5f);
                MainSoundScript.setMusic(0);

			//言語判定	
					SystemScript.language = SaveData.GetInt(KeyHelper.getKey(KEY.setLanguage),0);

		//クリア時のエンディングを確認
		List<int> elist = SaveData.GetList<int>(KeyHelper.getKey(KEY.clearEnding),new List<int>());
		// Ending numbers 1, 2 and 3 set the "clear" bool on clearStars 0, 1 and 2; other numbers
		// are ignored.
		foreach(int no in elist){
			if(no == 1){
				clearStars[0].GetComponent<Animator>().SetBool("clear",true);
			}
			else if(no == 2){
				clearStars[1].GetComponent<Animator>().SetBool("clear",true);
			}else if(no == 3){
				clearStars[2].GetComponent<Animator>().SetBool("clear",true);
			}
		}



	}

	// Update is called once per frame
	void Update () {
		
	}

	//===============================================================================================

	public void StartBtn(){

        if (!optionwin.activeSelf && btntouchflag) {
			btntouchflag = false;
			setSE.SE (1);
			string _scenename = SaveData.GetString(KeyHelper.getKey(KEY.initScene),string.Empty);
			int _endingkind = SaveData.GetInt(KeyHelper.getKey(KEY.endingKind),0);

			// With endingKind 0 the saved scene is resumed, or the opening plays when no scene was
			// saved.
			if (_endingkind == 0) {
				//一周目
                Fade fd = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();
				fd.FadeIn (0.05f, () => {
                    if (_scenename.Length == 0) {
					    SceneManager.LoadScene ("opening");
				    } else {
					    SceneManager.LoadScene (_scenename);
				    }
			    });

			} else {
				if (_scenename == "ending") {
					//エンディング
					Fade fd = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();
					fd.FadeIn (0.05f, () => {
						SceneManager.LoadScene (_scenename);
					});

				} else {

                    // Re-enabled so the continue window's buttons, which check the same flag, can
                    // still be pressed.
                    btntouchflag = true;

					if (SystemScript.language == LANGUAGE.jp) {
						languageObjects[0].text = "データを引き継いでプレイしますか？";
						languageObjects[1].text = "「引き継いでプレイ」を選択すると、\nステータス・アイテムを引き継いだまま\n最初からプレイができます。";
						languageObjects [2].text = "引き継がないでプレイ";
						languageObjects [3].text = "引き継いでプレイ";

					} else {

                        languageObjects [0].text = "Which style do you play?";
						languageObjects[1].text = "\"takes over\" is when you play new game, you can bring status and item from clear play data.";
						languageObjects [2].text = "no, all clear";
						languageObjects [3].text = "Yes, takes over";
					}

					continueWindow.SetActive (true);
				}

			}
	
        }
    }

	public void OptionBtn(){
		setSE.SE (1);
		if (!optionwin.activeSelf) {
			Debug.Log ("Option");
			optionwin.SetActive (true);
		}
	}

	public void OptionCloseBtn(){
		setSE.SE (2);
		optionwin.SetActive (false);
	}

	public void ContinueCloseBtn() {
		setSE.SE (2);
		continueWindow.SetActive (false);
	}

	public void ContinueNoBtn(){

        if (btntouchflag)
        {
            btntouchflag = false;
            
            setSE.SE (0);

			// These keys are plain strings, not KEY values, so KeyHelper.keyInitialize would not
			// remove them.
			SaveData.Remove ("warp_1");
			SaveData.Remove ("warp_2");
			SaveData.Remove ("warp_3");
			SaveData.Remove ("warp_4");

			SaveData.Remove ("noppo_main_b6");
			SaveData.Remove ("noppo_main_d8");

            // KeyHelper.keyInitialize keeps the purchase, language, ending and volume keys.
            KeyHelper.keyInitialize ();
			StoryKeyHelper.keyInitialize ();
            GoalKeyHelper.keyInitialize();

            SaveData.Save();

			// postion reset
			map.X = 0;
			map.Y = 0;
			map.sel = null;
			// weapon reset
			weaponbtn.gun = false;
			weaponbtn.knife = false;
			weaponbtn.stone = false;
			// These are statics that outlive scene loads, so they are reset here as well as in
			// saved data.
			mainstatus.MAXHP = 6;
			mainstatus.MAXbattery = 6;
			mainstatus.time = 0;
			mainstatus.MAXInventory = 6;
			//hp/battery reset
			HP.hp = -1;
			battery.Battery = -1;
			buggy.buggybattery = 0f;
			move.movemode = (int)MOVEMODE.通常;
			itemRadar.rader = false;
			SystemScript.koukaTime_hot = 120f;
			SystemScript.koukaFlag_hot = false;
			SystemScript.koukaTime_cold = 120f;
			SystemScript.koukaFlag_cold = false;

			//デス数初期化
			mainstatus.Deadcount = 0;

			// Clears every entry stored through Unity's PlayerPrefs after the selective removals
			// above.
			PlayerPrefs.DeleteAll ();

			Fade fd = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();
			fd.FadeIn (0.05f, () => {
				SceneManager.LoadScene ("opening");
			});
		}
	}


	public void ContinueYesBtn(){
        if (btntouchflag)
        {
            btntouchflag = false;
            setSE.SE(0);

            Fade fd = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            fd.FadeIn(0.05f, () =>
            {
                SceneManager.LoadScene("opening");

                // Runs after LoadScene is requested; setting endingKind to 0 makes the next
                // StartBtn take the first-lap path.
                SaveData.SetInt(KeyHelper.getKey(KEY.endingKind), 0);
                SaveData.Save();
            });
        }
	}




}
