/*
 * Runs an in-game terminal UI with three parts: a log panel that grows and then fades in to show
 * diary pages, a self panel with a tinted overlay, and a reward window for goals. Update animates
 * both panels every frame toward open or shut, following flags that the button handlers flip. The
 * close handlers act only once a panel has reached full height. Opening either panel switches the
 * movement mode, and a normal close switches it back; closing the log panel also starts a story
 * event chosen by whether a particular item is in stock. Start builds the static goal table;
 * dispRewardWindow looks up a goal, stores its id and decides which delivery buttons fit the bag
 * limits; the send handlers then credit items, record the goal as rewarded in SaveData and refresh
 * the self window's goal list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class tanmatu : MonoBehaviour
{
    /// <summary>
    /// Goal table, searched by id in dispRewardWindow and the two send handlers. It is static, so
    /// it is shared by every instance, and each Start replaces it with a new list.
    /// </summary>
    public static List<goaldata> goalList = new List<goaldata>();
    /// <summary>
    /// Height change per frame for both panels. The clamps in Update make the heights land exactly
    /// on 0, 800 and 522 even when this step does not divide them, and the exact equality tests
    /// elsewhere depend on that.
    /// </summary>
    public float ch = 10f;
    /// <summary>
    /// Target state of the log panel: true grows it toward 800 and false shrinks it to 0. Only
    /// text, close and GameOverClose change it.
    /// </summary>
    bool flag = false;
    /// <summary>
    /// Target state of the self panel, toward 522 or 0. Only self, selfClose and GameOverSelfClose
    /// change it.
    /// </summary>
    bool selfflag = false;
    /// <summary>
    /// Log panel size kept here and written to obj every frame. A height of exactly 800 is what
    /// close and text treat as fully open.
    /// </summary>
    Vector2 size;
    Vector2 selfsize;
    public GameObject obj;
    public GameObject back;
    public GameObject selfobj;
    public GameObject selfobj2;
    public GameObject selfobj3;
    public Text t1;
    public Text t2;
    public GameObject btn;
    GameObject menubtn;
    GameObject chestbtn;
    GameObject bagbtn;
    /// <summary>
    /// Alpha used for the log texts and the btn1/btn2 images. It is set to 0 on each open and
    /// close, and raised in Update only while the panel is at full height.
    /// </summary>
    public float c;
    public float selfc;
    public GameObject btn1;
    public GameObject btn2;
    GameObject buggy;
    /// <summary>
    /// Log number last passed to text, 0 until then. It picks the pages in next and backBtn, and
    /// the item and messages in close.
    /// </summary>
    int kind;
    /// <summary>
    /// Goal shown in the reward window. dispRewardWindow sets it and the send handlers read it;
    /// rewardWindowClose leaves it as it is.
    /// </summary>
    int goalid;
    /// <summary>
    /// Set by the game-over closers. It makes the next normal close skip restoring the movement
    /// mode, and that close (or opening a log or the self panel) clears it again.
    /// </summary>
    bool _gameoverflag;
    /// <summary>
    /// Static, so shared across instances. Each of the three reward-window closers clears it.
    /// </summary>
    public static bool rewardwindowflag = false;
    public static bool tutorialwindowflag = false;

    public GameObject rewardWindow;

    void Awake()
    {
        // Cached for close and selfClose. GameObject.Find returns only active objects, so the
        // buggy must be active when Awake runs.
        buggy = GameObject.Find("buggy");
    }

    // Use this for initialization
    void Start()
    {
        // Both panels start from their editor sizes. Because both flags start false, Update
        // shrinks them to 0 over the first frames.
        size = obj.GetComponent<RectTransform>().sizeDelta;
        selfsize = selfobj.GetComponent<RectTransform>().sizeDelta;
        menubtn = GameObject.Find("menubtn");

        // Both branches build 24 goals with ids 1 to 24 in the same order and the same numeric
        // arguments, and differ only in text. A lookup by id therefore gives the same rewards in
        // either language.
        if (SystemScript.language == LANGUAGE.jp)
        {
            // A new list replaces the static one, so a reference to the old list taken before
            // Start no longer sees the current table.
            goalList = new List<goaldata>() {
                    new goaldata(1,"バッテリーを強化しよう1","バッテリーをLv2にしよう",1,6,20,-1,0),
                    new goaldata(2,"バッテリーを強化しよう2","バッテリーをLv4にしよう",1,6,20,-1,0),
                    new goaldata(3,"バッテリーを強化しよう3","バッテリーをLvMAXにしよう",1,3,10,-1,0),
                    new goaldata(4,"ライフを強化しよう1","ライフをLv2にしよう",1,7,10,-1,0),
                    new goaldata(5,"ライフを強化しよう2","ライフをLv4にしよう",1,7,20,-1,0),
                    new goaldata(6,"ライフを強化しよう3","ライフをLvMAXにしよう",1,8,10,-1,0),
                    new goaldata(7,"ナイフを強化しよう1","ナイフをLv2にしよう",1,17,15,-1,0),
                    new goaldata(8,"ナイフを強化しよう2","ナイフをLvMAXにしよう",2,14,5,7,10),
                    new goaldata(9,"敵を倒そう1","敵を5体倒そう|倒した数：",1,5,10,-1,0),
                    new goaldata(10,"敵を倒そう2","敵を10体倒そう|倒した数：",1,13,3,-1,0),
                    new goaldata(11,"敵を倒そう3","敵を20体倒そう|倒した数：",1,14,3,-1,0),
                    new goaldata(12,"敵を倒そう4","敵を50体倒そう|倒した数：",1,8,10,-1,0),
                    new goaldata(13,"仲間の安否を確認しよう1","仲間を1人見つけよう",1,8,5,-1,0),
                    new goaldata(14,"仲間の安否を確認しよう2","他の仲間を見つけよう",1,8,5,-1,0),
                    new goaldata(15,"アイテムを全種類加工しよう","|加工した種類：",1,4,10,-1,0),
                    new goaldata(16,"全てのワープポイントを解放しよう","|ワープポイントの解放：",2,14,3,13,3),
                    new goaldata(17,"地図を埋めていこう1","完成率を10%にしよう|現在の完成率：",1,5,10,-1,0),
                    new goaldata(18,"地図を埋めていこう2","完成率を30%にしよう|現在の完成率：",1,4,10,-1,0),
                    new goaldata(19,"地図を埋めていこう3","完成率を50%にしよう|現在の完成率：",1,3,10,-1,0),
                    new goaldata(20,"地図を埋めていこう4","完成率を100%にしよう|現在の完成率：",0,-1,0,-1,0),
                    new goaldata(21,"遺跡を調査しよう","",2,14,3,13,3),
                    new goaldata(22,"長細い生命体を調査しよう1","",1,17,10,-1,0),
                    new goaldata(23,"長細い生命体を調査しよう2","長細い生命体を撃退しよう",1,8,10,-1,0),
                    new goaldata(24,"仲間のバギーを見つけよう","",1,2,3,-1,0)
                };
        }
        else
        {
            goalList = new List<goaldata>() {
                    new goaldata(1,"Try raise power the battery[1]","Try raise power the battery level 2",1,6,20,-1,0),
                    new goaldata(2,"Try raise power the battery[2]","Try raise power the battery level 4",1,6,20,-1,0),
                    new goaldata(3,"Try raise power the battery[3]","Try raise power the battery level max",1,3,10,-1,0),
                    new goaldata(4,"Try raise power the life[1]","Try raise power the life level 2",1,7,10,-1,0),
                    new goaldata(5,"Try raise power the life[2]","Try raise power the life level 4",1,7,20,-1,0),
                    new goaldata(6,"Try raise power the life[3]","Try raise power the life level max",1,8,10,-1,0),
                    new goaldata(7,"Try raise power the knife[1]","Try raise power the knife level 2",1,17,15,-1,0),
                    new goaldata(8,"Try raise power the knife[2]","Try raise power the knife level max",2,14,5,7,10),
                    new goaldata(9,"Topple the enemy[1]","Topple the enemy 5 bodies|Count：",1,5,10,-1,0),
                    new goaldata(10,"Topple the enemy[2]","Topple the enemy 10 bodies|Count：",1,13,3,-1,0),
                    new goaldata(11,"Topple the enemy[3]","Topple the enemy 20 bodies|Count：",1,14,3,-1,0),
                    new goaldata(12,"Topple the enemy[4]","Topple the enemy 50 bodies|Count：",1,8,10,-1,0),
                    new goaldata(13,"Try confirm member safety[1]","Try find the member.",1,8,5,-1,0),
                    new goaldata(14,"Try confirm member safety[2]","Try find the member.",1,8,5,-1,0),
                    new goaldata(15,"Try process all items","|Count：",1,4,10,-1,0),
                    new goaldata(16,"Try unlock all teleport points.","|Count：",2,14,3,13,3),
                    new goaldata(17,"Try create a map[1]","Try create the map 10%|Percent：",1,5,10,-1,0),
                    new goaldata(18,"Try create a map[2]","Try create the map 30%|Percent：",1,4,10,-1,0),
                    new goaldata(19,"Try create a map[3]","Try create the map 50%|Percent：",1,3,10,-1,0),
                    new goaldata(20,"Try create a map[4]","Try create the map 100%|Percent：",0,-1,0,-1,0),
                    new goaldata(21,"Try investigate the ruins","",2,14,3,13,3),
                    new goaldata(22,"Analyze elongated creature[1]","",1,17,10,-1,0),
                    new goaldata(23,"Analyze elongated creature[2]","Try repel the creature",1,8,10,-1,0),
                    new goaldata(24,"Try to find member's buggy","",1,2,3,-1,0)
                };
        }
    }

    // Update is called once per frame
    void Update()
    {
        //デバッグ
        if (Input.GetKeyDown(KeyCode.F7))
        {
            // Each key acts like pressing that log's button, so a second press while the panel is
            // fully open closes it. text(2) sets no page, so the panel shows whatever t1 and t2
            // last held.
            text(1);
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            text(2);
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            text(3);
        }

        // Shrinking: the panel loses ch per frame and is clamped at 0, so it never goes negative.
        if (flag == false)
        {
            if (size.y > 0f)
            {
                size.y -= ch;
                if (size.y < 0f)
                {
                    size.y = 0f;
                }
            }
            // back is hidden only when the height reaches exactly 0, so it stays visible during
            // the shrink animation.
            if (size.y == 0f && back.activeSelf == true)
            {
                back.SetActive(false);
            }
        }
        else if (size.y < 800f)
        {
            // Growing, clamped at 800. For example, with ch = 10 a panel at 0 needs 80 frames to
            // open.
            size.y += ch;
            if (size.y > 800f)
            {
                size.y = 800f;
            }
        }
        // Fade-in at full height. c gains 0.02 per frame, so from 0 it takes about 50 more frames
        // to reach 1. The texts and btn are activated on every such frame, and close hides them
        // again.
        if (size.y == 800f)
        {
            if (c < 1f)
            {
                c += 0.02f;
            }
            t1.gameObject.SetActive(true);
            t2.gameObject.SetActive(true);
            btn.SetActive(true);

            t1.color = new Color(1f, 1f, 1f, c);
            t2.color = new Color(1f, 1f, 1f, c);
            // Both button images get the alpha, including the inactive one. After a page switch
            // the button that appears shows the same alpha as the text.
            btn1.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);
            btn2.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);
        }

        // Applied every frame, including frames where nothing changed.
        obj.GetComponent<RectTransform>().sizeDelta = size;


        //メッセージ
        if (selfflag == false)
        {
            // Same shrink logic as the log panel, for the self panel.
            if (selfsize.y > 0f)
            {
                selfsize.y -= ch;
                if (selfsize.y < 0f)
                {
                    selfsize.y = 0f;
                }
            }
            // The overlay is deactivated only at a height of exactly 0. self activates it again.
            if (selfsize.y == 0f && selfobj3.activeSelf == true)
            {
                selfobj3.SetActive(false);
            }
        }
        else if (selfsize.y < 522f)
        {
            selfsize.y += ch;
            if (selfsize.y > 522f)
            {
                selfsize.y = 522f;
            }
        }
        // Once fully open, the overlay gets a fixed black tint at alpha 0.588. Until then it stays
        // transparent, as self set it.
        if (selfsize.y == 522f)
        {
            if (selfc < 1f)
            {
                selfc += 0.02f;
            }
            selfobj2.gameObject.SetActive(true);

            selfobj3.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.588f);
        }

        selfobj.GetComponent<RectTransform>().sizeDelta = selfsize;
    }

    public void close()
    {
        // The sound plays on every call, even when the panel is not fully open and nothing else
        // happens.
        setSE.SE(2);
        // Presses while the panel is still growing or shrinking are ignored.
        if (size.y == 800f)
        {
            flag = false;
            // The collider is turned off while the panel is closed; text turns it on again when
            // opening.
            obj.GetComponent<BoxCollider2D>().enabled = false;
            t1.gameObject.SetActive(false);
            t2.gameObject.SetActive(false);
            btn.SetActive(false);
            c = .0f;

            t1.color = new Color(1f, 1f, 1f, c);
            t2.color = new Color(1f, 1f, 1f, c);
            btn1.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);
            btn2.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);

            // Undoes the mode switch made by text: buggy mode 2 when movemode is 跨ぎ, otherwise
            // movemode goes back to 通常.
            if (_gameoverflag == false)
            {
                if (move.movemode == (int)MOVEMODE.跨ぎ)
                {
                    buggy.GetComponent<buggy>().mode = 2;
                }
                else
                {
                    move.movemode = (int)MOVEMODE.通常;
                }
            }
            else
            {
                _gameoverflag = false;
            }


            // Logs 1 and 2 check item 20 and logs 3 and 4 check item 19; an Istock above 0 counts
            // as held. Any other kind, such as 0, matches no item and takes the no-item branch.
            bool hasItem = false;
            foreach (itemdata it in itemlist.item)
            {
                if ((kind == 1 || kind == 2) && it.id == 20)
                {
                    if (it.Istock > 0)
                    {
                        hasItem = true;
                        break;
                    }
                }
                else if ((kind == 3 || kind == 4) && it.id == 19)
                {
                    if (it.Istock > 0)
                    {
                        hasItem = true;
                        break;
                    }
                }
            }
            // No item: message list 27 is used (list 2 for logs 3 and 4), the story key is
            // firstItai, and that key is saved as true.
            if (hasItem == false)
            {
                GameObject messageCanvas = GameObject.Find("MessageCanvas");
                string[] s = messageCanvas.GetComponent<MessageList>().getMessageList(27);
                if (kind == 3 || kind == 4)
                {
                    s = messageCanvas.GetComponent<MessageList>().getMessageList(2);
                }
                // skey is assigned first because the SetBool below builds its key from
                // Message.skey.
                Message.skey = STORYKEY.firstItai;
                messageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.firstItai, s);
                SaveData.SetBool(StoryKeyHelper.getKey(Message.skey), true);
                SaveData.Save();
            }
            else
            {
                // Item held: message list 4 is used (list 3 for logs 3 and 4), with the story key
                // secondItai.
                GameObject messageCanvas = GameObject.Find("MessageCanvas");
                string[] s = messageCanvas.GetComponent<MessageList>().getMessageList(4);
                if (kind == 3 || kind == 4)
                {
                    s = messageCanvas.GetComponent<MessageList>().getMessageList(3);
                }
                // This read happens before the SetBool below writes true, so selectflag is raised
                // only the first time secondItai is saved. Reversing the two steps would never
                // raise it.
                if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.secondItai), false)) Message.selectflag = true;
                Message.skey = STORYKEY.secondItai;
                messageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.secondItai, s);
                SaveData.SetBool(StoryKeyHelper.getKey(Message.skey), true);
                SaveData.Save();
            }
        }
    }

    /// <summary>
    /// Works at any stage of the animation, with no sound, no movement restore and no story event;
    /// Update then shrinks the panel.
    /// </summary>
    public void GameOverClose()
    {
        flag = false;
        _gameoverflag = true;
        obj.GetComponent<BoxCollider2D>().enabled = false;
        t1.gameObject.SetActive(false);
        t2.gameObject.SetActive(false);
        btn.SetActive(false);
        c = .0f;

        t1.color = new Color(1f, 1f, 1f, c);
        t2.color = new Color(1f, 1f, 1f, c);
        btn1.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);
        btn2.GetComponent<Image>().color = new Color(1f, 1f, 1f, c);
    }
    public void text(int no)
    {
        setSE.SE(9);
        kind = no;

        // weapontab must be active here, because the lookup result is used without a check.
        GameObject.Find("weapontab").GetComponent<weapontab>().tabclose();
        // Find sees the menu only while it is active. Moving menubtn to the first sibling draws it
        // beneath the other UI under the same parent.
        if (GameObject.Find("menu"))
        {
            GameObject.Find("menu").SetActive(false);
            GameObject.Find("menubtn").transform.SetAsFirstSibling();
        }
        back.SetActive(true);
        // This local lookup shadows the buggy field cached in Awake.
        GameObject buggy = GameObject.Find("buggy");
        // 跨ぎ sets the buggy to 居ない, 停止 is left as it is, and every other mode becomes 画面遷移.
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
        }
        else if (move.movemode != (int)MOVEMODE.停止)
        {
            move.movemode = (int)MOVEMODE.画面遷移;
        }
        // Resetting the alpha here makes a newly shown page fade in from transparent once the
        // panel is at full height.
        c = .0f;

        t1.color = new Color(1f, 1f, 1f, c);
        t2.color = new Color(1f, 1f, 1f, c);

        // Logs 1 and 3 open on their first page with btn1 hidden and btn2 shown. Any other number
        // leaves the texts and both buttons as they were.
        if (no == 1)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/21 デニス・ブリンクマン";
                t2.text = "この星はおかしい。\n気味が悪い生命体がうようよしている。\nリーダーがヤツらにやられてしまった。リーダーを背負って拠点に戻ってる途中、細長いヤツに遭遇した。\n急に、めまいや呼吸困難が起き、怖くなってリーダーを置いて逃げてしまった。\nヤツは死体を執拗に眺め、こちらに興味はなくなっていた。\nなんとか逃げられたが、俺は最低なやつだ・・・。\n早く戻って皆と合流しなければ。この星は危険すぎる。";
            }
            else
            {
                t1.text = "02/21/2091 Dennis Brinkmann";
                t2.text = "This is eerie planet, creepy monster inhabit.\nOur leader was killed in them.\nWhile i was returning to the spaceship base with him bodies, I saw elongated creature.\nSuddenly, i  happened dizziness and difficulty in breathing and ran away, left leader behind there.\nCreature was relentlessly looking at the leader's body. it was no longer interested in me.\nI was able to escaped somehow, but i'm bloody scum....\nI must return to the spaceship base and early merge everyone. This planet is too dangerous.";
            }
            btn1.SetActive(false);
            btn2.SetActive(true);
        }
        else if (no == 3)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/21 キール・ダニーロヴィチ・ヴァロフ";
                t2.text = "この星には、謎の生命体がたくさんいる。\n遺跡も見つけたが、この星の生命体が作ったものなのか？\n中には、おぞましく大きな”何か”がいた。\nこちらに気づくと、まるで私を食べるかのように追いかけてきたが、何とか逃げ切ることができた。\nしかし、あの怪物の後ろに、多くの資源があるのが見えた。\nせっかく奥まで来たのに、調査の成果なしで戻るわけにはいかない。どうにかしてあの怪物を倒せないだろうか。";
            }
            else
            {
                t1.text = "02/21/2091 Kir - Daniilovich - Valov";
                t2.text = "This planet, there are the mystery monster.\nI also found ruins. was it made by the planet monster?\nRuins depth lived horrifying big \"something\".\nWhen it notice to me, chased as if to eat me, but i was able to outrun somehow.\nHowever, in the back of that monster, there was a lot of resources.\nI can't afford to return to the spaceship base, because not make result of Investigation. How to topple the big monster ?";
            }
            btn1.SetActive(false);
            btn2.SetActive(true);
        }

        // A press while the panel is shut or closing opens it; fully open, it closes it. A press
        // while the panel is opening changes the text only.
        if (flag == false)
        {
            flag = true;
            _gameoverflag = false;
            obj.GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (size.y == 800)
        {
            close();
        }
    }

    /// <summary>
    /// Shows the second page for logs 1 and 3 and swaps the buttons (btn1 shown, btn2 hidden). c is
    /// not reset, so the text keeps its current alpha. For other kinds only the sound plays.
    /// </summary>
    public void next()
    {
        setSE.SE(30);
        if (kind == 1)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/21 デニス・ブリンクマン";
                t2.text = "あぁ、ここはすごく寒い・・・。";
            }
            else
            {
                t1.text = "02/21/2091 Dennis Brinkmann";
                t2.text = "Ah, there is very cold here....";
            }
            btn1.SetActive(true);
            btn2.SetActive(false);
        }
        else if (kind == 3)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/22 キール・ダニーロヴィチ・ヴァロフ";
                t2.text = "他の生命体の死骸で気をひかせたり色々試したが、ある１つのことがわかった。\nどうやらあの怪物は「匂い」でこちらを判断しているらしい。\n他の生命体を倒したときに宇宙服にあいつらの血のようなものがついてしまったのだが、\nあの怪物に出会っても、追いかけてくることはなかった。\n倒すことは難しそうだが、これでいい成果が得られそうだ。";
            }
            else
            {
                t1.text = "02/22/2091 Kir - Daniilovich - Valov";
                t2.text = "I experimented as for creature's habit, use to variety monster's carcasses, \nThe result showed that monster seems to judge us in the \"smell\".\nActually, when monster's fluid spotted my space suit, big monster didn't running after me.\nIt's unlikely thing that defeat the big monster, but i will obtain a good result likely.";
            }
            btn1.SetActive(true);
            btn2.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the first page with the same strings and button states that text sets. For kinds
    /// other than 1 and 3 only the sound plays.
    /// </summary>
    public void backBtn()
    {
        setSE.SE(30);

        if (kind == 1)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/21 デニス・ブリンクマン";
                t2.text = "この星はおかしい。\n気味が悪い生命体がうようよしている。\nリーダーがヤツらにやられてしまった。リーダーを背負って拠点に戻ってる途中、細長いヤツに遭遇した。\n急に、めまいや呼吸困難が起き、怖くなってリーダーを置いて逃げてしまった。\nヤツは死体を執拗に眺め、こちらに興味はなくなっていた。\nなんとか逃げられたが、俺は最低なやつだ・・・。\n早く戻って皆と合流しなければ。この星は危険すぎる。";
            }
            else
            {
                t1.text = "02/21/2091 Dennis Brinkmann";
                t2.text = "This is eerie planet, creepy monster inhabit.\nOur leader was killed in them.\nWhile i was returning to the spaceship base with him bodies, I saw elongated creature.\nSuddenly, i  happened dizziness and difficulty in breathing and ran away, left leader behind there.\nCreature was relentlessly looking at the leader's body. it was no longer interested in me.\nI was able to escaped somehow, but i'm bloody scum....\nI must return to the spaceship base and early merge everyone. This planet is too dangerous.";
            }
            btn1.SetActive(false);
            btn2.SetActive(true);
        }
        else if (kind == 3)
        {
            if (SystemScript.language == LANGUAGE.jp)
            {
                t1.text = "2091/02/21 キール・ダニーロヴィチ・ヴァロフ";
                t2.text = "この星には、謎の生命体がたくさんいる。\n遺跡も見つけたが、この星の生命体が作ったものなのか？\n中には、おぞましく大きな”何か”がいた。\nこちらに気づくと、まるで私を食べるかのように追いかけてきたが、何とか逃げ切ることができた。\nしかし、あの怪物の後ろに、多くの資源があるのが見えた。\nせっかく奥まで来たのに、調査の成果なしで戻るわけにはいかない。どうにかしてあの怪物を倒せないだろうか。";
            }
            else
            {
                t1.text = "02/21/2091 Kir - Daniilovich - Valov";
                t2.text = "This planet, there are the mystery monster.\nI also found ruins. was it made by the planet monster?\nRuins depth lived horrifying big \"something\".\nWhen it notice to me, chased as if to eat me, but i was able to outrun somehow.\nHowever, in the back of that monster, there was a lot of resources.\nI can't afford to return to the spaceship base, because not make result of Investigation. How to topple the big monster ?";
            }
            btn1.SetActive(false);
            btn2.SetActive(true);
        }
    }

    /// <summary>
    /// Follows the same steps as text, but checks weapontab before using it and closes the big map
    /// through close3 while bigmapwin is active.
    /// </summary>
    public void self()
    {
        setSE.SE(9);
        if (GameObject.Find("weapontab"))
        {
            GameObject.Find("weapontab").GetComponent<weapontab>().tabclose();
        }
        if (GameObject.Find("menu"))
        {
            GameObject.Find("menu").SetActive(false);
            GameObject.Find("menubtn").transform.SetAsFirstSibling();
        }
        if (GameObject.Find("bigmapwin"))
        {
            GameObject.Find("CanvasMAP").GetComponent<mapui>().close3();
        }
        GameObject buggy = GameObject.Find("buggy");
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
        }
        else if (move.movemode != (int)MOVEMODE.停止)
        {
            move.movemode = (int)MOVEMODE.画面遷移;
        }
        // Reset on every press, whether the press opens, closes or does nothing else.
        selfc = .0f;
        if (selfflag == false)
        {
            // Init runs only on an open, shut or closing, before the panel starts growing.
            selfobj3.GetComponent<tanmatuSelf>().Init();
            selfflag = true;
            _gameoverflag = false;
            // The overlay is made active but transparent; Update applies its tint once the panel
            // reaches 522.
            selfobj3.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            selfobj3.SetActive(true);
        }
        else if (selfsize.y == 522f)
        {
            selfClose();
        }
    }
    /// <summary>
    /// Acts only at full height. After that, Update shrinks the panel and deactivates the overlay
    /// at 0.
    /// </summary>
    public void selfClose()
    {
        setSE.SE(2);
        if (selfsize.y == 522f)
        {
            selfflag = false;
            selfobj2.gameObject.SetActive(false);
            selfc = .0f;
            selfobj3.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            // Same movement restore as in close, skipped once after a game-over close.
            if (_gameoverflag == false)
            {
                if (move.movemode == (int)MOVEMODE.跨ぎ)
                {
                    buggy.GetComponent<buggy>().mode = 2;
                }
                else
                {
                    move.movemode = (int)MOVEMODE.通常;
                }
            }
            else
            {
                _gameoverflag = false;
            }
        }
    }

    /// <summary>
    /// Like GameOverClose: it runs at any stage of the animation, with no sound and no movement
    /// restore.
    /// </summary>
    public void GameOverSelfClose()
    {
        selfflag = false;
        _gameoverflag = true;
        selfobj2.gameObject.SetActive(false);
        selfc = .0f;
        selfobj3.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
    }

    // ゴール達成したら、優先でIDをリストに入れておく
    public void setGoalClearedList(int id)
    {
        // isNew is true while the id is not saved yet. Only a first clear is added, saved
        // and alerted, so repeat calls do nothing.
        bool isNew = true; ;
        // For example, with a saved list [3, 9], id 9 changes nothing, while id 12 saves [3, 9,
        // 12] and shows the alert for 12.
        List<int> clearedList = SaveData.GetList(KeyHelper.getKey(KEY.goalclearedlist), new List<int>());
        foreach (int goalClearedId in clearedList)
        {
            if (goalClearedId == id)
            {
                isNew = false;
                break;
            }
        }
        if (isNew == true)
        {
            clearedList.Add(id);
            SaveData.SetList(KeyHelper.getKey(KEY.goalclearedlist), clearedList);
            SaveData.Save();
            // GoalCanvas must be active for Find to return it.
            Goal goal = GameObject.Find("GoalCanvas").GetComponent<Goal>();
            goal.visibleAlert(id);
        }
    }

    // 報酬ウィンドウに報酬の情報が入ったウィンドウを表示
    public void dispRewardWindow(int id)
    {
        // Stored so that the send handlers deliver this goal's rewards.
        goalid = id;
        // The window's parts are found by name under waku, so renaming any of these children
        // breaks the lookups.
        Text rTitle = rewardWindow.transform.Find("waku").transform.Find("Text").GetComponent<Text>();
        if (SystemScript.language == LANGUAGE.jp)
        {
            rTitle.text = "報酬受取";
        }
        else
        {
            rTitle.text = "Get a reward";
        }
        Text gTitle = rewardWindow.transform.Find("waku").transform.Find("goalTitle").GetComponent<Text>();
        Text gRewardText = rewardWindow.transform.Find("waku").transform.Find("rewardText").GetComponent<Text>();
        chestbtn = rewardWindow.transform.Find("waku").transform.Find("sendChestBtn").gameObject;
        bagbtn = rewardWindow.transform.Find("waku").transform.Find("sendBagBtn").gameObject;
        bool isGear = false;
        // If no goal has this id, the title, reward text and buttons keep their previous values,
        // but the window is still shown.
        foreach (goaldata data in tanmatu.goalList)
        {
            if (data.id == id)
            {
                gTitle.text = data.title;
                // 報酬情報を取得
                int rkind = data.rewardkindnum;
                string r1Name = string.Empty, r2Name = string.Empty;
                // The reward text is rewritten on every pass, so it ends with whatever names were
                // found. A reward id with no matching item leaves its name empty, and an empty
                // item list leaves the old text in place.
                foreach (itemdata idata in itemlist.item)
                {
                    if (idata.id == data.reward1ID)
                    {
                        r1Name = idata.name;
                    }
                    if (rkind == 1)
                    {
                        if (SystemScript.language == LANGUAGE.jp)
                        {
                            gRewardText.text = "[報酬]\n" + r1Name + ":" + data.reward1num + "個";
                        }
                        else
                        {
                            gRewardText.text = "[Reward]\n" + r1Name + ":" + data.reward1num;
                        }
                        // Item 17 marks a gear reward. The chest handler also treats 17
                        // differently, crediting Istock instead of Sstock.
                        if (data.reward1ID == 17)
                        {
                            isGear = true;
                        }
                    }
                    else
                    {
                        // Any rewardkindnum other than 1, including 0, takes the two-line form.
                        if (idata.id == data.reward2ID)
                        {
                            r2Name = idata.name;
                        }
                        if (SystemScript.language == LANGUAGE.jp)
                        {
                            gRewardText.text = "[報酬]\n" + r1Name + ":" + data.reward1num + "個\n" + r2Name + ":" + data.reward2num + "個";
                        }
                        else
                        {
                            gRewardText.text = "[Reward]\n" + r1Name + ":" + data.reward1num + "\n" + r2Name + ":" + data.reward2num;
                        }
                    }

                }
                // 受け取り先選択可能系か判定
                // 重さ計算
                bool isSelectableBag = true;
                // nowWeight adds Istock × weight over every item in any category. nowinventoryNum
                // counts only items in the stock category that have Istock above 0.
                int nowWeight = 0, rewardweight = 0, nowinventoryNum = 0;
                foreach (itemdata idata in itemlist.item)
                {
                    nowWeight += idata.Istock * idata.weight;
                    if (idata.id == data.reward1ID)
                    {
                        rewardweight += idata.weight * data.reward1num;
                    }
                    if (idata.id == data.reward2ID)
                    {
                        rewardweight += idata.weight * data.reward2num;
                    }
                    if (idata.cate == (int)CATE.stock)
                    {
                        if (idata.Istock > 0)
                        {
                            nowinventoryNum += 1;
                        }
                    }
                }
                // Slot check. For example, with MAXInventory 10, 9 occupied slots and two reward
                // kinds, 11 exceeds 10, so the bag option is refused.
                if (mainstatus.MAXInventory < (nowinventoryNum + rkind))
                {
                    isSelectableBag = false;
                    //もしすでに存在するモノならできる様に
                    int heldRewardNum = 0;
                    // Counts reward items already in stock. If both are held in the example above,
                    // 2 equals rkind and the bag option is allowed again.
                    foreach (itemdata _idata in itemlist.item)
                    {
                        if (_idata.id == data.reward1ID || _idata.id == data.reward2ID)
                        {
                            if (_idata.Istock > 0)
                            {
                                heldRewardNum += 1;
                            }
                        }
                    }
                    if (heldRewardNum == rkind)
                    {
                        isSelectableBag = true;
                    }

                }
                // The weight check comes after the slot check and can refuse the bag on its own.
                // For example, with MAXWeight 100 and nowWeight 90, a reward of 5 items weighing 3
                // each gives 105, which is refused.
                if (mainstatus.MAXWeight < (nowWeight + rewardweight))
                {
                    isSelectableBag = false;
                }

                if (SystemScript.language == LANGUAGE.jp)
                {
                    bagbtn.transform.Find("Text").GetComponent<Text>().text = "BAGに入れる";
                    chestbtn.transform.Find("Text").GetComponent<Text>().text = "倉庫に送る";
                }
                else
                {
                    bagbtn.transform.Find("Text").GetComponent<Text>().text = "Add to BAG";
                    chestbtn.transform.Find("Text").GetComponent<Text>().text = "Add to CHEST";
                }
                bagbtn.SetActive(true);
                chestbtn.SetActive(true);
                // One button stretched to 459 replaces the pair. 203 is the width each button has
                // when both are shown, set again here as the send handlers do.
                if (isGear)
                {
                    // The gear case is tested first, so a gear reward offers only the bag even
                    // when the limits above refused it.
                    bagbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(459, bagbtn.GetComponent<RectTransform>().sizeDelta.y);
                    chestbtn.SetActive(false);
                }
                else if (isSelectableBag == false)
                {
                    // Only the chest is offered, stretched to the full width.
                    chestbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(459, chestbtn.GetComponent<RectTransform>().sizeDelta.y);
                    bagbtn.SetActive(false);
                }
                else
                {
                    chestbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, chestbtn.GetComponent<RectTransform>().sizeDelta.y);
                    bagbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, bagbtn.GetComponent<RectTransform>().sizeDelta.y);
                    bagbtn.SetActive(true);
                }
            }
        }
        // Shown in every case, including when no goal matched.
        rewardWindow.SetActive(true);
    }

    // 報酬を倉庫に送るボタンを押した時の挙動
    public void sendRewardToChestBtn()
    {
        setSE.SE(0);
        // ld is the same list that itemlist.item refers to, and it is saved after the loop.
        List<itemdata> ld = itemlist.item;
        foreach (goaldata data in goalList)
        {
            if (data.id == goalid)
            {
                if (data.rewardkindnum == 1)
                {
                    // Each item matching reward1ID gains the amount, in Istock for id 17 and in
                    // Sstock for any other id.
                    for (int i = 0; i != ld.Count; ++i)
                    {
                        if (ld[i].id == data.reward1ID)
                        {
                            // Writing temp back into ld[i] makes the change stick whether itemdata
                            // is a value type or a reference type.
                            itemdata temp = ld[i];
                            if (data.reward1ID == 17)
                            {
                                temp.Istock += data.reward1num;
                            }
                            else
                            {
                                temp.Sstock += data.reward1num;
                            }

                            ld[i] = temp;
                            itemlist.item = ld;
                        }
                    }
                }
                else
                {

                    // Each item is tested against both reward ids, so an item matching both
                    // receives both amounts.
                    for (int i = 0; i != ld.Count; ++i)
                    {
                        if (ld[i].id == data.reward1ID)
                        {
                            itemdata temp = ld[i];
                            if (data.reward1ID == 17)
                            {
                                temp.Istock += data.reward1num;
                            }
                            else
                            {
                                temp.Sstock += data.reward1num;
                            }
                            ld[i] = temp;
                            itemlist.item = ld;
                        }
                        if (ld[i].id == data.reward2ID)
                        {
                            itemdata temp = ld[i];
                            if (data.reward2ID == 17)
                            {
                                temp.Istock += data.reward2num;
                            }
                            else
                            {
                                temp.Sstock += data.reward2num;
                            }
                            ld[i] = temp;
                            itemlist.item = ld;
                        }
                    }
                }
            }
        }
        // A goalid that matches no goal adds nothing here, but it is still recorded as received
        // below.
        SaveData.SetList(KeyHelper.getKey(KEY.itemlist), ld);
        bool notReceived = true;
        List<int> rewardGetList = SaveData.GetList(KeyHelper.getKey(KEY.rewardGetList), new List<int>());
        foreach (int getgoalid in rewardGetList)
        {
            if (getgoalid == goalid)
            {
                notReceived = false;
                break;
            }
        }
        // The id is added only once, so a repeated send does not duplicate it.
        if (notReceived == true)
        {
            rewardGetList.Add(goalid);
            SaveData.SetList(KeyHelper.getKey(KEY.rewardGetList), rewardGetList);
        }
        // Save is called on every chest send, because the item list was changed above.
        SaveData.Save();
        bagbtn.SetActive(true);
        bagbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, bagbtn.GetComponent<RectTransform>().sizeDelta.y);
        chestbtn.SetActive(true);
        chestbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, chestbtn.GetComponent<RectTransform>().sizeDelta.y);
        // Refreshes the goal list of the selfwindow child so the new reward state shows there.
        transform.Find("selfwindow").GetComponent<tanmatuSelf>().goalInit();
        rewardWindow.SetActive(false);
        rewardwindowflag = false;
    }

    // 報酬をBAGに入れるボタンを押した時の挙動
    public void sendRewardToBagBtn()
    {
        setSE.SE(0);
        foreach (goaldata data in goalList)
        {
            if (data.id == goalid)
            {
                if (data.rewardkindnum == 1)
                {
                    // The loop runs over an array copy, so any change itemupdate makes to
                    // itemlist.item cannot disturb the enumeration.
                    foreach (itemdata i in itemlist.item.ToArray())
                    {
                        if (i.id == data.reward1ID)
                        {
                            Inventory.itemupdate(i, 0, new int[] { data.reward1num });
                        }
                    }
                }
                else
                {

                    foreach (itemdata i in itemlist.item.ToArray())
                    {
                        if (i.id == data.reward1ID)
                        {
                            Inventory.itemupdate(i, 0, new int[] { data.reward1num });
                        }
                        if (i.id == data.reward2ID)
                        {
                            Inventory.itemupdate(i, 0, new int[] { data.reward2num });
                        }
                    }
                }
            }
        }
        // Restores the default pair of buttons at 203 width for the next reward.
        bagbtn.SetActive(true);
        bagbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, bagbtn.GetComponent<RectTransform>().sizeDelta.y);
        chestbtn.SetActive(true);
        chestbtn.GetComponent<RectTransform>().sizeDelta = new Vector2(203, chestbtn.GetComponent<RectTransform>().sizeDelta.y);
        // 受け取ったか否か
        bool notReceived = true;
        List<int> rewardGetList = SaveData.GetList(KeyHelper.getKey(KEY.rewardGetList), new List<int>());
        foreach (int getgoalid in rewardGetList)
        {
            if (getgoalid == goalid)
            {
                notReceived = false;
                break;
            }
        }

        // Here Save runs only when the id is new; a repeated send makes no Save call in this
        // handler.
        if (notReceived == true)
        {
            rewardGetList.Add(goalid);
            SaveData.SetList(KeyHelper.getKey(KEY.rewardGetList), rewardGetList);
            SaveData.Save();
        }
        // Refreshes the selfwindow goal list, as the chest handler does.
        transform.Find("selfwindow").GetComponent<tanmatuSelf>().goalInit();
        rewardWindow.SetActive(false);
        rewardwindowflag = false;
    }

    // 報酬ウィンドウの×ボタン
    public void rewardWindowClose()
    {
        // Closes without delivering or saving anything; goalid keeps its value.
        setSE.SE(2);
        rewardWindow.SetActive(false);
        rewardwindowflag = false;
    }

}
