/*
 * Tests the title scene built by TitleSceneSetup.Build. It covers the language on the first and a
 * later launch, the carry-over window after an ending, and what each carry-over answer keeps in
 * SaveData. It also covers the options (volumes, credits, language switch, data delete) and the
 * saved position when the language changes in a world scene. The helpers write SaveData keys
 * before the scene is built, so its Start code reads them. Scene changes are followed through
 * Host.SceneName and Host.RunUntil with a limit of 100. Host.SceneBuilder hooks rebuild the title
 * objects when the scene reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    /// <summary>
    /// Builds the title objects and runs frames so that Start and the first Updates happen. frames
    /// defaults to 2, and the first test passes 30 to let the fade and the logo settle.
    /// </summary>
    static TitleSceneSetup Title(int frames = 2)
    {
        var s = TitleSceneSetup.Build();
        Host.Frames(frames);
        return s;
    }

    /// <summary>
    /// Sets the language in the static and in the saved setLanguage key, and marks
    /// firstCheckLanguage true. The title then sees the language as already picked.
    /// </summary>
    internal static void Lang(int language)
    {
        SystemScript.language = language;
        SaveData.SetInt(KeyHelper.getKey(KEY.setLanguage), language);
        SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true);
    }

    /// <summary>
    /// Saves the ending kind and a clear list that holds just that kind. Tests that save a kind
    /// other than 0 get the carry-over question when they press start.
    /// </summary>
    static void SaveEnding(int kind)
    {
        SaveData.SetInt(KeyHelper.getKey(KEY.endingKind), kind);
        SaveData.SetList(KeyHelper.getKey(KEY.clearEnding), new List<int> { kind });
    }

    // First launch picks the language from the system, saved volumes and clear stars are shown.
    [Fact]
    public void FirstLaunchTakesTheSystemLanguageAndShowsSavedVolumesAndClearStars()
    {
        // The real system language is kept and put back after the second launch, because
        // Application.systemLanguage is set for the test.
        var system = Application.systemLanguage;
        Application.systemLanguage = SystemLanguage.English;
        // Only the music volume is saved. The effects volume falls back to 5, as the tuple assert
        // shows.
        SaveData.SetFloat(KeyHelper.getKey(KEY.initMusicVolume), 8f);
        SaveData.SetList(KeyHelper.getKey(KEY.clearEnding), new List<int> { 1, 3 });
        var s = Title(30);
        // An English system language maps to language 1, and the first launch saves it.
        Assert.Equal(1, SystemScript.language);
        Assert.Equal(1, SaveData.GetInt(KeyHelper.getKey(KEY.setLanguage), 0));
        Assert.Equal((8f, 5f), (SystemScript.bgmVolume, SystemScript.seVolume));
        // After 30 frames the fade range is 0, the start label's alpha is below 1 and the logo
        // sits below y 2.
        Assert.Equal(0f, GameObject.Find("FadeCanvas").GetComponent<FadeUI>().Range);
        Assert.True(s.startButton.transform.Find("Text").GetComponent<Text>().color.a < 1f);
        Assert.True(GameObject.Find("Canvas/titlelogo").transform.position.y < 2f);
        // The clear list {1, 3} lights stars 0 and 2, so star i follows ending i + 1 and the
        // result is [true, false, true].
        Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(s.title.clearStars, g => g.GetComponent<Animator>().GetBool("clear")));

        // A later launch keeps the saved language whatever the system says.
        Host.Reset("title", dataPath);
        Application.systemLanguage = SystemLanguage.Japanese;
        // setLanguage stays 1 while the system reports Japanese. The title must keep language 1.
        SaveData.SetInt(KeyHelper.getKey(KEY.setLanguage), 1);
        Title();
        Application.systemLanguage = system;
        Assert.Equal(1, SystemScript.language);
        Assert.Empty(Host.Errors);
    }

    // After an ending, start asks whether to carry over, in the saved language.
    [Theory]
    [InlineData(0, "データを引き継いでプレイしますか？", "引き継いでプレイ")]
    [InlineData(1, "Which style do you play?", "Yes, takes over")]
    public void StartAfterAnEndingAsksToCarryOver(int language, string title, string yes)
    {
        Lang(language);
        SaveEnding(2);
        var s = Title();
        // Start opens the continue window and does not leave the title, even after 40 frames.
        s.startButton.onClick.Invoke();
        Host.Frames(40);
        Assert.Equal("title", Host.SceneName);
        Assert.True(s.continueWindow.activeSelf);
        // languageObjects 0 and 3 carry the window's question and the yes label in the chosen
        // language.
        Assert.Equal((title, yes), (s.title.languageObjects[0].text, s.title.languageObjects[3].text));
        s.title.ContinueCloseBtn();
        Assert.False(s.continueWindow.activeSelf);
    }

    [Fact]
    public void CarryOverKeepsStatusAndItemsAndStartsTheOpening()
    {
        SaveEnding(1);
        SaveData.SetInt(KeyHelper.getKey(KEY.hpLevel), 9);
        var s = Title();
        s.startButton.onClick.Invoke();
        // Yes resets endingKind to 0 but keeps hpLevel at 9 while the game moves on to the opening
        // scene.
        s.continueYes.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName == "opening", 100));
        Assert.Equal(0, SaveData.GetInt(KeyHelper.getKey(KEY.endingKind), -1));
        Assert.Equal(9, SaveData.GetInt(KeyHelper.getKey(KEY.hpLevel), 0));
    }

    [Fact]
    public void NoCarryOverClearsTheRunButKeepsPurchasesLanguageAndEndings()
    {
        SaveEnding(3);
        SaveData.SetInt(KeyHelper.getKey(KEY.hpLevel), 9);
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Drone), true);
        SaveData.SetBool(StoryKeyHelper.getKey(STORYKEY.firstKillEnemy), true);
        // warp_1 goes through SaveData, but dethflag_enemy goes straight to PlayerPrefs, so the
        // reset must clear both stores.
        SaveData.SetInt("warp_1", 1);
        PlayerPrefs.SetInt("dethflag_enemy", 1);
        mainstatus.MAXHP = 9;
        var s = Title();
        s.startButton.onClick.Invoke();
        // No resets endingKind, hpLevel, the story flag, warp_1 and dethflag_enemy, and puts MAXHP
        // back from 9 to 6. Store_Drone and the clear list {3} survive.
        s.continueNo.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName == "opening", 100));
        Assert.Equal((0, 0, 6), (SaveData.GetInt(KeyHelper.getKey(KEY.endingKind), 0), SaveData.GetInt(KeyHelper.getKey(KEY.hpLevel), 0), mainstatus.MAXHP));
        Assert.False(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstKillEnemy), false));
        Assert.Equal(0, SaveData.GetInt("warp_1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("dethflag_enemy", 0));
        Assert.True(SaveData.GetBool(KeyHelper.getKey(KEY.Store_Drone), false));
        Assert.Equal(new List<int> { 3 }, SaveData.GetList(KeyHelper.getKey(KEY.clearEnding), new List<int>()));
    }

    [Fact]
    public void StartInTheEndingSceneGoesBackToTheEnding()
    {
        SaveEnding(1);
        // With initScene set to ending, start goes back to the ending scene and not to the
        // opening.
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), "ending");
        Title().startButton.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName == "ending", 100));
    }

    // Options: volumes saved on close, credits, language switch reloads the title in English.
    [Fact]
    public void OptionsSaveVolumesAndSwitchLanguage()
    {
        Lang(0);
        var s = Title();
        // The hook replaces s whenever the title reloads. The language switch below waits on this
        // to see the reload happen.
        Host.SceneBuilder += name => { if (name == "title") s = TitleSceneSetup.Build(); };
        s.optionButton.onClick.Invoke();
        Assert.True(s.optionWindow.activeSelf);
        Assert.Equal(("日本語", "English"), (s.options.jpBtn.transform.Find("Text").GetComponent<Text>().text, s.options.enBtn.transform.Find("Text").GetComponent<Text>().text));
        // Start pressed while the options window is open must not leave the title.
        s.startButton.onClick.Invoke();
        Host.Frames(30);
        Assert.Equal("title", Host.SceneName);
        // Each button press moves a volume by 1. Music goes 5 + 1 = 6 and effects go 5 - 2 = 3,
        // and both are read back as saved after the options close.
        s.options.bgmPlusBtn();
        s.options.seMinusBtn();
        s.options.seMinusBtn();
        s.options.creditBtn();
        Assert.True(s.options.creditWindow.activeSelf);
        s.options.creditCloseBtn();
        s.title.OptionCloseBtn();
        Assert.Equal((6f, 3f), (SaveData.GetFloat(KeyHelper.getKey(KEY.initMusicVolume), 0), SaveData.GetFloat(KeyHelper.getKey(KEY.initSeVolume), 0)));
        Host.Frames(2);
        // The SE source volume is the saved value divided by 10, so 3 gives 0.3. The two frames
        // let it be applied.
        Assert.Equal(0.3f, GameObject.Find("SE").GetComponent<AudioSource>().volume, 3);

        s.optionButton.onClick.Invoke();
        // Reopening the options shows the music slider at the saved 6.
        Assert.Equal(6f, s.options.bgmSlider.value);
        s.options.enBtn.onClick.Invoke();
        var old = s;
        // The English button reloads the title. RunUntil waits for the SceneBuilder hook to swap s
        // for the new objects.
        Assert.True(Host.RunUntil(() => s != old, 100));
        Assert.Equal(1, SaveData.GetInt(KeyHelper.getKey(KEY.setLanguage), 0));
        Host.Frames(2);
        Assert.Equal(1, SystemScript.language);
        s.optionButton.onClick.Invoke();
        // After the reload the language buttons show the other label set, checked against the
        // language-1 texts.
        Assert.Equal(("Japanese", "英語"), (s.options.jpBtn.transform.Find("Text").GetComponent<Text>().text, s.options.enBtn.transform.Find("Text").GetComponent<Text>().text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DeleteDataAsksInTheLanguageThenClearsTheRunAndReloadsTheTitle()
    {
        Lang(1);
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), "main_a3");
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Bag1), true);
        var s = Title();
        bool reloaded = false;
        Host.SceneBuilder += name => reloaded = name == "title";
        s.optionButton.onClick.Invoke();
        s.options.deleteDataBtn();
        // With Lang(1) set, the delete prompt appears in English. The No button only closes the
        // window.
        Assert.Equal("We delete the game data.\n\nAre you OK?", s.options.languageObjects[0].text);
        s.options.deleteNoBtn();
        Assert.False(s.options.deleteWindow.activeSelf);
        s.options.deleteDataBtn();
        // Yes clears initScene and reloads the title, while the Store_Bag1 purchase stays saved.
        s.options.deleteYesBtn();
        Assert.True(Host.RunUntil(() => reloaded, 100));
        Assert.Equal("", SaveData.GetString(KeyHelper.getKey(KEY.initScene), ""));
        Assert.True(SaveData.GetBool(KeyHelper.getKey(KEY.Store_Bag1), false));
    }

    // Switching language in a world scene saves the spot; in main_b7 the buggy parked under "main" keeps its position saved.
    [Fact]
    public void LanguageSwitchInMainB7SavesTheBuggyParkedUnderMain()
    {
        Host.Reset("main_b7", dataPath);
        Lang(0);
        move.movemode = 0;
        // Builds by hand only the objects menusetting.changeEnglish uses in main_b7. These are the
        // player, the camera rig, a buggy under an object named main, and a menu with two labelled
        // buttons.
        TitleSceneSetup.Common();
        var player = Obj("character", null, false);
        player.transform.position = new Vector3(3, -3, 0);
        player.AddComponent<move>().muki = "左";
        var cam = Obj("cameraRig", null, false).AddComponent<cameramove>();
        cam.back = Obj("back");
        cam.front = Obj("front");
        var bug = Obj("buggy", Obj("main"), false);
        bug.transform.position = new Vector3(12, -2, 0);
        bug.AddComponent<buggy>();
        bug.SetActive(true);
        var menu = Obj("menu", null, false).AddComponent<menusetting>();
        menu.jpBtn = Obj("jp").AddComponent<Image>().gameObject.AddComponent<Button>();
        menu.enBtn = Obj("en").AddComponent<Image>().gameObject.AddComponent<Button>();
        TitleSceneSetup.Label("Text", menu.jpBtn.gameObject);
        TitleSceneSetup.Label("Text", menu.enBtn.gameObject);
        // saveObjects lists the player and the camera, and their state is saved when the language
        // changes.
        menu.saveObjects = new[] { player, cam.gameObject };
        menu.changeEnglish();
        // The buggy's position (12, -2) is saved, together with the scene name, the player's muki
        // "左", and a movemode of 1.
        Assert.Equal(new Vector2(12, -2), SaveData.GetVector2(KeyHelper.getKey(KEY.initBuggyPos), Vector2.zero));
        Assert.Equal(("main_b7", "左", 1), (SaveData.GetString(KeyHelper.getKey(KEY.initScene), ""), SaveData.GetString(KeyHelper.getKey(KEY.initMuki), ""), move.movemode));
    }
}
