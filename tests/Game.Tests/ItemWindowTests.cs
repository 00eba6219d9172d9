/*
 * Adds the item window on top of an ItemScene: tabs, the slot pop-up with use and dump, the dump
 * quantity chooser, the battery target chooser, and tagged battery and HP parts. Use opens a
 * slot's pop-up and presses its use button; Alert reads the alert text. The tests open and close
 * the window, use and dump items, handle full life or battery with an alert, and charge either the
 * suit or the buggy near the buggy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The item window over the item scene: tabs, the slot pop-up and its quantity and battery choosers, battery and life.</summary>
public class ItemWindow
{
    public ItemScene s;
    public itembtn menu;
    public itemlistpopbtn pop;
    public itemlistpopsuteru dump;
    public itemlistpopuseselect chooser;
    public GameObject window, coldDrink;

    static GameObject Obj(string n, GameObject p = null, bool active = true) => TitleSceneSetup.Obj(n, p, active);
    static Text Label(string n, GameObject p) => TitleSceneSetup.Label(n, p);
    /// <summary>
    /// Four text labels named l0 to l3, used as a chooser's language texts.
    /// </summary>
    static Text[] Labels(GameObject p) => Enumerable.Range(0, 4).Select(i => Label("l" + i, p)).ToArray();

    public static ItemWindow Build(int language, params (int id, int bag, int chest)[] stocks)
    {
        var w = new ItemWindow { s = ItemScene.Build(language, stocks) };
        var c = w.s.canvas;
        var tab = Obj("weapontab", c).AddComponent<weapontab>();
        // Every tab window field shares one inactive object.
        tab.window1 = tab.window2 = tab.window3 = tab.window4 = tab.window6 = tab.window7 = tab.window8 = tab.window9 = tab.window10 = Obj("w", c, false);
        // Battery and HP are built alike, each tagged so it can be found by tag. Host.Set assigns
        // the slider, frame and effect fields by name, and only HP gets the D label.
        foreach (var (tag, part) in new[] { ("battery", typeof(battery)), ("hp", typeof(HP)) })
        {
            var g = Obj(tag, c);
            g.tag = tag;
            var b = g.AddComponent(part);
            Host.Set(b, "slider", Obj("slider", g).AddComponent<Slider>());
            Host.Set(b, "waku", Obj("waku", g));
            var effect = Obj("effect", g, false);
            effect.AddComponent<ParticleSystem>();
            Host.Set(b, "effect", effect);
            if (b is HP h) h.D = Label("D", g);
        }
        var m = w.menu = c.AddComponent<itembtn>();
        m.itemwin = w.window = Obj("itemwindow", c, false);
        m.mbtn = Obj("menubtn", c);
        // Five tabs with buttons and on/off sprites; only page1 starts active.
        m.menuBtn = Enumerable.Range(0, 5).Select(i => { var b = Obj("tab" + i, w.window); b.AddComponent<Image>(); return b.AddComponent<Button>(); }).ToArray();
        m.onBtn = Enumerable.Range(0, 5).Select(i => new Sprite { name = "on" + i }).ToArray();
        m.offBtn = Enumerable.Range(0, 5).Select(i => new Sprite { name = "off" + i }).ToArray();
        m.itemmenu1 = Obj("page1", w.window); m.itemmenu2 = Obj("page2", w.window, false);
        m.itemmenu3 = Obj("page3", w.window, false); m.itemmenu4 = Obj("page4", w.window, false); m.itemmenu5 = Obj("page5", w.window, false);
        m.itemmenu3.AddComponent<menusetting>().creditWindow = Obj("credit", m.itemmenu3, false);
        m.main = Obj("mainlist", m.itemmenu1); m.other = Obj("otherlist", m.itemmenu1, false);
        m.t1 = w.s.name; m.t2 = w.s.exp;

        var p = w.pop = w.s.pop.AddComponent<itemlistpopbtn>();
        w.s.pop.AddComponent<itenlistpop>();
        p.tukaubtntext = Label("usetext", w.s.popusebtn);
        p.suterubtn = Obj("dump", w.s.pop);
        Label("Text", p.suterubtn);
        p.alertWindow = w.s.alert;
        p.coldDrink = w.coldDrink = Obj("coldDrink", c, false);
        p.hotDrink = Obj("hotDrink", c, false);
        p.coldDrink.AddComponent<Image>(); p.hotDrink.AddComponent<Image>();
        (p.Wbtn1, p.Wbtn2, p.Wbtn3) = (w.s.weapons[0].gameObject, w.s.weapons[1].gameObject, w.s.weapons[2].gameObject);
        p.suterupop = Obj("itemList_popup_base2", c, false);
        var d = w.dump = p.suterupop.AddComponent<itemlistpopsuteru>();
        (d.t1, d.t2, d.t3, d.languageObjects) = (Label("t1", p.suterupop), Label("t2", p.suterupop), Label("t3", p.suterupop), Labels(p.suterupop));
        d.i1 = Obj("i1", p.suterupop).AddComponent<Image>();
        p.selectpop = Obj("itemList_popup_base3", c, false);
        var u = w.chooser = p.selectpop.AddComponent<itemlistpopuseselect>();
        (u.itemName, u.itemNum, u.languageObjects, u.alertWindow) = (Label("n", p.selectpop), Label("c", p.selectpop), Labels(p.selectpop), w.s.alert);
        u.itemImage = Obj("i", p.selectpop).AddComponent<Image>();
        return w;
    }

    /// <summary>
    /// Opening the slot's pop-up first makes the use button act on that slot's item.
    /// </summary>
    public void Use(int slot) { s.main[slot].GetComponent<mainitembtn>().useset(); pop.tukau(); }
    public string Alert => s.alert.transform.Find("Text").GetComponent<Text>().text;
}

public class ItemWindowTests : GameTest
{
    [Fact]
    public void OpenUseDumpAndClose()
    {
        // Battery and life start at 100 when these are saved before the build.
        SaveData.SetInt(KeyHelper.getKey(KEY.initBattery), 100);
        SaveData.SetInt(KeyHelper.getKey(KEY.initHp), 100);
        var w = ItemWindow.Build(1, (0, 2, 0), (7, 5, 0), (8, 3, 0), (13, 1, 0));
        Host.Frames(10);
        w.menu.itemlistshow();
        w.menu.act(0);
        Assert.True(w.window.activeSelf);
        Assert.Equal((1, "on0", "off1"), (move.movemode, w.menu.menuBtn[0].image.sprite.name, w.menu.menuBtn[1].image.sprite.name));

        w.s.main[0].GetComponent<mainitembtn>().useset();
        Assert.True(w.s.pop.activeSelf);
        Assert.Equal(("Battery pack (L)", "Use", "Dump"), (w.s.name.text, w.pop.tukaubtntext.text, w.pop.suterubtn.transform.Find("Text").GetComponent<Text>().text));
        w.pop.tukau();
        // The battery pack takes the battery from 100 to the 180 maximum, saves it, and leaves 1
        // pack.
        Assert.Equal((180, 180, 1), (battery.Battery, SaveData.GetInt(KeyHelper.getKey(KEY.initBattery), 0), ItemScene.Saved(0).Istock));
        w.Use(2);
        // Food takes life from 100 to 160, saves it, and its stock goes from 3 to 2.
        Assert.Equal((160, 160, 2), (HP.hp, SaveData.GetInt(KeyHelper.getKey(KEY.initHp), 0), ItemScene.Saved(8).Istock));
        w.Use(3);
        // The drink starts a 120-second timer, shows the drink object, saves the flag, and uses up
        // its only unit.
        Assert.Equal((120f, true, true), (SystemScript.koukaTime_hot, w.coldDrink.activeSelf, SaveData.GetBool(KeyHelper.getKey(KEY.initHotDrinkFlag))));
        Assert.Equal(0, ItemScene.Saved(13).Istock);

        // Dump 2 of the 5 ores through the quantity chooser.
        w.s.main[1].GetComponent<mainitembtn>().useset();
        w.pop.suteru();
        // The chooser starts at 1 to dump, leaving 4 of 5 ore; plus makes it 2 and 3.
        Assert.Equal(("1", "4", "Ore"), (w.dump.t1.text, w.dump.t2.text, w.dump.t3.text));
        w.dump.plus();
        Assert.Equal(("2", "3"), (w.dump.t1.text, w.dump.t2.text));
        w.dump.steru();
        Assert.Equal((3, false), (ItemScene.Saved(7).Istock, w.dump.gameObject.activeSelf));
        Host.Frame();
        // The slots now show item 0 at 1, ore at 3 and food at 2, with the drink slot empty.
        Assert.Equal(new[] { "1", "3", "2", "" }, w.s.main.Take(4).Select(ItemScene.Count));

        // Releasing the mouse closes the pop-up on the next frame.
        Host.MouseUp();
        Host.Frame();
        Assert.False(w.s.pop.activeSelf);
        // A second show call closes the window and returns movemode to 0.
        w.menu.itemlistshow();
        Assert.Equal((false, 0), (w.window.activeSelf, move.movemode));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AtFullBatteryOrLifeAnItemOnlyAlerts()
    {
        var w = ItemWindow.Build(0, (0, 2, 0), (8, 3, 0));
        Host.Frames(10);
        w.Use(0);
        // At full battery, the Japanese alert appears and the stock stays at 2.
        Assert.Equal(("バッテリーは満タンです。", "はい", 180, 2), (w.Alert, w.s.alert.transform.Find("okbtn/Text").GetComponent<Text>().text, battery.Battery, itemlist.item[0].Istock));
        w.Use(1);
        // At full life the same happens, and the food stock stays at 3.
        Assert.Equal(("ライフは満タンです。", 180, 3), (w.Alert, HP.hp, itemlist.item[8].Istock));
        Assert.Equal("つかう", w.pop.tukaubtntext.text);
    }

    [Fact]
    public void NearTheBuggyABatteryChargesTheSuitOrTheBuggy()
    {
        SaveData.SetInt(KeyHelper.getKey(KEY.initBattery), 100);
        var w = ItemWindow.Build(1, (1, 1, 0), (2, 2, 0));
        Host.Frames(10);
        buggy.batteryuseflag = true;
        // Being near the buggy with it half charged makes a battery open the target chooser
        // instead of charging directly.
        buggy.buggybattery = 0.5f;
        w.Use(1);
        Host.Frame();
        // The chooser shows the 2 units held and offers the suit.
        Assert.Equal((true, "2", "Own space suit"), (w.chooser.gameObject.activeSelf, w.chooser.itemNum.text, w.chooser.languageObjects[1].text));
        w.chooser.useMe();
        // Charging the suit takes it from 100 to 140, saves it, and leaves 1 unit.
        Assert.Equal((140, 140, 1), (battery.Battery, SaveData.GetInt(KeyHelper.getKey(KEY.initBattery), 0), ItemScene.Saved(2).Istock));
        Assert.False(w.chooser.gameObject.activeSelf);
        w.Use(1);
        w.chooser.useBuggy();
        // Charging the buggy takes it from 0.5 to 1, saves it as a float, and uses the last unit.
        Assert.Equal((1f, 1f, 0), (buggy.buggybattery, SaveData.GetFloat(KeyHelper.getKey(KEY.initBuggyBattery), 0), ItemScene.Saved(2).Istock));
        Assert.False(w.chooser.gameObject.activeSelf);
        w.Use(0);
        w.chooser.useBuggy();
        // Once the buggy is full, it only alerts. The stock of item 1 stays 1 and the chooser
        // stays open.
        Assert.Equal(("Charging of the buggy is full", 1), (w.Alert, itemlist.item[1].Istock));
        Assert.True(w.chooser.gameObject.activeSelf);
    }
}
