/*
 * Drives the game-over screen and its two exits. OpenGameOver shows the panel, closes every open
 * overlay and saves the move mode. GE and CON open the Game End and Continue confirmations, and no
 * backs out of them. conok decides between the error window, a movie reward and setContinue, which
 * revives the player at half HP and battery and spends one continue. endok resets the run,
 * rewrites the initial save values and reloads main2. The continue count is shared through
 * SystemScript.continuecount, which Start loads from the save and the other methods change.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]

public class gameoverbtn : MonoBehaviour {

    public GameObject Gameover;
    public GameObject Gameoverbtn;
    public GameObject Continue;
    public GameObject Gameend;
    public GameObject ErrorWindow;

    public Text ContinueCountText;
    public Button ContinueButton;
    public GameObject knifebtn;

    public Text[] Continue_LanguageText;
    public Text[] Gameend_LanguageText;
    public Text[] ContinueError_LanguageText;

    /// <summary>
    /// _buggy is found in Awake and character is read from its buggy component in Start; character
    /// stays null when no object named "buggy" exists.
    /// </summary>
    GameObject _buggy;
    GameObject character;

    public GameObject window_menu, window_tutorial, window_map, window_tanmatu, window_warpdialog, window_message, window_buggyalert,window_drone,window_tanmatuSelf,window_reward;
    public GameObject object_ondo;

    // Use this for initialization
    void Awake()
    {
        _buggy = GameObject.Find("buggy");
    }
    void Start()
    {
        if(_buggy != null)
        {
            character = _buggy.GetComponent<buggy>().chara;
        }
        // Defaults to 3 when no value is stored; endok removes this key, so the next load falls
        // back to 3.
        SystemScript.continuecount = SaveData.GetInt(KeyHelper.getKey(KEY.continueCount), 3);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenGameOver()
    {
        setSE.SE(33);
        ContinueCountText.text = SystemScript.continuecount.ToString();
        // With zero continues left, only the Game End path stays usable.
        if (SystemScript.continuecount == 0)
        {
            ContinueButton.interactable = false;
        }
        else
        {
            ContinueButton.interactable = true;
        }
        SystemScript.woobloodtime = 0;
        // The move mode at the moment of death is saved before any window is closed.
        SaveData.SetInt(KeyHelper.getKey(KEY.initMode), move.movemode);
        SaveData.Save();

        Debug.Log("ゲームオーバー表示");
        
        
        Gameover.SetActive(true);

        // Each open overlay is closed through its own component or hidden directly, so nothing
        // stays over the game-over panel; the weapon tab is closed in every case.
        if (window_menu.activeSelf)
        {
            GetComponent<itembtn>().GameOverClose();
        }
        if (window_tutorial.activeSelf)
        {
            window_tutorial.SetActive(false);
        }
        if (window_map.activeSelf)
        {
            GameObject.Find("CanvasMAP").GetComponent<mapui>().close3();
        }
        if (window_tanmatu.activeSelf)
        {
            GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().GameOverClose();
        }
        if (window_warpdialog.activeSelf)
        {
            window_warpdialog.GetComponent<warpCanvas>().GameOverClose();
        }
        if (window_message.activeSelf)
        {
            GameObject.Find("MessageCanvas").GetComponent<Message>().endMessage();
        }
        if (window_buggyalert.activeSelf)
        {
            window_buggyalert.SetActive(false);
        }
        if (window_drone.activeSelf)
        {
            window_drone.GetComponent<itemdrone>().closebtn();
        }
        if (window_tanmatuSelf.activeSelf)
        {
            GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().GameOverSelfClose();
        }
        if (window_reward.activeSelf)
        {
            window_reward.SetActive(false);
        }
        GameObject.Find("weapontab").GetComponent<weapontab>().tabclose();


    }


    /// <summary>
    /// Hides the game-over buttons and opens the Game End confirmation; the four text slots are the
    /// message, the note, yes and no, filled by SystemScript.language.
    /// </summary>
    public void GE()
    {
        setSE.SE(0);
        Gameoverbtn.SetActive(false);
        if (SystemScript.language == LANGUAGE.jp)
        {
            Gameend_LanguageText[0].text = "拠点へもどりますか？\nアイテムリストの中身は\n全て失われます。";
            Gameend_LanguageText[1].text = "※ツールリストの石も全て失われます";
            Gameend_LanguageText[2].text = "はい";
            Gameend_LanguageText[3].text = "いいえ";
        }
        else
        {
            Gameend_LanguageText[0].text = "Do you return to the spaceship base? Contents in Item list, all will be lost.";
            Gameend_LanguageText[1].text = "*The stone in Tools List also will lose.";
            Gameend_LanguageText[2].text = "Yes";
            Gameend_LanguageText[3].text = "No";
        }

        Gameend.SetActive(true);
    }
    /// <summary>
    /// Same pattern as GE, with five slots; the first includes the current continue count.
    /// </summary>
    public void CON()
    {
        setSE.SE(0);
        Gameoverbtn.SetActive(false);
        if (SystemScript.language == LANGUAGE.jp)
        {
            Continue_LanguageText[0].text = "コンティニューしますか？\n\nあと" + SystemScript.continuecount + "回実行可能です";
            Continue_LanguageText[1].text = "BATTERY  50%  LIFE  50%  の状態で再開します。";
            Continue_LanguageText[2].text = "コンティニュー実行可能回数はGame Endを選択すると回復します。";
            Continue_LanguageText[3].text = "はい";
            Continue_LanguageText[4].text = "いいえ";
        }
        else
        {
            Continue_LanguageText[0].text = "Continue?\n\nRemaining \"" + SystemScript.continuecount + "\" times you can be continue";
            Continue_LanguageText[1].text = "It can resume the BATTERY 50%, LIFE 50% states.";
            Continue_LanguageText[2].text = "You can recover the continue number of times, if push a \"Game End\" button.";
            Continue_LanguageText[3].text = "Yes";
            Continue_LanguageText[4].text = "No";
        }
        Continue.SetActive(true);
    }

    /// <summary>
    /// Hides any confirmation or error dialog and shows the game-over buttons again.
    /// </summary>
    public void no()
    {
        setSE.SE(2);
        Gameend.SetActive(false);
        Continue.SetActive(false);
        ErrorWindow.SetActive(false);
        Gameoverbtn.SetActive(true);

    }

    /// <summary>
    /// Without a network connection the error window replaces the Continue dialog. With a
    /// connection, Android and iPhone players continue at once only when the Store_Douga flag is
    /// saved as true; otherwise a MovieReward is created and PushAdsense called, and setContinue is
    /// not called from here. Other platforms continue directly.
    /// </summary>
    public void conok()
    {
        bool ShortMovie = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Douga), false);
        if (Application.internetReachability ==NetworkReachability.NotReachable)
        {
            Continue.SetActive(false);
            if (SystemScript.language == 0)
            {
                ContinueError_LanguageText[0].text = "インターネットの接続が確認できなかったため、コンティニューできませんでした。";
                ContinueError_LanguageText[1].text = "はい";
            }
            else
            {
                ContinueError_LanguageText[0].text = "You can't continue, because it lost the Internet.";
                ContinueError_LanguageText[1].text = "OK";
            }
            setSE.SE(3);
            ErrorWindow.SetActive(true);
        }
        else
        {
            setSE.SE(0);

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (ShortMovie)
                {
                    setContinue();
                }
                else
                {
                    MovieReward movieReward = new MovieReward();
                    movieReward.PushAdsense();
                }
            }
            else
            {
                setContinue();
            }
          
        }
    }

    /// <summary>
    /// HP and battery are halved by integer division, so a maxHP of 7 gives 3.
    /// </summary>
    public void setContinue()
    {
        GameObject player = GameObject.Find("character");
        player.GetComponent<move>().Continue();
        Gameend.SetActive(false);
        Continue.SetActive(false);

        Gameoverbtn.SetActive(true);

        Gameover.SetActive(false);

        HP.hp = HP.maxHP / 2;
        battery.Battery = battery.maxbattery / 2;


        // OpenGameOver disables the Continue button at 0, which keeps this path from running with
        // no continues left.
        SystemScript.continuecount--;

        SaveData.SetInt(KeyHelper.getKey(KEY.continueCount), SystemScript.continuecount);

        // Only stoppoints with no == 2 count; muki "左" marks the left one and any other value the
        // right one, and if several match, the last one found wins.
        GameObject[] stoppoints = GameObject.FindGameObjectsWithTag("stoppoint");
        GameObject stoppointLeft = null;
        GameObject stoppointRight = null;
        bool betweenStoppoints = false;
        foreach (GameObject go in stoppoints)
        {
            stoppoint sp = go.GetComponentInChildren<stoppoint>();
            if (sp.no == 2)
            {
                if (sp.muki == "左")
                {
                    stoppointLeft = go;
                }
                else
                {
                    stoppointRight = go;
                }
            }
        }

        // True when the character's x is at most the left stoppoint's x and at least the right
        // one's, e.g. left at 40, right at 20 and character at 30.
        if (stoppointLeft != null && stoppointRight != null)
        {
            if (stoppointLeft.transform.position.x >= character.transform.position.x)
            {
                if (stoppointRight.transform.position.x <= character.transform.position.x)
                {
                    betweenStoppoints = true;
                }
            }
        }

        // Inside that span, only the scenes main_c2 and main_d6 move the character and buggy to
        // fixed points, and the tap positions are set to the same points.
        if (betweenStoppoints)
        {
            if (SceneManager.GetActiveScene().name == "main_c2")
            {
                character.GetComponent<move>().pos = new Vector2(31.96f, -3);
                character.GetComponent<move>().tappos = character.GetComponent<move>().pos;
                _buggy.GetComponent<buggy>().pos = new Vector2(34, _buggy.transform.position.y);
                _buggy.transform.position = _buggy.GetComponent<buggy>().pos;
                buggy.tappos = _buggy.GetComponent<buggy>().pos;
            }
            if (SceneManager.GetActiveScene().name == "main_d6")
            {
                character.GetComponent<move>().pos = new Vector2(31.63f, -3);
                character.GetComponent<move>().tappos = character.GetComponent<move>().pos;
                _buggy.GetComponent<buggy>().pos = new Vector2(34, _buggy.transform.position.y);
                _buggy.transform.position = _buggy.GetComponent<buggy>().pos;
                buggy.tappos = _buggy.GetComponent<buggy>().pos;
            }
        }

        // The mode goes back to 通常 and is saved with the halved HP and battery, so a reload starts
        // from the continued state.
        move.movemode = (int)MOVEMODE.通常;

        SaveData.SetInt(KeyHelper.getKey(KEY.initMode), move.movemode);
        SaveData.SetInt(KeyHelper.getKey(KEY.initHp), HP.hp);
        SaveData.SetInt(KeyHelper.getKey(KEY.initBattery), battery.Battery);
        SaveData.Save();
    }




    //Game End=====
    public void endok()
    {
        // Game End: full HP and battery, weapon flags cleared, continues reset to 3 and the hot
        // and cold drink effects cleared, then the initial save values are rewritten.
        move.movemode = (int)MOVEMODE.通常;
        HP.hp = HP.maxHP;
        battery.Battery = battery.maxbattery;
        Gameend.SetActive(false);
        Continue.SetActive(false);

        Gameoverbtn.SetActive(true);

        Gameover.SetActive(false);

        weaponbtn.stone = false;
        weaponbtn.mode = 0;

        SystemScript.continuecount = 3;

        knifebtn.GetComponent<weaponbtn>().weapon2();
        SystemScript.koukaTime_hot = 0;
        SystemScript.koukaTime_cold = 0;
        SystemScript.koukaFlag_hot = false;
        SystemScript.koukaFlag_cold = false;
        if (object_ondo)
        {
            Debug.Log("効果削除");
            object_ondo.GetComponent<ondo>().hotDrink.SetActive(false);
            object_ondo.GetComponent<ondo>().coldDrink.SetActive(false);
        }

        SaveData.SetBool(KeyHelper.getKey(KEY.initHotDrinkFlag), SystemScript.koukaFlag_hot);
        SaveData.SetFloat(KeyHelper.getKey(KEY.initHotDrinkTime), SystemScript.koukaTime_hot);
        SaveData.SetBool(KeyHelper.getKey(KEY.initColdDrinkFlag), SystemScript.koukaFlag_cold);
        SaveData.SetFloat(KeyHelper.getKey(KEY.initColdDrinkTime), SystemScript.koukaTime_cold);

        // Saved position, facing, camera, layer and continue-count keys are removed, and the start
        // scene is set to main2.
        SaveData.Remove(KeyHelper.getKey(KEY.initPos));
        SaveData.Remove(KeyHelper.getKey(KEY.initMuki));
        SaveData.Remove(KeyHelper.getKey(KEY.initCamera));
        SaveData.Remove(KeyHelper.getKey(KEY.initBack));
        SaveData.Remove(KeyHelper.getKey(KEY.initFront));
        SaveData.Remove(KeyHelper.getKey(KEY.continueCount));

        SaveData.SetInt(KeyHelper.getKey(KEY.initHp), HP.hp);
        SaveData.SetInt(KeyHelper.getKey(KEY.initBattery), battery.Battery);
        SaveData.SetInt(KeyHelper.getKey(KEY.initMode), move.movemode);
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), "main2");


        // A saved weapon of 3 is dropped, in line with weaponbtn.stone being cleared above.
        if (SaveData.GetInt(KeyHelper.getKey(KEY.initWepon), 0) == 3)
        {
            SaveData.Remove(KeyHelper.getKey(KEY.initWepon));
        }


        // Every item with an id up to 14 or equal to 17, except id 10, goes to
        // Inventory.itemupdate with mode 1 and an array holding one 0.
        List<itemdata> list = SaveData.GetList<itemdata>(KeyHelper.getKey(KEY.itemlist), new List<itemdata>());
        foreach (itemdata itemdata in list)
        {
            if (itemdata.id <= 14 || itemdata.id == 17)
            {
                if (itemdata.id != 10)
                {
                    Inventory.itemupdate(itemdata, 1, new int[1]);
                }
            }
        }

        SaveData.Save();


        // DeleteAll wipes every PlayerPrefs key, including the enemy death times and flags read by
        // enemypoint, before main2 loads.
        PlayerPrefs.DeleteAll();
        setSE.SE(0);
        SceneManager.LoadScene("main2");

    }

    /// <summary>
    /// Hides every dialog and the button panel itself, leaving the Gameover panel as it is.
    /// </summary>
    public void setDialog()
    {
        Gameend.SetActive(false);
        Continue.SetActive(false);
        ErrorWindow.SetActive(false);
        Gameoverbtn.SetActive(false);
    }


}
