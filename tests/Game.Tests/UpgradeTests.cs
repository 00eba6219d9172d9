/*
 * Tests the ship's upgrade panel (kyoka), opened through ShipScenes.Open with chosen maximums and
 * a given list of bag and chest items. It checks costs and level labels, paying from the bag
 * before the chest, shortages, the top level, the knife level after a restart, and the texts in
 * each language. Stock reads both counts of one item id, and Goals reads the saved list of cleared
 * goals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
    /// <summary>
    /// Single throws if the id is missing or appears twice, so each test lists every id once.
    /// </summary>
    static (int bag, int chest) Stock(int id) => itemlist.item.Where(i => i.id == id).Select(i => (i.Istock, i.Sstock)).Single();
    static List<int> Goals() => SaveData.GetList(KeyHelper.getKey(KEY.goalclearedlist), new List<int>());

    /// <summary>
    /// Replaces itemlist.item outright, so only the given items exist during the test.
    /// </summary>
    static ShipScenes.Set Open(int battery, int life, params itemdata[] items)
    {
        ShipTests.Lang(1);
        (mainstatus.MAXbattery, mainstatus.MAXHP) = (battery, life);
        itemlist.item = items.ToList();
        return ShipScenes.Open(0);
    }

    [Fact]
    public void BatteryUpgradePaysOreFromTheBagThenTheChestAndRaisesTheLevel()
    {
        // Item(7, 3, 20) puts 3 in the bag and 20 in the chest, 23 in all. The cost of 10 takes
        // all 3 from the bag and 7 from the chest, which leaves (0, 13).
        var k = Open(6, 6, ShipScenes.Item(7, 3, 20)).kyoka;
        Assert.Equal(("LV 1", "LV 1 → LV 2", "10", "23"), (k.BLV.text, k.CLV.text, k.kousekiuse.text, k.kouseki2.text));
        k.KYOKA(); // the upgrade button
        // 0.6 seconds let the upgrade's delay pass before the results are read.
        Host.Seconds(0.6f);
        Assert.Equal(7, mainstatus.MAXbattery);
        Assert.Equal((0, 13), Stock(7));
        // The batteryLevel key holds the new maximum of 7, not the level 2.
        Assert.Equal(7, SaveData.GetInt(KeyHelper.getKey(KEY.batteryLevel), 0));
        Assert.Equal(13, SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new List<itemdata>())[0].Sstock);
        Assert.True(k.popupWindow.activeSelf);
        Assert.Equal(("BATTERY", "1", "2", "LV 2 → LV 3"), (k.kindText.text, k.levelBefore.text, k.levelAfter.text, k.CLV.text));
        k.closePopup();
        // Closing the popup clears goal 1.
        Assert.Equal(new[] { 1 }, Goals());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewMaterialsShowTheShortageAndSpendNothing()
    {
        var k = Open(6, 8, ShipScenes.Item(7, 2, 0), ShipScenes.Item(9, 4, 9), ShipScenes.Item(17, 0, 4)).kyoka;
        Assert.True(k.nokouseki.gameObject.activeSelf); // battery: 10 ore, 2 held
        Assert.Equal(new Color(1, 0, 0), k.kousekiuse.color);
        k.pushL();
        // Life needs 14 and 4 + 9 = 13 are held, so this shortage shows as well.
        Assert.Equal(("14", "13"), (k.seniuse.text, k.seni2.text));
        Assert.True(k.noseni.gameObject.activeSelf);
        k.KYOKA();
        k.pushWepon(); // knife: 3 ore and 5 stones
        Assert.True(k.wepon_nokouseki.gameObject.activeSelf);
        Assert.True(k.nostone.gameObject.activeSelf);
        k.weponKyoka();
        Host.Seconds(0.6f);
        // None of the three attempted upgrades changed any maximum, level or stock.
        Assert.Equal((6, 8, 1), (mainstatus.MAXbattery, mainstatus.MAXHP, SaveData.GetInt(KeyHelper.getKey(KEY.initKnifeLevel), 1)));
        Assert.Equal(new[] { (2, 0), (4, 9), (0, 4) }, new[] { 7, 9, 17 }.Select(Stock));
        Assert.False(k.popupWindow.activeSelf);
    }

    [Fact]
    public void AtTheTopLevelTheUpgradeIsHiddenAndDoesNothing()
    {
        SaveData.SetInt(KeyHelper.getKey(KEY.initKnifeLevel), 5);
        // A battery of 12 and a saved knife level of 5 already show MAX. Life 11 is one step below
        // it.
        var k = Open(12, 11, ShipScenes.Item(7, 50, 0), ShipScenes.Item(9, 50, 0), ShipScenes.Item(17, 50, 0)).kyoka;
        var btn = k.soubiWindow.transform.Find("statusupbtn").gameObject;
        Assert.Equal(("MAX", "MAX", "0", false), (k.BLV.text, k.CLV.text, k.kousekiuse.text, btn.activeSelf));
        k.KYOKA();
        k.pushL(); // life 11: one step left, to MAX
        Assert.Equal(("LV 6", "LV 6 → MAX", "26", true), (k.LLV.text, k.CLV.text, k.seniuse.text, btn.activeSelf));
        k.KYOKA();
        Host.Seconds(0.6f);
        k.closePopup();
        k.pushL();
        // The last life step costs 26, so item 9's bag count goes from 50 to 24, MAXHP becomes 12
        // and goal 6 is cleared.
        Assert.Equal(("MAX", false, 12, 24), (k.LLV.text, btn.activeSelf, mainstatus.MAXHP, Stock(9).Item1));
        Assert.Equal(new[] { 6 }, Goals());
        k.pushWepon();
        Assert.Equal("Lv MAX", k.KnifeLevelText.text);
        Assert.False(k.weponWindow.transform.Find("statusupbtn").gameObject.activeSelf);
        k.weponKyoka();
        // Upgrade calls at the top level spend nothing: ore and stones stay at 50.
        Assert.Equal((12, 50, 50), (mainstatus.MAXbattery, Stock(7).Item1, Stock(17).Item1));
    }

    [Fact]
    public void TheKnifeLevelSurvivesARestartInTheStatusMenuAndTheKnife()
    {
        var k = Open(6, 6, ShipScenes.Item(7, 1, 9), ShipScenes.Item(17, 6, 0)).kyoka;
        k.pushWepon();
        k.weponKyoka();
        Host.Seconds(0.6f);
        Assert.Equal("KNIFE", k.kindText.text);
        k.closePopup();
        Assert.Equal((2, "Lv 2"), (mainstatus.MAXKnife, k.KnifeLevelText.text));
        // The knife costs 3 ore and 5 stones. Ore is paid 1 from the bag and 2 from the chest,
        // giving (0, 7), and stones go 6 - 5, giving (1, 0).
        Assert.Equal(new[] { (0, 7), (1, 0) }, new[] { 7, 17 }.Select(Stock));
        Assert.Equal(new[] { 7 }, Goals());

        Host.Reset("main2", dataPath); // a new run of the game
        // MAXKnife is set back to 1, so the level 2 shown after the reset must come from saved
        // data.
        mainstatus.MAXKnife = 1;
        var s = ShipScenes.BuildMain2(Vector3.zero);
        s.chara.AddComponent<attack>();
        var enemy = new GameObject("enemy").AddComponent<enemyAI>();
        enemy.enemyHP = 10;
        s.chara.GetComponent<move>().nearObj = enemy.gameObject;
        var menu = TitleSceneSetup.Obj("status", null, false).AddComponent<menustatus>();
        ShipScenes.Fill(menu);
        // The three gauge fields share one array of six objects.
        menu.batteryGage = menu.lifeGage = menu.knifeGage = Enumerable.Range(0, 6).Select(i => new GameObject("g" + i)).ToArray();
        (map.texture, map.sel) = (new Texture2D(1, 1), new int[1, 1]);
        Host.Frame();
        menu.gameObject.SetActive(true); // the menu's status tab
        s.chara.GetComponent<attack>().attack2(); // the knife's strike
        // At knife level 2 the strike takes the enemy's HP from 10 to 8.
        Assert.Equal(("LV2", 8), (menu.knifeLvText.text, enemy.enemyHP));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0, "装備強化", "素材が足りません", "主生命維持装置のバッテリーを増やします。")]
    [InlineData(1, "Upgrade equipment", "Material shortage", "Raise power the battery of the space suit, life-support systems")]
    public void TextsFollowTheLanguage(int language, string title, string shortage, string battery)
    {
        ShipTests.Lang(language);
        var k = ShipScenes.Open(0).kyoka;
        Assert.Equal((title, shortage, battery), (k.languageObjects[0].text, k.nostone.text, k.t1.text));
    }
}
