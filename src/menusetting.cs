/*
 * Drives the settings menu. On enable it loads the stored volumes and highlights the current
 * language button; volume buttons change sliders and mirror them into SystemScript, and OnDisable
 * writes the volumes back. Switching language stores the choice, saves player, camera and buggy
 * state outside the title scene, then fades and reloads the active scene. Deleting data goes
 * through a confirm window, clears save keys and static game state, then fades to the title scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//設定メニューのスクリプト
public class menusetting : MonoBehaviour {

    public Slider bgmSlider;
    public Slider seSlider;

    public Button jpBtn;
    public Button enBtn;

    public GameObject creditWindow;
    public GameObject deleteWindow;

    public Text[] languageObjects;

    public GameObject[] saveObjects;

    /// <summary>
    /// Guards the delete confirmation; reset on each enable and cleared by the first Yes press so
    /// further Yes or No presses are ignored.
    /// </summary>
    private bool deletebtnflag = true;

    private void OnEnable()
    {
        deletebtnflag = true;

        // A missing key yields 5, the same value volumeResetBtn uses.
        SystemScript.bgmVolume = SaveData.GetFloat(KeyHelper.getKey(KEY.initMusicVolume), 5);
        bgmSlider.value = SystemScript.bgmVolume;
        SystemScript.seVolume = SaveData.GetFloat(KeyHelper.getKey(KEY.initSeVolume), 5);
        seSlider.value = SystemScript.seVolume;

        //ボタン選択
        if(SystemScript.language == LANGUAGE.jp)
        {
            // The highlighted button is the current language, and both labels are written in that
            // language.
            jpBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_on");
            jpBtn.transform.Find("Text").GetComponent<Text>().text = "日本語";

            enBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_off");
            enBtn.transform.Find("Text").GetComponent<Text>().text = "English";
        }
        else
        {
            enBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_on");
            enBtn.transform.Find("Text").GetComponent<Text>().text = "英語";

            jpBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_off");
            jpBtn.transform.Find("Text").GetComponent<Text>().text = "Japanese";
        }
    }

	void Update () {
		    
	}

    public void bgmPlusBtn()
    {
        setSE.SE(4);
        // Slider clamps its value to its min/max, so reading it back keeps SystemScript's volume
        // inside the slider range.
        bgmSlider.value++;
        SystemScript.bgmVolume = bgmSlider.value;
    }

    public void bgmMinusBtn()
    {
        setSE.SE(4);
        bgmSlider.value--;
        SystemScript.bgmVolume = bgmSlider.value;
    }

    public void sePlusBtn()
    {
        setSE.SE(4);
        seSlider.value++;
        SystemScript.seVolume = seSlider.value;
    }

    public void seMinusBtn()
    {
        setSE.SE(4);
        seSlider.value--;
        SystemScript.seVolume = seSlider.value;
    }

    public void volumeResetBtn()
    {
        setSE.SE(4);
        bgmSlider.value = 5;
        seSlider.value = 5;
        // Copies both reset slider values into SystemScript.
        setVolume();
    }

    //音量調整する
    public void setVolume()
    {
        SystemScript.bgmVolume = bgmSlider.value;
        SystemScript.seVolume = seSlider.value;
    }

    //アプリリンク
    public void appsBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }

    //クレジット
    public void creditBtn()
    {
        setSE.SE(0);
        creditWindow.SetActive(true);
    }
    public void creditCloseBtn()
    {
        setSE.SE(2);
        creditWindow.SetActive(false);
    }

    //ポジション保存
    private void savePosition()
    {
        // Needs saveObjects[0] to carry a move component and saveObjects[1] a cameramove
        // component.
        GameObject buggyObj = GameObject.Find("buggy");       

        SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), saveObjects[0].transform.position);
        SaveData.SetString(KeyHelper.getKey(KEY.initMuki), saveObjects[0].GetComponent<move>().muki);

        SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), saveObjects[1].transform.position);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), saveObjects[1].GetComponent<cameramove>().back.transform.position);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), saveObjects[1].GetComponent<cameramove>().front.transform.position);
        
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), SceneManager.GetActiveScene().name);

        // Stays true unless, in scene main_b7 while not riding, the buggy's parent is not the
        // "main" object; with no "main" object, any parented buggy counts as mismatched.
        bool buggyflag = true;

        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            // While riding, the current scene is recorded as the buggy's scene.
            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), SceneManager.GetActiveScene().name);
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "main_b7")
            {
                GameObject mainbuggy = GameObject.Find("main");
                if (buggyObj && buggyObj.transform.parent != (mainbuggy ? mainbuggy.transform : null))
                {
                    buggyflag = false;
                }
            }
        }
        
        //buggyがいたら
        if (buggyObj)
        {
            if (buggyflag)
            {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), buggyObj.transform.position);
            }
            // Facing is stored whenever a buggy exists, even when its position is skipped.
            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), buggyObj.GetComponent<buggy>().muki);
        }        

        // Saved before the mode changes below, so the stored data reflects the state before
        // leaving.
        SaveData.Save();

        // Riding sets the buggy's mode to 居ない; otherwise the player's movemode becomes 画面遷移.
        if(move.movemode== (int)MOVEMODE.跨ぎ)     //バギーに乗っていたら
        {
            if (buggyObj)
            {
                buggyObj.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
            }
        }
        else
        {
            move.movemode = (int)MOVEMODE.画面遷移;
        }
    }

    //日本語か英語か　日本語に変更
    public void changeJapanese()
    {
        setSE.SE(4);
        // Acts only when the language actually changes; pressing the active language just plays
        // the sound.
        if (SystemScript.language == LANGUAGE.en)
        {
            SystemScript.language = LANGUAGE.jp;
            SaveData.SetInt(KeyHelper.getKey(KEY.setLanguage), LANGUAGE.jp);

            jpBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_on");
            jpBtn.transform.Find("Text").GetComponent<Text>().text = "日本語";

            enBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_off");
            enBtn.transform.Find("Text").GetComponent<Text>().text = "English";

            // The title scene skips savePosition; elsewhere state is saved before the reload
            // starts.
            if (SceneManager.GetActiveScene().name != "title")
            {
                savePosition();
            }
            
            Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            // The callback reloads the active scene by name.
            fade.FadeIn(0.05f, () =>
            {
                //現在のシーン再読み込み
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });

        }
    }

    //英語に変更
    public void changeEnglish()
    {
        setSE.SE(4);
        // Mirrors changeJapanese with the roles of the two languages swapped.
        if (SystemScript.language == LANGUAGE.jp)
        {
            SystemScript.language = LANGUAGE.en;
            SaveData.SetInt(KeyHelper.getKey(KEY.setLanguage), LANGUAGE.en);

            enBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_on");
            enBtn.transform.Find("Text").GetComponent<Text>().text = "英語";

            jpBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/btn_default_forcus_off");
            jpBtn.transform.Find("Text").GetComponent<Text>().text = "Japanese";

            if (SceneManager.GetActiveScene().name != "title")
            {
                savePosition();
            }

            Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            fade.FadeIn(0.05f, () =>
            {
                //現在のシーン再読み込み
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            });
        }

    }

    public void deleteDataBtn()
    {
        setSE.SE(0);
        if (SystemScript.language == LANGUAGE.jp)
        {
            // Index 0 is the message, 1 the Yes label, 2 the No label.
            languageObjects[0].text = "ゲームのデータを削除します。\n\nよろしいですか？";
            languageObjects[1].text = "はい";
            languageObjects[2].text = "いいえ";
        }
        else
        {
            languageObjects[0].text = "We delete the game data.\n\nAre you OK?";
            languageObjects[1].text = "Yes";
            languageObjects[2].text = "No";
        }
        deleteWindow.SetActive(true);
    }

    public void deleteYesBtn()
    {
        // The flag stops a second press from running dataDelete again.
        if (deletebtnflag)
        {
            setSE.SE(0);
            deletebtnflag = false;
            //ボタン消して削除
            dataDelete();
        }
    }

    public void deleteNoBtn()
    {
        // After Yes has been pressed, No no longer closes the window.
        if (deletebtnflag)
        {
            setSE.SE(2);
            deleteWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Order: remove named keys, reset the three key helpers, save, reset static in-memory state,
    /// delete all PlayerPrefs, then fade to title. Static fields keep their values across scene
    /// loads, so they are reset here by hand.
    /// </summary>
    private void dataDelete()
    {
        Debug.Log("Delete");

        //アイテム系
        SaveData.Remove("warp_1");
        SaveData.Remove("warp_2");
        SaveData.Remove("warp_3");
        SaveData.Remove("warp_4");

        SaveData.Remove("noppo_main_b6");
        SaveData.Remove("noppo_main_d8");

        //ストーリー系
        KeyHelper.keyInitialize();
        StoryKeyHelper.keyInitialize();
        GoalKeyHelper.keyInitialize();

        SaveData.Save();

        //引き継ぐ場合      メニューステータス
        map.X = 0;
        map.Y = 0;
        map.sel = null;
        weaponbtn.gun = false;
        weaponbtn.knife = false;
        weaponbtn.stone = false;
        mainstatus.MAXHP = 6;
        mainstatus.MAXbattery = 6;
        mainstatus.time = 0;
        mainstatus.MAXInventory = 6;

        HP.hp = -1;
        battery.Battery = -1;
        buggy.buggybattery = 0;

        move.movemode = (int)MOVEMODE.通常;

        itemRadar.rader = false;

        //効果関係
        SystemScript.koukaTime_hot = 120;
        SystemScript.koukaFlag_hot = false;
        SystemScript.koukaTime_cold = 120;
        SystemScript.koukaFlag_cold = false;

        //死んだ回数
        mainstatus.Deadcount = 0;

        // Removes every PlayerPrefs entry, not only the keys listed above.
        PlayerPrefs.DeleteAll();

        Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        fade.FadeIn(0.05f, () =>
        {
            SceneManager.LoadScene("title");
        });
    }

    private void OnDisable()
    {
        // Runs each time the menu closes, so volume changes made by the buttons are stored.
        SaveData.SetFloat(KeyHelper.getKey(KEY.initMusicVolume), SystemScript.bgmVolume);
        SaveData.SetFloat(KeyHelper.getKey(KEY.initSeVolume), SystemScript.seVolume);

        SaveData.Save();
    }
}
