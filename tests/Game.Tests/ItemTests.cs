/*
 * Builds and checks the item parts of a game scene. ItemScene.Build resets static game state,
 * optionally saves a catalogue with chosen stocks, and creates the camera, the catalogue, three
 * weapon buttons, the radar, and twelve main and twelve other slots wired to one Inventory. Slots
 * have a child Image for the icon and a c1 label for the count, which Count and Icon read back;
 * Saved reads the stored list fresh each time. The tests cover the first-run catalogue,
 * itemupdate's add, decrease and clear, and restoring a saved list with language names, bought
 * bags and the drone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The host's part for the game scene's item parts: catalogue, bag window, weapon buttons, radar.</summary>
public class ItemScene
{
    /// <summary>
    /// Holds what tests and ItemWindow need: the inventory, the shared name and description labels,
    /// and the slot arrays.
    /// </summary>
    public Inventory inv;
    public GameObject canvas, pop, popusebtn, alert, weaponWindow;
    public GameObject[] main = new GameObject[12], other = new GameObject[12];
    public weaponbtn[] weapons = new weaponbtn[3];
    public itemRadar radar;
    public Text name, exp;

    static GameObject Obj(string n, GameObject p = null, bool active = true) => TitleSceneSetup.Obj(n, p, active);
    static Text Label(string n, GameObject p) => TitleSceneSetup.Label(n, p);

    /// <summary>
    /// A slot with a background image, a child icon image and a c1 count label, matching what Count
    /// and Icon look up.
    /// </summary>
    public static GameObject Slot(string n, GameObject parent)
    {
        var go = Obj(n, parent);
        go.AddComponent<Image>();
        Obj("Image", go).AddComponent<Image>();
        Label("c1", go);
        return go;
    }

    public static ItemScene Build(int language, params (int id, int bag, int chest)[] stocks)
    {
        // Static fields outlive a scene, so each one the item parts read is reset here.
        SystemScript.language = language;
        move.movemode = 0;
        buggy.batteryuseflag = false;
        mainstatus.MAXWeight = 60;
        weaponbtn.gun = weaponbtn.knife = weaponbtn.stone = false;
        itemRadar.rader = false;
        itemlog.List.Clear(); itemlog.ListG.Clear();
        // With no stocks, nothing is saved and itemlist builds its default catalogue on its first
        // run.
        if (stocks.Length > 0) Save(stocks);
        var s = new ItemScene();
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Obj("itemlist").AddComponent<itemlist>();

        s.weaponWindow = Obj("battleUI_weponWindow");
        for (int i = 0; i < 3; i++)
        {
            var w = Obj("weapon" + (i + 1), s.weaponWindow);
            w.AddComponent<SpriteRenderer>();
            s.weapons[i] = w.AddComponent<weaponbtn>();
            Obj("btn_weapon_none" + (i + 1), s.weaponWindow);
        }
        // Every weapon button gets all three buttons, so each can switch the others.
        foreach (var w in s.weapons) { w.bb1 = s.weapons[0].gameObject; w.bb2 = s.weapons[1].gameObject; w.bb3 = s.weapons[2].gameObject; }
        var radar = Obj("itemRadarM");
        radar.AddComponent<SpriteRenderer>().enabled = false;
        s.radar = radar.AddComponent<itemRadar>();
        s.radar.obj = new[] { Obj("anchor0", radar), Obj("anchor1", radar) };
        Label("stonetext", null);

        s.canvas = Obj("MainCanvas");
        s.name = Label("name", s.canvas);
        s.exp = Label("exp", s.canvas);
        s.alert = Obj("alert", s.canvas, false);
        Label("Text", s.alert);
        Label("Text", Obj("okbtn", s.alert));
        s.pop = Obj("itemList_popup_base", s.canvas, false);
        s.popusebtn = Obj("use", s.pop);
        // Each index pairs a main slot with an other slot. Both share the name label, the
        // description label and the pop-up.
        for (int i = 0; i < 12; i++)
        {
            var m = s.main[i] = Slot("main" + i, s.canvas);
            var mb = m.AddComponent<mainitembtn>();
            mb.no = i; mb.t1 = s.name; mb.t2 = s.exp; mb.pop = s.pop; mb.popusebtn = s.popusebtn;
            mb.S2 = new Sprite { name = "empty" }; mb.S3 = new Sprite { name = "locked" };
            var o = s.other[i] = Slot("other" + i, s.canvas);
            var ob = o.AddComponent<otheritembtn>();
            ob.no = i; ob.t1 = s.name; ob.t2 = s.exp; ob.t3 = o.transform.Find("c1").GetComponent<Text>(); ob.pop = s.pop; ob.popusebtn = s.popusebtn;
        }
        var inv = s.inv = s.canvas.AddComponent<Inventory>();
        inv.slider = Obj("weight", s.canvas).AddComponent<Slider>();
        inv.fill = Obj("fill", s.canvas);
        inv.fill.AddComponent<Image>();
        inv.S1 = new Sprite { name = "heavy" }; inv.S2 = new Sprite { name = "light" };
        inv.mainbtn = s.main; inv.otherbtn = s.other;
        return s;
    }

    /// <summary>A saved list: the default catalogue with these bag and chest stocks.</summary>
    public static void Save(params (int id, int bag, int chest)[] stocks)
    {
        // Ids 0–14 take the listed weights with kind 0, ids 15–17 have kind 1 and ids 18–23 kind
        // 2, all at weight 0. For example, id 7 has weight 1 and kind 0.
        int[] weight = { 3, 2, 1, 3, 2, 1, 1, 1, 1, 1, 5, 1, 1, 1, 1 }, kouka = { 1, 2, 3, 0, 0, 0, 0, 0, 4, 0, 0, 0, 0, 5, 6, 3, 4, 5, 8, 1, 2, 0, 6, 7 };
        var l = Enumerable.Range(0, 24).Select(i => new itemdata("x", i, i < 15 ? weight[i] : 0, i < 15 ? 0 : i < 18 ? 1 : 2, kouka[i], "", 0, 0, "Item/i" + i)).ToList();
        // Only listed ids get stocks; every other entry keeps 0 in both bag and chest.
        foreach (var (id, bag, chest) in stocks) { var d = l[id]; d.Istock = bag; d.Sstock = chest; l[id] = d; }
        SaveData.SetList(KeyHelper.getKey(KEY.itemlist), l);
    }

    public static string Count(GameObject slot) => slot.transform.Find("c1").GetComponent<Text>().text;
    public static string Icon(GameObject slot) => slot.transform.Find("Image").GetComponent<Image>().sprite?.name;
    public static itemdata Saved(int id) => SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new List<itemdata>())[id];
}

public class ItemTests : GameTest
{
    [Fact]
    public void FirstRunBuildsTheCatalogueAndTheBagShowsItsSlotsAndWeight()
    {
        var s = ItemScene.Build(1);
        Host.Frames(10);
        Assert.Equal(24, itemlist.item.Count);
        Assert.Equal("Space food", ItemScene.Saved(8).name);
        // In English on a first run, item 8 sits in the first slot with 5 units and its icon.
        Assert.Equal(("5", "utyuusyoku"), (ItemScene.Count(s.main[0]), ItemScene.Icon(s.main[0])));
        Assert.Equal("", ItemScene.Count(s.main[1]));
        // Ids 16, 21 and 23 go to the other list, and the bag weight is 5.
        Assert.Equal(new[] { 16, 21, 23 }, Inventory.other.Select(d => d.id));
        Assert.Equal((5, 5f, "light"), (Inventory.weight, s.inv.slider.value, s.inv.fill.GetComponent<Image>().sprite.name));

        // Add, decrease and clear through itemupdate: the slots follow and the list is saved.
        Inventory.itemupdate(itemlist.item[7], 0, new[] { 3 });
        Inventory.itemupdate(itemlist.item[8], 2, new[] { 2 });
        Host.Frame();
        Assert.Equal(new[] { "3", "3" }, new[] { ItemScene.Count(s.main[0]), ItemScene.Count(s.main[1]) });
        Assert.Equal((3, 3, 6), (ItemScene.Saved(7).Istock, ItemScene.Saved(8).Istock, Inventory.weight));
        // Mode 1 clears the ore, so only the food remains in slot 0 and the weight falls to 3.
        Inventory.itemupdate(itemlist.item[7], 1, new[] { 1 });
        Host.Frame();
        Assert.Equal(("3", "", 3), (ItemScene.Count(s.main[0]), ItemScene.Count(s.main[1]), Inventory.weight));
        Assert.Equal(0, ItemScene.Saved(7).Istock);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASavedListTakesTheLanguagesNamesAndBoughtBagsAndDroneAreRestored()
    {
        ItemScene.Save((8, 2, 0), (22, 0, 0));
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Bag1), true);
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Bag2), true);
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Drone), true);
        var s = ItemScene.Build(0);
        Host.Frames(10);
        Assert.Empty(Host.Errors);
        // With language 0, the saved name and description change while the stock of 2 is kept.
        // Buying the drone sets its bag stock to 1.
        Assert.Equal(("宇宙食", "おいしい", 2), (ItemScene.Saved(8).name, ItemScene.Saved(8).exp, ItemScene.Saved(8).Istock));
        Assert.Equal("ドローン", itemlist.item[22].name);
        Assert.Equal(1, ItemScene.Saved(22).Istock);
        // Two bought bags give 12 slots, so slot 11 shows the empty sprite.
        Assert.Equal(12, mainstatus.MAXInventory);
        Assert.Equal("empty", s.main[11].GetComponent<Image>().sprite.name);

        // One bag bought gives 9 slots; the rest are shown locked.
        Host.Reset("title", dataPath);
        SaveData.SetBool(KeyHelper.getKey(KEY.Store_Bag2), false);
        s = ItemScene.Build(1);
        Host.Frames(10);
        Assert.Equal((9, "Space food"), (mainstatus.MAXInventory, itemlist.item[8].name));
        Assert.Equal(("empty", "locked"), (s.main[8].GetComponent<Image>().sprite.name, s.main[9].GetComponent<Image>().sprite.name));
    }
}
