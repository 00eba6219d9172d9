/*
 * Picks which story messages to show when a scene starts, using saved story flags, the active
 * scene name and saved lists, and shows them after a delay. Each case that fires stores its lines
 * in messages, sets Message.skey and schedules dispStory. dispStory closes the item window if it
 * is open, calls close3 on the map UI, plays the frame-in animation and adjusts the move and buggy
 * modes, then schedules setMessage. setMessage records the static messageNumber with an in-game
 * date in the saved record lists and hands messages to the Message component. setVisibleSelect
 * takes the same screen steps but shows a choice directly, and setMainStory lets other scripts
 * queue a story only once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetStory : MonoBehaviour
{

    /// <summary>
    /// Its Animator gets the "frameIn" trigger each time dispStory or setVisibleSelect runs, so it
    /// must be assigned before Start.
    /// </summary>
    public GameObject storyObi;
    private Animator obiAni;

    /// <summary>
    /// Lines waiting to be shown; setMessage passes whatever this holds when it runs, so the last
    /// assignment before the delayed call wins.
    /// </summary>
    private string[] messages;

    /// <summary>
    /// Static and set outside this class; setMessage records it in the saved record list and uses
    /// it to decide whether messages are shown.
    /// </summary>
    public static int messageNumber = 0;

    // Start is called before the first frame update
    void Start()
    {
        obiAni = storyObi.GetComponent<Animator>();

        // checkStory reads an unsaved story key as false, so each block below fires only until
        // that key is saved as true.
        if (!checkStory(STORYKEY.openingAfter))
        {
            messages = GetComponent<MessageList>().getMessageList(1);

            Invoke("dispStory", 1f);

            Message.skey = STORYKEY.openingAfter;
        }

        // Start's blocks are independent: when several fire, each schedules its own dispStory, but
        // messages and Message.skey keep only the last block's values.
        var nowscene = SceneManager.GetActiveScene().name;
        // Story lists 11, 12 and 13 are each tied to a pair of scene names; any other scene skips
        // this chain.
        if (nowscene == "main_d1" || nowscene == "main_a7")
        {
            if (!checkStory(STORYKEY.firstColdArea))
            {
                messages = GetComponent<MessageList>().getMessageList(11);

                Invoke("dispStory", 1f);

                Message.skey = STORYKEY.firstColdArea;
            }
        }
        else if (nowscene == "main_b4" || nowscene == "main_c5")
        {
            if (!checkStory(STORYKEY.firstHotArea))
            {
                messages = GetComponent<MessageList>().getMessageList(12);

                Invoke("dispStory", 1f);

                Message.skey = STORYKEY.firstHotArea;
            }
        }
        else if (nowscene == "main_a6" || nowscene == "main_d3")
        {
            if (!checkStory(STORYKEY.firstIsekiArea))
            {
                messages = GetComponent<MessageList>().getMessageList(13);

                Invoke("dispStory", 1f);

                Message.skey = STORYKEY.firstIsekiArea;
            }
        }

        // When 13 is in the saved goal-cleared list the first-body story is skipped; the
        // second-body check below does not look at this flag.
        bool goalclearflag = false;
        //ゲームクリア後はスルー
        List<int> glist = SaveData.GetList<int>(KeyHelper.getKey(KEY.goalclearedlist), new List<int>());

        foreach (int gno in glist)
        {
            if(gno == 13)
            {
                goalclearflag = true;
                break;
            }
        }

        if (!goalclearflag && !checkStory(STORYKEY.firstItai))
        {
            //最初の死体のストーリー
            List<string> blist = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist), new List<string>());

            // The loop has no break, so when both entries are saved the later one in the list
            // decides between lists 2 and 27, and dispStory is scheduled twice.
            foreach (string bno in blist)
            {
                if (bno == "shitai,main_a9")
                {
                    messages = GetComponent<MessageList>().getMessageList(2);

                    Invoke("dispStory", 1f);

                    Message.skey = STORYKEY.firstItai;

                }
                else if (bno == "shitai,main_d10")
                {
                    messages = GetComponent<MessageList>().getMessageList(27);

                    Invoke("dispStory", 1f);

                    Message.skey = STORYKEY.firstItai;

                }
            }
        }


        //2つ目の死体を発見
        if (!checkStory(STORYKEY.secondItai))
        {
            List<string> list = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist), new List<string>());

            // With both entries present once each, cnt is 2, so list 28 is queued with
            // Message.selectflag set.
            int cnt = 0;
            foreach (string no in list)
            {
                if (no == "shitai,main_a9")
                {
                    cnt++;
                }
                else if (no == "shitai,main_d10")
                {
                    cnt++;
                }

                
            }

            if (cnt >= 2)
            {
                Message.selectflag = true;

                messages = GetComponent<MessageList>().getMessageList(28);

                Invoke("dispStory", 1f);

                Message.skey = STORYKEY.secondItai;
            }
        }


        //2つ目の死体のセレクト
        if (checkStory(STORYKEY.secondItai) && !checkStory(STORYKEY.secondItaiSelect))
        {
            // The 0.8 s delay lets setVisibleSelect run before any story queued above with a 1 s
            // delay.
            Message.skey = STORYKEY.secondItai;
            Invoke("setVisibleSelect",0.8f);
        }
        //地図作成のセレクト
        // While the second-body choice above is pending, this one waits for a later scene.
        else if (checkStory(STORYKEY.mapComp) && !checkStory(STORYKEY.mapcompSelect))
        {
            Message.skey = STORYKEY.mapComp;
            Invoke("setVisibleSelect", 0.8f);
        }


        // Needs 20 or 21 in the saved record list; then list 20 is used when item 19 has stock
        // above zero, and list 21 otherwise.
        if (!checkStory(STORYKEY.itaiGiveNoppo))
        {
            //記録媒体を持っていたら
            bool hasKiroku = false;
            List<int> inlist = SaveData.GetList<int>(KeyHelper.getKey(KEY.kirokulist), new List<int>());
            foreach (int no in inlist)
            {
                if(no == 20 || no == 21)
                {
                    hasKiroku = true;
                    break;
                }
            }

            if (hasKiroku)
            {
                //プレゼント贈与可能
                bool nopposflag = false;
                foreach (itemdata item in itemlist.item)
                {
                    if (item.id == 19 && item.Istock > 0)
                    {
                        nopposflag = true;
                        break;
                    }
                }

                //ノッポのパソコンがなかったら
                GameObject canvas = GameObject.Find("MessageCanvas");
                if (!nopposflag)
                {
                    messages = canvas.GetComponent<MessageList>().getMessageList(21);
                }
                else
                {
                    //ノッポのパソコンがあったら
                    messages = canvas.GetComponent<MessageList>().getMessageList(20);
                }

                Message.skey = STORYKEY.itaiGiveNoppo;
                Invoke("dispStory", 1f);
            }
        }



    }

    // Update is called once per frame
    void Update()
    {
        // Pressing S replays message list 1 with skey openingAfter without checking its saved
        // flag.
        if (Input.GetKeyDown(KeyCode.S))
        {
            messages = GetComponent<MessageList>().getMessageList(1);

            Invoke("dispStory", 1f);

            Message.skey = STORYKEY.openingAfter;

        }
    }

    /// <summary>
    /// Prepares the screen like dispStory but hands the choice text straight to Message, so nothing
    /// is added to the saved record lists.
    /// </summary>
    private void setVisibleSelect()
    {
        itembtn item = GameObject.Find("MainCanvas").GetComponent<itembtn>();
        if (item)
        {
            if (item.itemwin.activeSelf)
            {
                item.close();
            }
        }

        mapui mapwin = GameObject.Find("CanvasMAP").GetComponent<mapui>();
        if (mapwin)
        {
            mapwin.close3();
        }

        obiAni.SetTrigger("frameIn");

        GameObject buggyo = GameObject.Find("buggy");
        // When movemode is 跨ぎ the buggy is set to 居ない; otherwise movemode becomes 画面遷移 unless it
        // is 停止, which is left as it is.
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            buggyo.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
        }
        else if (move.movemode != (int)MOVEMODE.停止)
        {
            move.movemode = (int)MOVEMODE.画面遷移;
        }


        // Only skey values secondItai and mapComp produce a message here; any other value just
        // runs the screen steps above.
        if (Message.skey == STORYKEY.secondItai)
        {
            //メッセージのセットアップ
            Message.selectflag = true;

            string[] mes = GetComponent<MessageList>().getMessageList(28);
            transform.GetComponent<Message>().setMessage(mes, null);
        }else if(Message.skey == STORYKEY.mapComp)
        {
            Message.selectflag = true;

            string[] mes = GetComponent<MessageList>().getMessageList(7);
            transform.GetComponent<Message>().setMessage(mes, null);
        }
    }

    //ストーリー表示
    public void setMainStory(STORYKEY key,string[] mes)
    {

        if (!checkStory(key))
        {
            messages = mes;

            Invoke("dispStory", 0.5f);
        }

    }


    private bool checkStory(STORYKEY key)
    {

        return SaveData.GetBool(StoryKeyHelper.getKey(key),false);

    }

    /// <summary>
    /// The message is set 0.3 s after these screen steps, so a story queued with a 1 s delay
    /// appears about 1.3 s after Start.
    /// </summary>
    void dispStory()
    {
        itembtn item = GameObject.Find("MainCanvas").GetComponent<itembtn>();
        if (item)
        {
            if (item.itemwin.activeSelf)
            {
                item.close();
            }
        }

        mapui mapwin = GameObject.Find("CanvasMAP").GetComponent<mapui>();
        if (mapwin)
        {
            mapwin.close3();
        }

        obiAni.SetTrigger("frameIn");

        GameObject buggyo = GameObject.Find("buggy");
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            buggyo.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
        }
        else if (move.movemode != (int)MOVEMODE.停止)
        {
            move.movemode = (int)MOVEMODE.画面遷移;
        }

        Invoke("setMessage", 0.3f);
    }

    public void setMessage()
    {

        // Each messageNumber is recorded once, and each new record also appends one date string to
        // each of the two time lists, so the three lists grow together.
        List<int> nolist = SaveData.GetList<int>(KeyHelper.getKey(KEY.kirokulist), new List<int>());

        bool notRecorded = true;

        foreach (int no in nolist)
        {
            if (no == messageNumber)
            {
                notRecorded = false;
                break;
            }
        }

        if (notRecorded)
        {
            //現在時刻から2091/2/24までを求める
            List<string> timelist = SaveData.GetList<string>(KeyHelper.getKey(KEY.kirokuTimeList), new List<string>());
            List<string> timelistEn = SaveData.GetList<string>(KeyHelper.getKey(KEY.kirokuTimeListEn), new List<string>());

            string startdatestr = SaveData.GetString(KeyHelper.getKey(KEY.startTime),string.Empty);
            // InvariantCulture keeps '/' as the separator, which the Split('/') calls below rely
            // on.
            string d = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);

            // The first recorded message saves today as the start date, so its elapsed time is
            // zero days and its entry is SystemScript.starttime itself.
            if(startdatestr.Length == 0)
            {
                SaveData.SetString(KeyHelper.getKey(KEY.startTime),d);
                startdatestr = d;
            }

            string[] startsplit = startdatestr.Split('/');
            DateTime datestart = new DateTime(int.Parse(startsplit[0]), int.Parse(startsplit[1]), int.Parse(startsplit[2]));

            string[] nowsplit = d.Split('/');
            DateTime datenow = new DateTime(int.Parse(nowsplit[0]), int.Parse(nowsplit[1]), int.Parse(nowsplit[2]));

            //結果を出して足して、記録させる
            TimeSpan ts = datenow - datestart;

            DateTime dd = SystemScript.starttime.AddDays(ts.TotalDays);
            // Neither format pads with zeros, so month 2 gives "2"; the second list uses
            // month/day/year order.
            timelist.Add(dd.Year + "/" + dd.Month + "/" + dd.Day);
            timelistEn.Add(dd.Month + "/" + dd.Day + "/" + dd.Year);

            nolist.Add(messageNumber);
            SaveData.SetList<int>(KeyHelper.getKey(KEY.kirokulist), nolist);
            SaveData.SetList<string>(KeyHelper.getKey(KEY.kirokuTimeList), timelist);
            SaveData.SetList<string>(KeyHelper.getKey(KEY.kirokuTimeListEn), timelistEn);

            SaveData.Save();
        }


        // Numbers 5, 6, 8 and 9 are still recorded above, but their messages are not passed to
        // Message.
        if (messageNumber != 5 && messageNumber != 6 && messageNumber != 8 && messageNumber != 9)
        {
            transform.GetComponent<Message>().setMessage(messages, null);
        }

    }

}
