/*
 * Drives a three-tab terminal menu with a record list, a goal list and a tutorial list, each
 * rebuilt from saved lists whenever its tab opens. Init localizes the three tab buttons and picks
 * the first tab from static flags on tanmatu. kirokuBtn, goalBtn and tutorialBtn each swap the tab
 * sprites, rebuild their list by destroying old rows and instantiating a prefab per entry, then
 * show only their own window. Row buttons in the goal and tutorial lists call visibleRewardWindow
 * and tutorialListBtn, which hand off to components found by name. Start sizes the goal scroll
 * content once, since goalInit replaces rows but never resizes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]

public class tanmatuSelf : MonoBehaviour
{
    /// <summary>
    /// The three list panels; each tab method shows exactly one of them and hides the other two.
    /// </summary>
    public GameObject kirokuWindow;
    public GameObject goalWindow;
    public GameObject tutoWindow;
    /// <summary>
    /// Tab buttons by index: 0 opens the record list, 1 the goal list and 2 the tutorial list,
    /// matching the labels set in Init and the sprite swaps in the tab methods. Each needs a child
    /// named Text.
    /// </summary>
    public GameObject[] btns;


    //記録
    public GameObject kiroku;
    /// <summary>
    /// Parent of the record rows; kirokuInit sets its height by hand from the row sizes, and its
    /// VerticalLayoutGroup supplies the spacing used in that sum.
    /// </summary>
    public RectTransform kirokuContent;
    public ScrollRect kirokuScrollRect;

    //チュートリアル
    public GameObject tuto;
    /// <summary>
    /// Parent of the tutorial rows built by tutoInit, which resets the scroll position but never
    /// sets this content's height.
    /// </summary>
    public RectTransform tutoContent;
    public ScrollRect tutoScrollRect;

    //目標
    public GameObject goal;
    /// <summary>
    /// Parent of the goal rows; its height is summed once in Start, while goalInit only replaces
    /// its children.
    /// </summary>
    public RectTransform goalContent;
    public ScrollRect goalScrollRect;

    //効果音
    private bool firstSEflag = true;

    // Use this for initialization
    void Start()
    {

        //必要な分リストを伸ばす
        float spacing = goalContent.GetComponent<VerticalLayoutGroup>().spacing;
        // These heights must match the heights goalInit gives its rows (202 and 254) and the 52 it
        // adds for a shown reward button; if they differ, the content ends up taller or shorter
        // than its rows.
        const float goalSize = 202f;
        const float goalSizeReward2 = 254f;
        const float btnSize = 52f;
        // Only the cleared list is read here, so a cleared goal counts the button height whether
        // or not its reward was taken, as goalInit does too. Example with spacing 10: a cleared
        // one-reward goal adds 202 + 10 + 52 = 264, and an uncleared two-reward goal adds 254 + 10
        // = 264.
        List<int> checkList = SaveData.GetList<int>(KeyHelper.getKey(KEY.goalclearedlist), new List<int>());
        foreach (goaldata _goaldata in tanmatu.goalList)
        {
            // Kind 2 rows take 254, the others 202, as in goalInit.
            if (_goaldata.rewardkindnum != 2)
            {
                // The content grows once per goal, by the button as well when the goal is cleared.
                if (checkList.Contains(_goaldata.id))
                {
                    // x is set to 0 on every step, so the content's width comes from its anchors
                    // rather than from sizeDelta.
                    goalContent.sizeDelta = new Vector2(0, goalContent.sizeDelta.y + goalSize + spacing + btnSize);

                }
                else
                {
                    goalContent.sizeDelta = new Vector2(0, goalContent.sizeDelta.y + goalSize + spacing);

                }
            }
            else
            {
                if (checkList.Contains(_goaldata.id))
                {
                    goalContent.sizeDelta = new Vector2(0, goalContent.sizeDelta.y + goalSizeReward2 + spacing + btnSize);

                }
                else
                {
                    goalContent.sizeDelta = new Vector2(0, goalContent.sizeDelta.y + goalSizeReward2 + spacing);

                }
            }
        }



    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called to open the menu: it sets the tab labels, then opens one tab through its button
    /// method so that list is rebuilt. The reward flag wins over the tutorial flag. The tutorial
    /// flag is cleared on use, so only the next opening after tutorialListBtn returns to the
    /// tutorial tab. rewardwindowflag is left unchanged here.
    /// </summary>
    public void Init()
    {

        // Japanese labels use font size 24. Every other language gets size 21 and English text, so
        // any language besides jp shows English.
        switch (SystemScript.language)
        {
            case LANGUAGE.jp:
                btns[0].transform.Find("Text").GetComponent<Text>().fontSize = 24;
                btns[1].transform.Find("Text").GetComponent<Text>().fontSize = 24;
                btns[2].transform.Find("Text").GetComponent<Text>().fontSize = 24;
                btns[0].transform.Find("Text").GetComponent<Text>().text = "調査記録";
                btns[1].transform.Find("Text").GetComponent<Text>().text = "目標リスト";
                btns[2].transform.Find("Text").GetComponent<Text>().text = "チュートリアル";
                break;
            default:
                btns[0].transform.Find("Text").GetComponent<Text>().fontSize = 21;
                btns[1].transform.Find("Text").GetComponent<Text>().fontSize = 21;
                btns[2].transform.Find("Text").GetComponent<Text>().fontSize = 21;
                btns[0].transform.Find("Text").GetComponent<Text>().text = "Record of Investigation";
                btns[1].transform.Find("Text").GetComponent<Text>().text = "Target list";
                btns[2].transform.Find("Text").GetComponent<Text>().text = "Tutorial";
                break;
        }
        switch (tanmatu.rewardwindowflag)
        {
            case true:
                goalBtn();
                break;
            default:
                switch (tanmatu.tutorialwindowflag)
                {
                    case true:
                        tanmatu.tutorialwindowflag = false;
                        tutorialBtn();
                        break;
                    default:
                        kirokuBtn();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the record list from scratch: it clears the old rows, scrolls to the top and adds
    /// one row per saved record id, with its stored time and joined message text. The three saved
    /// lists are read as parallel, so index i of each time list must belong to record i.
    /// </summary>
    void kirokuInit()
    {

        foreach (Transform item in kirokuContent)
        {
            Destroy(item.gameObject);
        }

        // 1 is the top of a vertical ScrollRect, so the list always opens at its first row.
        kirokuScrollRect.verticalNormalizedPosition = 1f;
        //記録リストを参照して、リストを表示させる。
        //記録
        List<int> checkList = SaveData.GetList<int>(KeyHelper.getKey(KEY.kirokulist), new List<int>());
        // The Japanese and English time lists are kept separately, and the current language picks
        // which one fills the Day text.
        List<String> kirokuTime = SaveData.GetList<string>(KeyHelper.getKey(KEY.kirokuTimeList), new List<string>());
        List<String> kirokuTimeEN = SaveData.GetList<string>(KeyHelper.getKey(KEY.kirokuTimeListEn), new List<string>());
        // With no records, nothing is added and kirokuContent keeps whatever height it had.
        if (checkList.Count > 0)
        {
            // Message texts come from the MessageList on MessageCanvas, or on GoalCanvas when the
            // active scene is characterset. The chosen object must exist and carry a MessageList.
            GameObject messageCanvas = GameObject.Find("MessageCanvas");
            if (SceneManager.GetActiveScene().name == "characterset")
            {
                messageCanvas = GameObject.Find("GoalCanvas");
            }

            float spacing = kirokuContent.GetComponent<VerticalLayoutGroup>().spacing;
            const float kirokuSize = 82.4f;
            // Content height starts at kirokuSize a row; rows that grow below for long text add
            // their growth.
            kirokuContent.sizeDelta = new Vector2(0, (kirokuSize + spacing) * checkList.Count);
            for (int i = 0; i != checkList.Count; i++)
            {
                GameObject temobj = Instantiate(kiroku);
                Text kkNo = temobj.transform.Find("waku").transform.Find("No").GetComponent<Text>();
                Text kkTime = temobj.transform.Find("waku").transform.Find("Day").GetComponent<Text>();
                Text kkMessage = temobj.transform.Find("waku").transform.Find("Text").GetComponent<Text>();

                // Numbers follow list position, so No.1 is the first saved entry whatever its
                // message id.
                kkNo.text = "No." + (i + 1);
                switch (SystemScript.language)
                {
                    case LANGUAGE.jp:
                        kkTime.text = kirokuTime[i];
                        break;
                    default:
                        kkTime.text = kirokuTimeEN[i];
                        break;
                }
                string text = null;
                // Message lines are joined with no separator; the joined length sets the row
                // height below.
                string[] st = messageCanvas.GetComponent<MessageList>().getMessageList(checkList[i]);
                for (int ii = 0; ii != st.Length; ii++)
                {
                    text += st[ii];
                }
                kkMessage.text = text;
                //文章に応じてサイズを調整
                kkMessage.rectTransform.sizeDelta = new Vector2(kkMessage.rectTransform.sizeDelta.x, 30 * ((kkMessage.text.Length / 21) + 1));
                // Japanese sizing assumes 21 characters and 30 units per line, using integer
                // division. Example: a 50-character message gives 50 / 21 = 2, so the text box is
                // 30 * 3 = 90 high and the row is 82.4 + 60 = 142.4. Row width is copied from the
                // waku frame.
                temobj.GetComponent<RectTransform>().sizeDelta = new Vector2(temobj.transform.Find("waku").GetComponent<Image>().rectTransform.sizeDelta.x, kirokuSize + (30 * (kkMessage.text.Length / 21)));
                // English overrides both sizes, using 45 characters per line, 25 units per text
                // line and 23 units per added row line. Example: 100 characters gives 100 / 45 =
                // 2, a text box 75 high and a row 128.4 high.
                if (SystemScript.language == LANGUAGE.en)
                {
                    kkMessage.rectTransform.sizeDelta = new Vector2(kkMessage.rectTransform.sizeDelta.x, 25 * ((kkMessage.text.Length / 45) + 1));
                    temobj.GetComponent<RectTransform>().sizeDelta = new Vector2(temobj.transform.Find("waku").GetComponent<Image>().rectTransform.sizeDelta.x, kirokuSize + (23 * (kkMessage.text.Length / 45)));

                }
                // The waku frame is stretched to the final row size so its image covers the grown
                // text.
                temobj.transform.Find("waku").GetComponent<Image>().rectTransform.sizeDelta = temobj.GetComponent<RectTransform>().sizeDelta;
                // Only the growth over kirokuSize is added, since one kirokuSize per row was
                // already counted; in the 50-character example the content grows by 60.
                kirokuContent.sizeDelta += new Vector2(0, temobj.GetComponent<RectTransform>().sizeDelta.y - kirokuSize);

                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position under the new parent.
                temobj.transform.SetParent(kirokuContent, false);
            }
        }

    }

    /// <summary>
    /// Rebuilds the goal list in three groups, each kept in tanmatu.goalList order: goals cleared
    /// but with the reward not yet taken, then goals in neither saved list, then goals whose reward
    /// was taken. Each row shows a title, progress text and rewards. Cleared goals get a red
    /// Cleared mark and a reward button.
    /// </summary>
    public void goalInit()
    {
        //目標リストを表示し、条件を満たしていれば、報酬ボタンを表示、GETしていれば受取済み
        foreach (Transform item in goalContent)
        {
            Destroy(item.gameObject);
        }
        // Two saved lists drive the grouping: ids of cleared goals and ids whose reward was taken.
        List<int> clearGoalList = SaveData.GetList<int>(KeyHelper.getKey(KEY.goalclearedlist), new List<int>());
        List<int> checkList = SaveData.GetList<int>(KeyHelper.getKey(KEY.rewardGetList), new List<int>());
        List<goaldata> NOTclearGoalList = new List<goaldata>();
        List<goaldata> checkGoalList = new List<goaldata>();
        List<goaldata> sortedGoalList = new List<goaldata>();

        // flag stays true only when the id is in neither saved list. An id in the cleared list
        // goes to sortedGoalList only if it is absent from the reward list, and any id in the
        // reward list goes to checkGoalList.
        for (int i = 0; i != tanmatu.goalList.Count; i++)
        {
            int id = tanmatu.goalList[i].id;
            bool flag = true;
            for (int ii = clearGoalList.Count - 1; 0 <= ii; ii--)
            {
                if (id == clearGoalList[ii])
                {
                    bool check = false;
                    for (int iii = 0; iii != checkList.Count; iii++)
                    {
                        if (clearGoalList[ii] == checkList[iii])
                        {
                            check = true;
                            break;
                        }
                    }
                    if (!check)
                    {
                        sortedGoalList.Add(tanmatu.goalList[i]);
                    }
                    flag = false;

                }
            }
            for (int ii = checkList.Count - 1; 0 <= ii; ii--)
            {
                if (id == checkList[ii])
                {
                    checkGoalList.Add(tanmatu.goalList[i]);
                    flag = false;

                }
            }
            if (flag)
            {
                NOTclearGoalList.Add(tanmatu.goalList[i]);
            }
        }

        // The order of these AddRange calls fixes the display order, so goals with unclaimed
        // rewards sit at the top.
        List<goaldata> tempg = new List<goaldata>();
        tempg.AddRange(sortedGoalList);
        tempg.AddRange(NOTclearGoalList);
        tempg.AddRange(checkGoalList);
        if (tempg.Count > 0)
        {

            for (int i = 0; i != tempg.Count; i++)
            {
                //生成
                GameObject temobj = Instantiate(goal);

                Text title = temobj.transform.Find("Text").GetComponent<Text>();
                Text hosoku = temobj.transform.Find("hosoku").GetComponent<Text>();
                Text reward = temobj.transform.Find("reward").GetComponent<Text>();
                Text reward1 = temobj.transform.Find("reward1").GetComponent<Text>();
                Text reward1num = temobj.transform.Find("reward1num").GetComponent<Text>();
                Text reward2 = temobj.transform.Find("reward2").GetComponent<Text>();
                Text reward2num = temobj.transform.Find("reward2num").GetComponent<Text>();
                GameObject gobtn = temobj.transform.Find("getbtn").gameObject;
                // id is declared inside the loop, so the button lambda below captures this row's
                // id rather than the last one.
                int id = tempg[i].id;
                title.text = tempg[i].title;
                string hosokup = tempg[i].hosoku;
                String appildHosokup = null;
                // Each '|' in the stored text becomes two spaces; for example A|B shows as "A  B".
                // An empty hosoku leaves appildHosokup null, which string concatenation below
                // treats as empty.
                for (int ii = 0; ii != hosokup.Length; ii++)
                {
                    string temp_hosoku = hosokup.Substring(ii, 1);
                    if (temp_hosoku.Contains("|"))
                    {
                        appildHosokup += "  ";
                    }
                    else
                    {
                        appildHosokup += temp_hosoku;
                    }
                }
                string plusHosoku = appildHosokup;
                // Some goal ids append live progress read from save data. Ids 9 to 12 show the
                // kill count over a fixed target, 15 and 16 show the size of a saved list, and 17
                // to 20 show mainstatus.mapcomp as a percent. Example: id 10 with 3 kills shows
                // the text followed by 3/10.
                switch (id)
                {
                    case 9:
                        plusHosoku = plusHosoku + SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0) + "/5";
                        break;
                    case 10:
                        plusHosoku = plusHosoku + SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0) + "/10";
                        break;
                    case 11:
                        plusHosoku = plusHosoku + SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0) + "/20";
                        break;
                    case 12:
                        plusHosoku = plusHosoku + SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0) + "/50";
                        break;
                    case 15:
                        plusHosoku = plusHosoku + SaveData.GetList<int>(GoalKeyHelper.getKey(GOALKEY.createItemNum), new List<int>()).Count + "/6";
                        break;
                    case 16:
                        plusHosoku = plusHosoku + SaveData.GetList<int>(GoalKeyHelper.getKey(GOALKEY.releaseWarpPointTag), new List<int>()).Count + "/4";
                        break;
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                        plusHosoku = plusHosoku + mainstatus.mapcomp + "%";
                        break;
                }
                hosoku.text = plusHosoku;
                switch (SystemScript.language)
                {
                    case LANGUAGE.jp:
                        reward.text = "[報酬]";
                        break;
                    default:
                        reward.text = "[Reward]";
                        break;
                }
                // A linear search of the item table by id; if no item matches, reward1 keeps the
                // prefab's text.
                foreach (itemdata _itemdata in itemlist.item)
                {
                    if (_itemdata.id == tempg[i].reward1ID)
                    {
                        reward1.text = _itemdata.name;
                        break;
                    }
                }
                switch (SystemScript.language)
                {
                    case LANGUAGE.jp:
                        // Japanese appends the counter 個, while other languages show the bare
                        // number.
                        reward1num.text = tempg[i].reward1num + "個";
                        break;
                    default:
                        reward1num.text = "" + tempg[i].reward1num;
                        break;
                }
                // rewardkindnum picks the layout. A value of 2 shows both rewards in a row 254
                // high. Any other value hides the second reward in a row 202 high, and 0 also
                // replaces the first reward with a game-clear label and hides its count.
                if (tempg[i].rewardkindnum == 2)
                {
                    foreach (itemdata _itemdata in itemlist.item)
                    {
                        if (_itemdata.id == tempg[i].reward2ID)
                        {
                            reward2.text = _itemdata.name;
                            break;
                        }
                    }
                    switch (SystemScript.language)
                    {
                        case LANGUAGE.jp:
                            reward2num.text = tempg[i].reward2num + "個";
                            break;
                        default:
                            reward2num.text = "" + tempg[i].reward2num;
                            break;
                    }
                    temobj.GetComponent<RectTransform>().sizeDelta = new Vector2(temobj.GetComponent<RectTransform>().sizeDelta.x, 254f);
                }
                else
                {
                    if (tempg[i].rewardkindnum == 0)
                    {
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                reward1.text = "ゲームクリア";
                                break;
                            default:
                                reward1.text = "Game Clear";
                                break;
                        }

                        reward1num.gameObject.SetActive(false);
                    }
                    reward2.gameObject.SetActive(false);
                    reward2num.gameObject.SetActive(false);
                    temobj.GetComponent<RectTransform>().sizeDelta = new Vector2(temobj.GetComponent<RectTransform>().sizeDelta.x, 202f);
                }
                //条件を達成していれば、フラグを表示。
                gobtn.SetActive(false);
                // The button starts hidden and is shown only for a cleared goal, so uncleared rows
                // keep the shorter height.
                for (int ii = 0; ii != clearGoalList.Count; ii++)
                {
                    if (clearGoalList[ii] == id)
                    {
                        // Turns the Cleared label opaque red.
                        temobj.transform.Find("Cleared").GetComponent<Text>().GetComponent<Text>().color = new Color(1f, 0, 0, 1f);
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                gobtn.transform.Find("Text").GetComponent<Text>().text = "報酬を受け取る";
                                break;
                            default:
                                gobtn.transform.Find("Text").GetComponent<Text>().text = "Get a reward";
                                break;
                        }
                        gobtn.SetActive(true);
                        // This sets the button's world y, not its local y: -190 for kind 1 rows
                        // and -240 for every other kind.
                        switch (tempg[i].rewardkindnum == 1)
                        {
                            case true:
                                gobtn.transform.position = new Vector2(gobtn.transform.position.x, -190);
                                break;
                            default:
                                gobtn.transform.position = new Vector2(gobtn.transform.position.x, -240);
                                break;
                        }

                        // Each click opens the reward window for this row's id through
                        // visibleRewardWindow.
                        gobtn.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            visibleRewardWindow(id);

                        });
                        // Adds the 52 that Start counts as btnSize for every cleared goal, which
                        // keeps row heights and content height in step.
                        temobj.GetComponent<RectTransform>().sizeDelta = new Vector2(temobj.GetComponent<RectTransform>().sizeDelta.x, temobj.GetComponent<RectTransform>().sizeDelta.y + 52);

                        // A taken reward keeps the button visible but relabels it and makes it
                        // non-interactable, so the listener above can no longer fire.
                        foreach (int _int in checkList)
                        {
                            if (_int == id)
                            {
                                switch (SystemScript.language)
                                {
                                    case LANGUAGE.jp:
                                        gobtn.transform.Find("Text").GetComponent<Text>().text = "報酬受け取り済み";
                                        break;
                                    default:
                                        gobtn.transform.Find("Text").GetComponent<Text>().text = "Done";
                                        break;
                                }

                                gobtn.GetComponent<Button>().interactable = false;
                                break;
                            }
                        }

                        // Stops at the first match, so a repeated id in the cleared list does not
                        // add a second 52 or a second listener.
                        break;
                    }
                }
                //リストに追加
                temobj.transform.SetParent(goalContent, false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the tutorial list from the saved ids of unlocked tutorials, one button per id in
    /// saved order. Ids 6 and 11 are skipped. Known ids get a fixed localized title, and any other
    /// id gets an empty title.
    /// </summary>
    void tutoInit()
    {
        //初期化
        foreach (Transform item in tutoContent)
        {
            Destroy(item.gameObject);
        }
        tutoScrollRect.verticalNormalizedPosition = 1f;
        //解禁状況を参照して、リストを表示させる。
        List<int> checkList = SaveData.GetList<int>(KeyHelper.getKey(KEY.tutorialVisible), new List<int>());
        if (checkList.Count > 0)
        {
            for (int i = 0; i != checkList.Count; i++)
            {
                // n is a local declared in each iteration, so each button's lambda passes its own
                // tutorial id.
                int n = checkList[i];
                if (n == 6 || n == 11)
                {
                    continue;
                }
                GameObject temobj = Instantiate(tuto);
                Text tutoName = temobj.transform.Find("Text").GetComponent<Text>();
                switch (n)
                {
                    case 0:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "資源・アイテムの取得";
                                break;
                            default:
                                tutoName.text = "The acquisition of resources and items";
                                break;
                        }

                        break;
                    case 1:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "戦闘方法";
                                break;
                            default:
                                tutoName.text = "Combat methods";
                                break;
                        }

                        break;
                    case 2:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "強化方法";
                                break;
                            default:
                                tutoName.text = "Upgrade method";
                                break;
                        }

                        break;
                    case 3:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "加工方法";
                                break;
                            default:
                                tutoName.text = "Processing method";
                                break;
                        }

                        break;
                    case 4:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "BATTERYとLIFE";
                                break;
                            default:
                                tutoName.text = "BATTERY and LIFE";
                                break;
                        }

                        break;
                    case 5:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "マップの使用方法";
                                break;
                            default:
                                tutoName.text = "How to use the map";
                                break;
                        }

                        break;
                    case 7:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "アイテムレーダーの使用方法";
                                break;
                            default:
                                tutoName.text = "How to use the items radar";
                                break;
                        }

                        break;
                    case 8:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "ワープポイントの使用方法";
                                break;
                            default:
                                tutoName.text = "How to use the teleport point";
                                break;
                        }

                        break;
                    case 9:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "資源・アイテムについて";
                                break;
                            default:
                                tutoName.text = "For resources and items";
                                break;
                        }

                        break;
                    case 10:
                        switch (SystemScript.language)
                        {
                            case LANGUAGE.jp:
                                tutoName.text = "強化方法（武器）";
                                break;
                            default:
                                tutoName.text = "Upgrade method (weapon)";
                                break;
                        }

                        break;
                    // Unknown ids still produce a clickable row, just with no title.
                    default:
                        tutoName.text = string.Empty;
                        break;
                }

                // A click closes the terminal and opens this tutorial through tutorialListBtn.
                temobj.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    tutorialListBtn(n);

                });

                //リストに追加
                temobj.transform.SetParent(tutoContent, false);
            }
        }
    }

    /// <summary>
    /// Selects the record tab. It plays the tab sound unless this is the first tab opened, marks
    /// button 0 as on, rebuilds the records and shows only the record window.
    /// </summary>
    public void kirokuBtn()
    {
        // firstSEflag is set false at the end of every tab method, so only the first tab opened in
        // this component's life is silent.
        if (!firstSEflag)
        {
            setSE.SE(30);
        }

        // Sprites are loaded from Resources by path on every switch.
        btns[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_on");
        btns[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        btns[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        kirokuInit();
        kirokuWindow.SetActive(true);
        goalWindow.SetActive(false);
        tutoWindow.SetActive(false);
        firstSEflag = false;

    }

    /// <summary>
    /// Same sequence as kirokuBtn, for the goal tab and button 1.
    /// </summary>
    public void goalBtn()
    {
        if (!firstSEflag)
        {
            setSE.SE(30);
        }

        btns[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        btns[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_on");
        btns[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        goalInit();
        kirokuWindow.SetActive(false);
        goalWindow.SetActive(true);
        tutoWindow.SetActive(false);
        firstSEflag = false;
    }

    /// <summary>
    /// Same sequence as kirokuBtn, for the tutorial tab and button 2.
    /// </summary>
    public void tutorialBtn()
    {
        if (!firstSEflag)
        {
            setSE.SE(30);
        }

        btns[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        btns[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_off");
        btns[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/button_tanmatsuMenu_on");
        tutoInit();
        kirokuWindow.SetActive(false);
        goalWindow.SetActive(false);
        tutoWindow.SetActive(true);
        firstSEflag = false;
    }

    /// <summary>
    /// Sets tutorialwindowflag before closing, so the next Init reopens the tutorial tab. It then
    /// closes the terminal through the tanmatu on tanmatuWindow and shows tutorial n on the
    /// Tutorial object. Both objects are found by name, and GameObject.Find only finds active
    /// objects.
    /// </summary>
    public void tutorialListBtn(int n)
    {
        setSE.SE(30);
        tanmatu.tutorialwindowflag = true;
        GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().selfClose();
        GameObject.Find("Tutorial").GetComponent<Tutorial>().Tutorialshow(n);
    }

    /// <summary>
    /// Called from a goal row's button; the reward window itself is shown by
    /// tanmatu.dispRewardWindow, reached through tanmatuWindow.
    /// </summary>
    void visibleRewardWindow(int id)
    {
        setSE.SE(30);
        GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().dispRewardWindow(id);
    }

}
