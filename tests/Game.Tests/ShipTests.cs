/*
 * Builds the ship area of "main2" and the "characterset" scene for the host, then tests them.
 * Inside the ship's trigger, HP, the battery and the buggy's battery recharge, the blood effect
 * clears and the door animator flags follow the character. The ship buttons save the position,
 * camera and facing and load "characterset" on the chosen window, and closing it reloads "main2"
 * at the saved spot. Other tests cover a refused button press, button titles per language, and
 * which story starts when the records are brought aboard.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The host's part for the ship (in "main2") and the "characterset" scene.</summary>
public static class ShipScenes
{
    static GameObject Obj(string name, GameObject parent = null, bool active = true) => TitleSceneSetup.Obj(name, parent, active);

    /// <summary>A scene file's objects for the component's empty inspector fields: children named after them.</summary>
    public static T Fill<T>(T c) where T : MonoBehaviour
    {
        // Only public instance fields that are still null get filled, so fields set before the
        // call keep their values. Text is checked before the general Component case.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
            else if (f.FieldType == typeof(Text)) f.SetValue(c, Label(f.Name, c.gameObject));
            else if (f.FieldType == typeof(Text[])) f.SetValue(c, Enumerable.Range(0, 22).Select(i => Label(f.Name + i, c.gameObject)).ToArray());
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(f.FieldType));
        return c;
    }

    public static Text Label(string name, GameObject parent, string text = "0")
    {
        var t = TitleSceneSetup.Label(name, parent, text);
        t.gameObject.AddComponent<LetterSpacing>();
        return t;
    }

    /// <summary>
    /// Builds an itemdata whose name and other texts derive from the id; bag and chest are its two
    /// stock counts.
    /// </summary>
    public static itemdata Item(int id, int bag, int chest, int weight = 1, int cate = 0) => new itemdata("item" + id, id, weight, cate, 0, "exp" + id, bag, chest, "Item/i" + id);

    public class Main2 { public ship ship; public ShipButtons buttons; public GameObject chara; public HP hp; public battery battery; }

    /// <summary>The ship in "main2" at x 30: the character, HP and battery, the buttons' canvas, buggy, back, front.
    /// Walking is tested on its own: the character's move only starts (places it) when walk is set, else the host places it.</summary>
    public static Main2 BuildMain2(Vector3 charaPos, bool walk = false)
    {
        var s = new Main2();
        TitleSceneSetup.Common();
        Obj("back"); Obj("front");
        var bg = Obj("buggy").AddComponent<buggy>();
        // The buggy is present but switched off.
        bg.enabled = false;
        s.chara = Obj("character");
        s.chara.transform.position = charaPos;
        s.chara.AddComponent<BoxCollider2D>();
        var mv = s.chara.AddComponent<move>();
        // move runs only when walk is set; otherwise the character stays where charaPos puts it.
        mv.enabled = walk;
        mv.wooEf = Obj("wooEf", s.chara);
        mv.shadow = Obj("shadow", s.chara);
        foreach (var g in new[] { s.chara, mv.shadow }) g.AddComponent<SpriteRenderer>().sprite = new Sprite();
        s.chara.AddComponent<Animator>();
        // Fill creates the fields of HP and of the battery, and their effect children then get
        // particle systems.
        s.hp = Fill(Obj("HP").AddComponent<HP>());
        s.hp.effect.AddComponent<ParticleSystem>();
        s.battery = Fill(Obj("Battery").AddComponent<battery>());
        s.battery.effect.AddComponent<ParticleSystem>();
        var shipbtn = Obj("shipbtn");
        shipbtn.AddComponent<Animator>();
        s.buttons = shipbtn.AddComponent<ShipButtons>();
        var shipObj = Obj("ship");
        // A 6-by-4 trigger centred at (30, -3) spans x 27 to 33, so a character at x 28 or 29 is
        // inside and one at x 20 is outside.
        shipObj.transform.position = new Vector3(30, -3, 0);
        var col = shipObj.AddComponent<BoxCollider2D>();
        col.size = new Vector2(6, 4);
        col.isTrigger = true;
        s.ship = shipObj.AddComponent<ship>();
        s.ship.shipbtn = shipbtn;
        s.ship.Buggy = bg.gameObject;
        s.ship.HPObj = s.hp.gameObject;
        s.ship.BatteryObj = s.battery.gameObject;
        // The three titles are in the order upgrade, processing, chest.
        s.ship.shipBtnsTitle = new[] { Label("t0", shipbtn), Label("t1", shipbtn), Label("t2", shipbtn) };
        var mc = Obj("MessageCanvas");
        mc.AddComponent<MessageList>();
        mc.AddComponent<SetStory>().enabled = false; // the story is tested on its own
        return s;
    }

    public class Set { public characterset cs; public kyoka kyoka; public kakou kakou; public kakouitem[] slots; public souko souko; }

    /// <summary>Loads "characterset" on the window chosen as the ship's buttons do; the set is rebuilt on each load.</summary>
    public static Set Open(int mode)
    {
        var set = new Set();
        // The handler stays subscribed, so every later load of "characterset" rebuilds into this
        // same Set.
        Host.SceneBuilder += n => { if (n == "characterset") BuildCharacterset(set); };
        // mode picks the window: in these tests 1 shows processing and 2 shows the chest.
        characterset.mode = mode;
        UnityEngine.SceneManagement.SceneManager.LoadScene("characterset");
        Host.Frames(2);
        return set;
    }

    /// <summary>
    /// One focus asset, shared by the processing slots and by every chest and bag slot.
    /// </summary>
    static GameObject Forcus() => Host.MakeAsset(Obj("souko_0003_itemForcus"));

    /// <summary>"characterset": the upgrade (kyoka), processing (kakou, kakouitem slots) and chest (souko) windows, terminal and goal alert.</summary>
    public static Set BuildCharacterset(Set s = null)
    {
        // A null argument gets a fresh Set, which is how the ship test's own scene builder calls
        // it.
        s ??= new Set();
        TitleSceneSetup.Common();
        var tw = Obj("tanmatuWindow").AddComponent<tanmatu>();
        tw.enabled = false; // the terminal stays closed
        var goal = Obj("GoalCanvas").AddComponent<Goal>();
        goal.alert = Obj("alert", goal.gameObject);
        foreach (var n in new[] { "title", "hosoku", "Text" }) Label(n, goal.alert);

        var k = Obj("kyoka").AddComponent<kyoka>();
        // These arrays are set before Fill, so Fill leaves them; b1 and l1 start inactive.
        k.b1 = Enumerable.Range(0, 6).Select(i => Obj("b" + i, k.gameObject, false)).ToArray();
        k.l1 = Enumerable.Range(0, 6).Select(i => Obj("l" + i, k.gameObject, false)).ToArray();
        k.desc = Enumerable.Range(0, 3).Select(i => Label("desc" + i, k.gameObject).gameObject).ToArray();
        Fill(k);
        foreach (var b in new[] { k.soubiBtn, k.weponBtn }) { b.gameObject.AddComponent<Image>(); Label("Text", b.gameObject); }
        foreach (var w in new[] { k.soubiWindow, k.weponWindow })
        {
            // Each window gets a detail child holding categoryText, detailText and need, plus a
            // statusupbtn.
            var d = Obj("detail", w);
            foreach (var n in new[] { "categoryText", "detailText", "need" }) Obj(n, d);
            Obj("statusupbtn", w);
        }
        k.popupWindow.AddComponent<Animator>();
        k.popupWindow.SetActive(false);
        s.kyoka = k;

        var kk = Fill(Obj("kakou").AddComponent<kakou>());
        kk.yaji1.AddComponent<Animator>(); kk.yaji2.AddComponent<Animator>();
        var forcus = Forcus();
        // Blue liquid (13) from 2 blue jellies (11), red liquid (14) from 2 red jellies (12).
        s.slots = new[] { (13, 11, 2), (14, 12, 2) }.Select(x =>
        {
            var ki = Obj("kakouitem" + x.Item1, kk.gameObject).AddComponent<kakouitem>();
            (ki.id, ki.sozaiID, ki.use, ki.forcus) = (x.Item1, x.Item2, x.Item3, forcus);
            return ki;
        }).ToArray();
        s.kakou = kk;

        var so = Obj("souko").AddComponent<souko>();
        GameObject Slot<T>(string n) where T : Component
        {
            var g = Obj(n, so.gameObject);
            Obj("Image", g).AddComponent<Image>(); Label("c1", g, "");
            // Host.Set writes the component's forcus field by name.
            Host.Set(g.AddComponent<T>(), "forcus", forcus);
            return g;
        }
        // 15 chest slots and 12 bag slots, each with an Image child and an empty c1 label, which
        // ProcessingTests reads for the chest counts.
        so.chestbtn = Enumerable.Range(0, 15).Select(i => Slot<chestbtn>("chestbtn" + i)).ToArray();
        so.bagbtn = Enumerable.Range(0, 12).Select(i => Slot<bagbtn>("bagbtn" + i)).ToArray();
        Fill(so);
        so.itemThumbnail.AddComponent<Image>(); so.fill.AddComponent<Image>();
        Label("Text", so.alertWindow); so.alertWindow.SetActive(false);
        s.souko = so;

        s.cs = Obj("characterset").AddComponent<characterset>();
        return s;
    }
}

public class ShipTests : GameTest
{
    internal static void Lang(int language)
    {
        // Sets the saved firstCheckLanguage flag along with the language index; in these tests 0
        // gives the Japanese texts and 1 the English ones.
        SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true);
        SystemScript.language = language;
    }

    /// <summary>
    /// Reads a saved Vector2, or zero when none is saved.
    /// </summary>
    static Vector2 Saved(KEY key) => SaveData.GetVector2(KeyHelper.getKey(key), Vector2.zero);

    [Fact]
    public void InsideTheShipRechargesAndItsButtonsLeadToTheCharactersetSceneAndBack()
    {
        Lang(1);
        move.movemode = 0;
        itemlist.item = new List<itemdata>();
        var s = ShipScenes.BuildMain2(new Vector3(20, -3, 0));
        var doors = s.ship.shipbtn.GetComponent<Animator>();
        Host.Frames(3);
        // Set after the first frames, so these are the values the recharge starts from.
        HP.hp = 100; battery.Battery = 179;
        var bg = s.ship.Buggy.GetComponent<buggy>();
        (bg.mode, buggy.buggybattery, SystemScript.woobloodflag) = (2, 0.5f, true);
        s.chara.transform.position = new Vector3(28, -3, 0);
        Host.Frames(3);
        Assert.Equal((104, 180), (HP.hp, battery.Battery)); // 2 a frame while inside, battery capped
        // The buggy battery climbs from 0.5 to 0.7.
        Assert.Equal(0.7f, buggy.buggybattery, 4);
        Assert.False(SystemScript.woobloodflag || s.chara.GetComponent<move>().wooEf.activeSelf); // washed off
        bg.mode = 0;
        Assert.True(doors.GetBool("inflagR"));
        // Leaving the trigger sets outflagR and clears inflagR.
        s.chara.transform.position = new Vector3(20, -3, 0);
        Host.Frame();
        Assert.True(doors.GetBool("outflagR"));
        Assert.False(doors.GetBool("inflagR"));

        s.chara.transform.position = new Vector3(29, -3, 0);
        // This camera position is the one the button saves.
        Camera.main.transform.position = new Vector3(29, -0.5f, -10);
        ShipScenes.Set set = null;
        Host.SceneBuilder += n => { if (n == "characterset") set = ShipScenes.BuildCharacterset(); };
        s.buttons.Kakou();
        Assert.True(Host.RunUntil(() => Host.SceneName == "characterset", 100));
        Host.Frame();
        // Kakou opens only the processing window.
        Assert.Equal(new[] { false, true, false }, new[] { set.kyoka, (MonoBehaviour)set.kakou, set.souko }.Select(c => c.gameObject.activeSelf));
        Assert.Equal(new Vector2(29, -3), Saved(KEY.initPos));
        Assert.Equal(new Vector2(29, -0.5f), Saved(KEY.initCamera));
        Assert.Equal("右", SaveData.GetString(KeyHelper.getKey(KEY.initMuki), ""));

        // On return, main2 is rebuilt with walk on and the character at zero, so move must place
        // it from the saved initPos.
        Host.SceneBuilder += n => { if (n == "main2") s = ShipScenes.BuildMain2(Vector3.zero, true); };
        set.cs.close();
        Assert.True(Host.RunUntil(() => Host.SceneName == "main2", 100));
        Host.Frame();
        Assert.Equal(new Vector3(29, -3, 0), s.chara.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AShipButtonRefusedWhileTheCharacterCannotMoveStillWorksAfterwards()
    {
        move.movemode = 1; // a story, the item window or the map is open
        var s = ShipScenes.BuildMain2(new Vector3(29, -3, 0));
        Host.Frames(3);
        s.buttons.Souko();
        Host.Frames(30);
        // The press was refused: after 30 frames the scene is still "title".
        Assert.Equal("title", Host.SceneName);
        move.movemode = 0;
        s.buttons.Souko();
        Assert.True(Host.RunUntil(() => Host.SceneName == "characterset", 100));
        // Souko opens the chest window, mode 2.
        Assert.Equal(2, characterset.mode);
    }

    [Theory]
    [InlineData(0, "強化,加工,倉庫")]
    [InlineData(1, "Upgrade,Processing,CHEST")]
    public void ShipButtonTitlesFollowTheLanguage(int language, string titles)
    {
        Lang(language);
        var s = ShipScenes.BuildMain2(Vector3.zero);
        Host.Frame();
        Assert.Equal(titles, string.Join(",", s.ship.shipBtnsTitle.Select(t => t.text)));
    }

    [Theory]
    [InlineData(false, 19, 10, 24)] // one record held, and a body: message 24
    [InlineData(false, 20, 10, 23)] // the other record, and a body: message 23
    [InlineData(true, 20, 8, 22)]   // after noppo got the body: message 22
    [InlineData(false, 19, 20, -1)] // both records: rescued, saved without a story
    public void EnteringTheShipWithTheRecordsStartsTheirStory(bool gaveNoppo, int box, int other, int message)
    {
        SaveData.SetBool(StoryKeyHelper.getKey(STORYKEY.itaiGiveNoppo), gaveNoppo);
        // -1 marks that no story message has been set.
        SetStory.messageNumber = -1;
        // Both records are in the bag at 1; box and other are their ids.
        itemlist.item = new List<itemdata> { ShipScenes.Item(box, 1, 0), ShipScenes.Item(other, 1, 0) };
        ShipScenes.BuildMain2(new Vector3(29, -3, 0));
        Host.Frame();
        Assert.Equal(message, SetStory.messageNumber);
        // When a story starts, it sets its message; with no story, itaiBackShip is saved straight
        // away.
        Assert.Equal(message < 0, SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiBackShip), false));
    }
}
