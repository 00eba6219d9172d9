/*
 * Checks picking things up in the item scene. Standing on a ground item fills a gauge and then
 * moves the item into the bag with a log line, and a weapon is also equipped. A full bag refuses
 * by slot count or by weight. A vein gives items to the pickaxe button until it is empty and
 * refills after its wait, and an item spot respawns only after its time. The character's move
 * stays disabled, so nothing walks: each test places the character or the items by hand.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests : GameTest
{
    /// <summary>
    /// Set by Build; log[i] is the text of the i-th log line written within a test.
    /// </summary>
    ItemScene s;
    GameObject character;
    Text[] log;

    /// <summary>The item scene with the character (its walking is another job: its move is there, switched off) and the pickup log.</summary>
    void Build(int language, params (int id, int bag, int chest)[] stocks)
    {
        s = ItemScene.Build(language, stocks);
        character = Obj("character");
        character.AddComponent<BoxCollider2D>();
        character.AddComponent<Animator>();
        var m = character.AddComponent<move>();
        m.enabled = false;
        // The gauge follows this facing; the first test switches it to "左" to flip the gauge.
        m.muki = "右";
        // The gauge starts hidden; itemP on it points back to the character, and slider2 is the
        // Slider on the same object.
        m.slider1 = Obj("itemslider", character, false);
        m.slider1.AddComponent<itemP>().chara = character;
        m.slider2 = m.slider1.AddComponent<Slider>();
        var l = Obj("itemlog").AddComponent<itemlog>();
        // Five log rows, each with a Text child and an Image child.
        l.logbase = Enumerable.Range(0, 5).Select(i => Obj("log" + i)).ToArray();
        log = l.logtext = l.logbase.Select(b => TitleSceneSetup.Label("Text", b)).ToArray();
        l.logimage = l.logbase.Select(b => Obj("Image", b).AddComponent<Image>()).ToArray();
        Host.Frames(10);
    }

    /// <summary>
    /// Places a ground item with a trigger collider at x; weapon 1 marks a weapon pickup.
    /// </summary>
    GameObject Ground(string name, int id, int weapon = 0, float x = 0)
    {
        var go = Obj(name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        var it = go.AddComponent<item>();
        it.itemID = id; it.weapon = weapon;
        return go;
    }

    [Fact]
    public void StandingOnAGroundItemPicksItUpIntoTheBagWithALogLine()
    {
        Build(1);
        var ore = Ground("item_ore", 7);
        Host.Frames(30);
        Assert.True(character.GetComponent<move>().slider1.activeSelf);
        character.GetComponent<move>().muki = "左"; // the gauge turns with the walker
        Host.Frame();
        // A quaternion y of magnitude 1 is a 180-degree turn about y.
        Assert.Equal(1f, Mathf.Abs(character.GetComponent<move>().slider1.transform.rotation.y));
        Host.Frames(39);
        // After 70 frames in all on the item, it is taken; the saved getflag key uses the object's
        // name.
        Assert.True(ore == null);
        Assert.False(character.GetComponent<move>().slider1.activeSelf);
        Assert.Equal("Ore", log[0].text);
        Assert.Equal((1, 1), (itemlist.item[7].Istock, ItemScene.Saved(7).Istock));
        Assert.Equal("1", ItemScene.Count(s.main[1]));
        Assert.Equal(1, PlayerPrefs.GetInt("getflag_item_ore"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PickingUpAWeaponEquipsIt()
    {
        Build(1);
        Ground("item_gun", 15, 1);
        Host.Frames(70);
        Assert.Equal(1, weaponbtn.mode);
        Assert.Equal("btn_weapon_gun_on", s.weapons[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains(Inventory.other, d => d.id == 15);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFullBagRefusesByWeightAndByKindButStacksWhatItHolds()
    {
        Build(0, (0, 1, 0), (1, 1, 0), (2, 1, 0), (3, 1, 0), (4, 1, 0), (5, 1, 0));
        // Six kinds in the bag at weight 12 are the starting point.
        Assert.Equal((6, 12), (Inventory.Invent.Count, Inventory.weight));
        Ground("item_ore", 7);
        Host.Frames(65);
        // Ore is a seventh kind, so it is refused and the Japanese log text says so.
        Assert.Equal("アイテム枠がいっぱいです", log[0].text);
        Ground("item_stone", 5, 0, 5f);
        // The character moves onto the stone at x 5.
        character.transform.position = new Vector3(5f, 0, 0);
        Host.Frames(65);
        // A kind already held stacks even with the bag full: its stock goes from 1 to 2 and the
        // weight from 12 to 13.
        Assert.Equal(("エナジーストーン小", 2, 13), (log[1].text, itemlist.item[5].Istock, Inventory.weight));
        // With the cap now equal to the current weight of 13, one more stone is refused by weight.
        mainstatus.MAXWeight = 13;
        Ground("item_stone2", 5, 0, 5f);
        Host.Frames(65);
        Assert.Equal(("アイテム重量がいっぱいです", 2), (log[2].text, itemlist.item[5].Istock));
        Assert.Equal(0, itemlist.item[7].Istock);
    }

    [Fact]
    public void ThePickaxeDigsAVeinUntilItIsEmptyAndTheCollectButtonTakesTheBody()
    {
        Build(1);
        var prefab = Host.MakeAsset(Obj("ore"));
        prefab.AddComponent<item>().itemID = 7;
        var vein = Obj("koumyaku_a");
        vein.AddComponent<SpriteRenderer>();
        var k = vein.AddComponent<koumyaku>();
        k._image = Obj("koumyakuImage", vein);
        k._image.AddComponent<SpriteRenderer>();
        // maxhori 2 and a single 100-percent entry make a full vein give two ores.
        k.maxhori = 2;
        k.getitem = new[] { new koumyaku.GetItem { itemObj = prefab, probability = 100 } };
        // Builds a btnScript of the given kind with an animated btn child and a spaced label; kind
        // 1 digs and kind 3 collects.
        btnScript Button(string name, int kind, GameObject parent)
        {
            var b = Obj(name, parent).AddComponent<btnScript>();
            b.kind = kind;
            b.btn = Obj("btn", b.gameObject);
            b.btn.AddComponent<Animator>();
            b.btnText = TitleSceneSetup.Label("Text", b.gameObject);
            b.btnText.gameObject.AddComponent<LetterSpacing>();
            return b;
        }
        var dig = Button("btnCanvas", 1, vein);
        Host.Frames(2);
        Assert.Equal("Dig", dig.btnText.text);
        // 120 frames of holding empty the vein. The button then hides, the vein image goes
        // transparent and a time is saved under the vein's name.
        for (int i = 0; i < 120; i++) { dig.pickelBtnDown(); Host.Frame(); }
        dig.pickelBtnUp();
        Host.Frame();
        Assert.Equal(2, itemlist.item[7].Istock);
        Assert.Equal(("Ore", "Ore"), (log[0].text, log[1].text));
        Assert.False(dig.gameObject.activeSelf);
        Assert.Equal(0f, vein.transform.Find("koumyakuImage").GetComponent<SpriteRenderer>().color.a);
        Assert.NotEqual("", PlayerPrefs.GetString("item_koumyaku_a"));

        var body = Obj("shitai");
        // With no parent, the collect button acts on the "shitai" object in the scene.
        var collect = Button("collect", 3, null);
        Host.Frame();
        collect.getItaiBtnDown();
        Host.Frames(2);
        collect.getItaiBtnUp();
        Assert.Equal(("Collect", "Dead bodies", 1), (collect.btnText.text, log[2].text, itemlist.item[10].Istock));
        Assert.True(body == null);
        // The taken body is listed as its name joined to the scene name.
        Assert.Contains("shitai,title", SaveData.GetList(KeyHelper.getKey(KEY.getlist), new System.Collections.Generic.List<string>()));
        var t = DateTime.Now.AddMinutes(-6); // past the vein's wait: it is back, full
        // The saved time is Year/Month/Day/Hour/Minute/Second without zero padding. Setting it 6
        // minutes back makes the vein full again on the next frame.
        PlayerPrefs.SetString("item_koumyaku_a", t.Year + "/" + t.Month + "/" + t.Day + "/" + t.Hour + "/" + t.Minute + "/" + t.Second);
        Host.Frame();
        Assert.True(dig.gameObject.activeSelf);
        for (int i = 0; i < 120; i++) { dig.pickelBtnDown(); Host.Frame(); }
        dig.pickelBtnUp();
        Host.Frame();
        Assert.Equal(4, itemlist.item[7].Istock);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASpotRespawnsItsItemOnlyAfterItsTime()
    {
        Build(1);
        var prefab = Host.MakeAsset(Obj("leaf"));
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        prefab.AddComponent<item>().itemID = 6;
        var spot = Obj("spot").AddComponent<itempoint>();
        spot.itemObj = prefab; spot.itemtag = "a1";
        // The spot spawns item_a1, and the character picks it up within 65 frames.
        Host.Frames(65);
        Assert.Equal(1, itemlist.item[6].Istock);
        Assert.Null(GameObject.Find("item_a1"));
        // 600 frames later nothing is back, because the spot waits on the saved clock time.
        Host.Frames(600);
        Assert.Null(GameObject.Find("item_a1"));
        // Five minutes back is enough for the spot to respawn on the next frame.
        var t = DateTime.Now.AddMinutes(-5);
        PlayerPrefs.SetString("item_a1", t.Year + "/" + t.Month + "/" + t.Day + "/" + t.Hour + "/" + t.Minute + "/" + t.Second);
        Host.Frame();
        Assert.NotNull(GameObject.Find("item_a1"));
        Host.Frames(65);
        Assert.Equal(2, itemlist.item[6].Istock);
        Assert.Empty(Host.Errors);
    }
}
