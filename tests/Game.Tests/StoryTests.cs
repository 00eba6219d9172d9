/*
 * Enters main scenes through StorySceneTest with chosen saved story flags and checks the story
 * message flow. Stories are typed and read a tap at a time while the player is held, then recorded
 * once in saved logs or cleared goals. Both choice stories lead to an ending scene or back to
 * play. StorySceneSetup builds the objects that the message, story, tutorial, terminal and goal
 * scripts are wired to. StorySceneTest.Enter resets the host, sets flags and static state, and
 * then builds them, so each test calls Enter first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : StorySceneTest
{
    [Fact]
    public void SceneEntryStoryIsTypedLineByLineRecordedWithItsInGameDateAndNotShownAgain()
    {
        // Language 0 with no saved flags, so main2's entry story is due.
        Enter("main2", 0);
        // The saved start date, three days back, fixes the in-game dates expected in the log
        // below.
        SaveData.SetString(KeyHelper.getKey(KEY.startTime), DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        Host.Seconds(1.2f);
        // The band animator's frameIn trigger and movemode 1 show the story has started and the
        // player is held.
        Assert.True(Host.TriggerSet(s.obi, "frameIn"));
        Assert.Equal(1, move.movemode);
        Assert.True(Host.RunUntil(() => s.text.gameObject.activeSelf, 60));
        // Nine frames in, only the first three characters of the line are typed.
        Host.Frames(9);
        Assert.Equal("調査員", s.text.text);
        StorySceneSetup.Tap(); // a tap while the line is typed does not skip it
        Assert.True(Host.RunUntil(() => s.message.endObject.activeSelf, 2000));
        var shown = s.text.text; // the line is whole once it is marked finished
        var lines = Story();
        // ReadLines starts at the line already on screen, so its first line equals the one typed
        // above.
        Assert.Equal(2, lines.Count);
        Assert.Equal(lines[0], shown);
        Assert.StartsWith("調査員３人の通信が途絶えてから数日経っている。", lines[0]);
        Assert.StartsWith("船外活動は慎重に。", lines[1]);
        // After the last tap the text hides, the band frames out and movemode returns to 0.
        Assert.False(s.text.gameObject.activeSelf);
        Assert.True(Host.TriggerSet(s.obi, "frameOut"));
        Assert.Equal(0, move.movemode);
        Assert.True(Seen(STORYKEY.openingAfter));
        // The story is logged once, as entry 1, with its date in both saved date forms.
        Assert.Equal(new[] { 1 }, Ints(KEY.kirokulist));
        Assert.Equal(new[] { "2091/2/27" }, Strings(KEY.kirokuTimeList));
        Assert.Equal(new[] { "2/27/2091" }, Strings(KEY.kirokuTimeListEn));
        Host.Seconds(0.5f);
        Assert.Equal("BATTERYとLIFE", s.alertText.text);
        Assert.Empty(Host.Errors);

        // Entering again on the same save shows nothing, since the story's seen flag is set, and
        // adds no log entry.
        Enter("main2", 0);
        Host.Seconds(3);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.Equal(0, move.movemode);
        Assert.Single(Ints(KEY.kirokulist));
    }

    [Fact]
    public void TheFirstBodyStoryOnceSeenIsNotShownAgainOnEnteringAScene()
    {
        // With firstItai already seen and a get-list entry naming main_a9, three seconds pass with
        // no story and the player free.
        Enter("main_a3", 0, STORYKEY.openingAfter, STORYKEY.firstItai);
        SaveData.SetList(KeyHelper.getKey(KEY.getlist), new List<string> { "shitai,main_a9" });
        Host.Seconds(3);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.Equal(0, move.movemode);
    }

    [Fact]
    public void AWorldEventStoryClearsItsGoalWithAnAlertAndIsNotShownTwice()
    {
        Enter("main_a5", 1, STORYKEY.openingAfter);
        // A rendered object named background_front is added; the English ruins story read just
        // below follows.
        var ruins = new GameObject("background_front");
        ruins.AddComponent<SpriteRenderer>();
        ruins.AddComponent<IsRendered>();
        Assert.Equal(new[] { "I speculate this pillar... It was made by someone. Might be like ruins.",
            "creature was able to be built this pillar in this planet... or they exist here now...?" }, Story());
        Assert.True(Seen(STORYKEY.firstIsekiArea));
        Assert.Equal(new[] { 21 }, Ints(KEY.goalclearedlist));
        Host.Seconds(0.5f);
        Assert.Equal("Clear!", s.goalAlert.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("Try investigate the ruins", s.goalAlert.transform.Find("title").GetComponent<Text>().text);
        // While shown, the goal alert sits at y 284; five seconds later it is back at 440, where
        // Build placed it.
        Assert.Equal(284f, s.goalAlert.transform.localPosition.y);
        Host.Seconds(5);
        Assert.Equal(440f, s.goalAlert.transform.localPosition.y);

        // Setting the same story again once its seen flag is set shows no line and keeps the
        // player free.
        s.story.setMainStory(STORYKEY.firstIsekiArea, new[] { "again" });
        Host.Seconds(2);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.Equal(0, move.movemode);
        Assert.Empty(Host.Errors);
    }

    // The body story with a log held (via the terminal), or the finished map (a scene entered with
    // its choice still open); the player has the big map open when choosing.
    [Theory]
    [InlineData(true, 1, 1, "Escape", 2)]
    [InlineData(true, 2, 0, "逃げる", 0)]
    [InlineData(false, 1, 0, "帰る", 1)]
    [InlineData(false, 2, 1, "Return", 3)]
    public void EachChoiceOfBothChoiceStoriesLeadsToItsEndingOrBackToPlay(bool body, int button, int language, string first, int ending)
    {
        // On the body route, holding item 20 and reading terminal log 1 gives six lines ending at
        // the choice; on the map route, mapComp already seen gives one line.
        if (body)
        {
            Enter("main_a3", language, STORYKEY.openingAfter);
            Hold(20);
            s.tanmatu.text(1);
            Host.Frames(80);
            s.tanmatu.close();
            Assert.Equal(6, Story().Count);
        }
        else
        {
            Enter("main_a3", language, STORYKEY.openingAfter, STORYKEY.mapComp);
            Assert.Single(Story());
        }
        Assert.True(s.selectWindow.activeSelf);
        Assert.Equal(first, s.select1.text);
        Assert.Equal(1, move.movemode);
        // The big map is opened while choosing so the test can see the choice close it.
        s.mapWindow.SetActive(true);

        // Per the rows, the body route gives ending 2 with button 1 and returns to play with
        // button 2; the map route gives ending 1 or 3.
        if (button == 1) s.message.select1BtnTap(); else s.message.select2BtnTap();
        Assert.False(s.mapWindow.activeSelf);
        Assert.NotEmpty(Story());
        Assert.True(Seen(body ? STORYKEY.secondItaiSelect : STORYKEY.mapcompSelect));
        // Ending 0 in a row means the choice returns to play: the same scene, the player free and
        // goal 14 cleared.
        if (ending > 0)
        {
            // Otherwise the ending scene loads within 300 frames and the chosen kind is saved.
            Assert.True(Host.RunUntil(() => Host.SceneName == "ending", 300));
            Assert.Equal(ending, SaveData.GetInt(KeyHelper.getKey(KEY.endingKind), 0));
        }
        else
        {
            Host.Seconds(1);
            Assert.Equal("main_a3", Host.SceneName);
            Assert.Equal(0, move.movemode);
            Assert.Equal(new[] { 14 }, Ints(KEY.goalclearedlist));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReadingTheLogAgainAfterTheChoiceLeavesTheNextStoryEndingAndThePlayerFree()
    {
        // The body story and its choice are already seen, so reading log 1 again must start
        // nothing.
        Enter("main_a3", 1, STORYKEY.openingAfter, STORYKEY.secondItai, STORYKEY.secondItaiSelect);
        Hold(20);
        s.tanmatu.text(1);
        Host.Frames(80);
        s.tanmatu.close();
        Host.Seconds(2);
        Assert.False(s.text.gameObject.activeSelf);

        // Message list 10 is set directly under firstKillEnemy, with Message.skey matching; the
        // story reads to its end with no choice and leaves movemode at 0.
        s.story.setMainStory(STORYKEY.firstKillEnemy, s.message.GetComponent<MessageList>().getMessageList(10));
        Message.skey = STORYKEY.firstKillEnemy;
        Assert.Single(Story());
        Assert.False(s.text.gameObject.activeSelf);
        Assert.False(s.selectWindow.activeSelf);
        Assert.Equal(0, move.movemode);
    }
}

/// <summary>
/// The host's part for a main scene, as far as the story, tutorial and terminal scripts look:
/// "MessageCanvas" (Message, MessageList, SetStory), "MainCanvas", "CanvasMAP", "weapontab",
/// "Tutorial", "tanmatuWindow" (tanmatu with its "selfwindow"), "GoalCanvas" (Goal) and the catalogue.
/// </summary>
public class StorySceneSetup
{
    public Message message;
    public SetStory story;
    public Tutorial tutorial;
    public tanmatu tanmatu;
    public tanmatuSelf self;
    public Goal goal;
    public Animator obi;
    /// <summary>
    /// These are the handles the tests read: the message text, the first choice label and the
    /// tutorial alert text.
    /// </summary>
    public Text text, select1, alertText;
    public GameObject selectWindow, mapWindow, tutorialWindow, rewardWindow, goalAlert;

    static GameObject O(string name, GameObject parent = null, bool active = true) => TitleSceneSetup.Obj(name, parent, active);
    static Text T(string name, GameObject parent) => TitleSceneSetup.Label(name, parent);
    static GameObject WithTexts(GameObject go, params string[] names) { foreach (var n in names) T(n, go); return go; }
    static GameObject Btn(string name, GameObject parent, bool active = true)
    {
        var go = O(name, parent, active);
        go.AddComponent<Image>();
        T("Text", go);
        go.AddComponent<Button>();
        return go;
    }

    /// <summary>Builds the scene's objects in the given language (the language already chosen at first launch).</summary>
    public static StorySceneSetup Build(int language)
    {
        // The first-launch language check is marked done so the given language is used as it
        // stands.
        SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true);
        SystemScript.language = language;
        var s = new StorySceneSetup();
        TitleSceneSetup.Common();
        O("itemlist").AddComponent<itemlist>();
        O("weapontab").AddComponent<weapontab>();
        O("MainCanvas");

        // The big map (close3 needs its parts and the minimap camera).
        var mapCanvas = O("CanvasMAP");
        var ui = mapCanvas.AddComponent<mapui>();
        s.mapWindow = ui.mapwin = O("bigmapwin", mapCanvas, false);
        ui.btn = O("mapclose", mapCanvas, false);
        ui.slider2 = O("slider", mapCanvas, false);
        ui.slider = ui.slider2.AddComponent<Slider>();
        ui.tasu = O("tasu", mapCanvas, false);
        ui.hiku = O("hiku", mapCanvas, false);
        ui.warpObjects = new GameObject[0];
        foreach (var p in new[] { "pop1", "pop2", "pop3", "pop4" })
        {
            var pop = O(p, mapCanvas, false);
            pop.AddComponent<mappop>();
            // pop1 to pop4 are written into the map UI by name through Host.Set rather than by
            // direct assignment.
            Host.Set(ui, p, pop);
        }
        ui.cam = O("mapcamera", mapCanvas);
        ui.cam.AddComponent<Camera>();

        // Tutorial: the alert, the blinking alert text, the tutorial button and the pages.
        var tutorialGo = O("Tutorial");
        s.tutorialWindow = O("window", tutorialGo, false);
        var alert = O("alert", tutorialGo, false);
        alert.AddComponent<Animator>();
        var alertText = O("AlertText", tutorialGo);
        alertText.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        WithTexts(alertText, "Text", "Text (1)");
        var pages = Enumerable.Range(0, 12).Select(i =>
        {
            var page = WithTexts(O("tuto" + i, s.tutorialWindow, false), "Text", "Text (1)", "Text (2)");
            O("Image", page).AddComponent<Image>();
            return page;
        }).ToArray();
        tutorialGo.AddComponent<TutorialList>();
        s.tutorial = tutorialGo.AddComponent<Tutorial>();
        s.tutorial.window = s.tutorialWindow;
        s.tutorial.alert = alert;
        s.tutorial.alert_text = s.alertText = T("alerttext", alert);
        s.tutorial.tuto = pages;
        s.tutorial.AlertText = alertText;
        s.tutorial.Tutorialbtn = O("Tutorialbtn", tutorialGo, false);

        // The terminal: log panel, self panel with its tabs, reward window.
        var tw = O("tanmatuWindow");
        var tan = s.tanmatu = tw.AddComponent<tanmatu>();
        tan.obj = O("log", tw);
        // The log panel's collider is disabled and its width set to 600; the RectTransform cast
        // throws unless the object's transform is one.
        tan.obj.AddComponent<BoxCollider2D>().enabled = false;
        ((RectTransform)tan.obj.transform).sizeDelta = new Vector2(600, 0);
        tan.back = O("back", tw, false);
        tan.t1 = T("t1", tan.obj);
        tan.t2 = T("t2", tan.obj);
        tan.btn = O("close", tan.obj, false);
        tan.btn1 = O("btn1", tan.obj);
        tan.btn1.AddComponent<Image>();
        tan.btn2 = O("btn2", tan.obj);
        tan.btn2.AddComponent<Image>();
        tan.selfobj = O("selfpanel", tw);
        tan.selfobj2 = O("selfcontent", tw, false);
        tan.selfobj3 = O("selfwindow", tw, false);
        tan.selfobj3.AddComponent<Image>();
        // One reward window object is shared by the terminal, the message and the goal scripts.
        s.rewardWindow = tan.rewardWindow = O("rewardWindow", tw, false);
        var waku = WithTexts(O("waku", s.rewardWindow), "Text", "goalTitle", "rewardText");
        Btn("sendChestBtn", waku);
        Btn("sendBagBtn", waku);

        var self = s.self = tan.selfobj3.AddComponent<tanmatuSelf>();
        self.btns = new[] { Btn("kirokuBtn", tan.selfobj3), Btn("goalBtn", tan.selfobj3), Btn("tutoBtn", tan.selfobj3) };
        self.kirokuWindow = O("kirokuWindow", tan.selfobj3, false);
        self.goalWindow = O("goalWindow", tan.selfobj3, false);
        self.tutoWindow = O("tutoWindow", tan.selfobj3, false);
        // Each of the three tab windows gets a content layout and a scroll rect, stored by name in
        // the self panel.
        foreach (var (win, name) in new[] { (self.kirokuWindow, "kiroku"), (self.goalWindow, "goal"), (self.tutoWindow, "tuto") })
        {
            var content = O(name + "Content", win);
            content.AddComponent<VerticalLayoutGroup>();
            Host.Set(self, name + "Content", (RectTransform)content.transform);
            Host.Set(self, name + "ScrollRect", win.AddComponent<ScrollRect>());
        }
        var kiroku = O("kiroku");
        WithTexts(O("waku", kiroku), "No", "Day", "Text").AddComponent<Image>();
        // kiroku, tutoRow and goalRow become assets through Host.MakeAsset and are given to the
        // self panel as its kiroku, tuto and goal rows.
        self.kiroku = Host.MakeAsset(kiroku);
        var tutoRow = WithTexts(O("tutoRow"), "Text");
        tutoRow.AddComponent<Button>();
        self.tuto = Host.MakeAsset(tutoRow);
        var goalRow = WithTexts(O("goalRow"), "Text", "hosoku", "reward", "reward1", "reward1num", "reward2", "reward2num", "Cleared");
        Btn("getbtn", goalRow);
        self.goal = Host.MakeAsset(goalRow);

        // The goal-clear alert.
        var goalCanvas = O("GoalCanvas");
        s.goalAlert = WithTexts(O("alert", goalCanvas), "Text", "title", "hosoku");
        // y 440 is the alert's resting place, the value the ruins test expects once the alert has
        // gone.
        s.goalAlert.transform.localPosition = new Vector3(0, 440, 0);
        s.goal = goalCanvas.AddComponent<Goal>();

        // The story message canvas.
        var mc = O("MessageCanvas");
        var m = s.message = mc.AddComponent<Message>();
        mc.AddComponent<MessageList>();
        s.text = T("Text", mc);
        m.textObject = s.text.gameObject;
        // The text starts hidden; tests take it becoming active as a story line showing.
        m.textObject.SetActive(false);
        m.messageBackObject = O("back", mc, false);
        m.endObject = O("end", mc, false);
        m.faceGra = O("face", mc, false);
        var obiGo = O("obi", mc);
        s.obi = obiGo.AddComponent<Animator>();
        m.messageObi = obiGo;
        s.selectWindow = m.selectWindow = O("select", mc, false);
        m.select1Btn = s.select1 = T("select1", s.selectWindow);
        m.select2Btn = T("select2", s.selectWindow);
        // These window fields point at the same objects the goal gets below, so both scripts see
        // one set of windows.
        m.window_menu = O("menu", mc, false);
        m.window_tutorial = s.tutorialWindow;
        m.window_map = s.mapWindow;
        m.window_tanmatu = tan.btn;
        m.window_warpdialog = O("warpdialog", mc, false);
        m.window_buggyalert = O("buggyalert", mc, false);
        m.window_drone = O("drone", mc, false);
        m.window_tanmatuSelf = tan.selfobj2;
        m.window_reward = s.rewardWindow;
        s.story = mc.AddComponent<SetStory>();
        s.story.storyObi = obiGo;

        s.goal.alert = s.goalAlert;
        s.goal.window_tutorial = s.tutorialWindow;
        s.goal.window_tanmatu = tan.btn;
        s.goal.window_warpdialog = m.window_warpdialog;
        s.goal.window_message = m.textObject;
        s.goal.window_buggyalert = m.window_buggyalert;
        s.goal.window_drone = m.window_drone;
        s.goal.window_reward = s.rewardWindow;
        return s;
    }

    /// <summary>A tap on the screen (down, then up a frame later) as the message reads it.</summary>
    public static void Tap()
    {
        // The press goes down at (500, 300) and up after one frame, and a second frame lets the up
        // be read before the caller goes on.
        Host.MouseDown(new Vector2(500, 300));
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
    }

    /// <summary>Taps through the shown lines, collecting each line once it is fully typed.</summary>
    public List<string> ReadLines()
    {
        var lines = new List<string>();
        // Reading stops after 20 lines, when the text hides or when a choice opens, so a choice
        // ends the read without being tapped.
        for (int n = 0; n < 20 && text.gameObject.activeSelf && !selectWindow.activeSelf; n++)
        {
            // Waits up to 2000 frames for the end marker and for the private messageAnimating flag
            // to clear, then 0.1 seconds, so the recorded line is whole.
            Host.RunUntil(() => message.endObject.activeSelf && !(bool)Host.Get(message, "messageAnimating"), 2000);
            Host.Seconds(0.1f);
            lines.Add(text.text);
            // The tap moves to the next line or, after the last, closes the text, which ends the
            // loop.
            Tap();
        }
        return lines;
    }
}

/// <summary>Tests entering a main scene with the given saved story flags (a later session of the same save).</summary>
public abstract class StorySceneTest : GameTest
{
    protected StorySceneSetup s;

    /// <summary>
    /// Seen flags are saved after the host reset and before Build, so the scene's scripts find them
    /// from the start.
    /// </summary>
    protected StorySceneSetup Enter(string scene, int language, params STORYKEY[] seen)
    {
        Host.Reset(scene, dataPath);
        foreach (var k in seen) SaveData.SetBool(StoryKeyHelper.getKey(k), true);
        // Statics are set back by hand so one test's player hold, choice flag, terminal window
        // flags or inventory cannot reach the next.
        move.movemode = 0;
        Message.selectflag = false;
        tanmatu.tutorialwindowflag = tanmatu.rewardwindowflag = false;
        Inventory.Invent = new List<itemdata>();
        Inventory.other = new List<itemdata>();
        return s = StorySceneSetup.Build(language);
    }

    internal static List<int> Ints(KEY key) => SaveData.GetList(KeyHelper.getKey(key), new List<int>());
    internal static List<string> Strings(KEY key) => SaveData.GetList(KeyHelper.getKey(key), new List<string>());
    protected static bool Seen(STORYKEY key) => SaveData.GetBool(StoryKeyHelper.getKey(key), false);

    /// <summary>After the catalogue's first frame, puts one of the item in the bag.</summary>
    protected static void Hold(int id)
    {
        // The frame comes first so the catalogue has its items before the entry is changed and
        // stored back.
        Host.Frame();
        var it = itemlist.item[id];
        it.Istock = 1;
        itemlist.item[id] = it;
    }

    /// <summary>Runs frames until a story line shows, then reads the lines a tap at a time.</summary>
    protected List<string> Story()
    {
        // A story line must show within 300 frames, or the test fails here.
        Assert.True(Host.RunUntil(() => s.text.gameObject.activeSelf, 300));
        return s.ReadLines();
    }
}
