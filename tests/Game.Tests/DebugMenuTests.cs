/*
 * Tests the debug menu against a world scene that Scene builds by hand. Scene resets the host to
 * main_a3 and creates the catalogue, an empty bag and a 128-by-128 map grid and texture, then
 * wires every dropdown, field, button and toggle the menu reads. The loaded list collects each
 * scene name the host's scene builder is asked for, so a reload can be checked without a real
 * scene. Tests call the menu's button handlers directly and advance a frame where the effect shows
 * later, such as scene loads and the map completion text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugMenuTests : GameTest
{
    /// <summary>
    /// Set by Scene, so tests read it only after calling Scene.
    /// </summary>
    debag menu;
    readonly List<string> loaded = new List<string>();

    // A world scene with the catalogue, the bag, the buggy (not driving) and the debug window's controls.
    debag Scene()
    {
        // Resetting to main_a3 is what makes the purchase reset's reload list equal to main_a3.
        Host.Reset("main_a3", dataPath);
        TitleTests.Lang(0);
        move.movemode = 0;
        TitleSceneSetup.Common();
        Obj("itemlist").AddComponent<itemlist>();
        Obj("buggy").AddComponent<buggy>().enabled = false;
        // One frame lets itemlist build the catalogue. The static bag lists are then replaced with
        // empty ones so no earlier entries remain.
        Host.Frames(1);
        Inventory.Invent = new List<itemdata>();
        Inventory.other = new List<itemdata>();
        // The map grid must cover index [70, 68], which the map point test reads.
        map.sel = new int[128, 128];
        map.texture = new Texture2D(128, 128);
        Host.SceneBuilder += loaded.Add;

        var canvas = Obj("DebugCanvas");
        menu = canvas.AddComponent<debag>();
        // The window starts inactive, and OpenBtn is expected to show it.
        menu.DebugWindow = Obj("DebugWindow", canvas, false);
        menu.Debug1 = Obj("Debug1", menu.DebugWindow);
        menu.Debug2 = Obj("Debug2", menu.DebugWindow, false);
        GameObject w = menu.DebugWindow;
        menu.drop_itemlist = Obj("items", w).AddComponent<Dropdown>();
        menu.drop_scenelist = Obj("scenes", w).AddComponent<Dropdown>();
        menu.drop_buggyscenelist = Obj("buggyScenes", w).AddComponent<Dropdown>();
        menu.field_itemnum = Obj("num", w).AddComponent<InputField>();
        menu.field_batterylevel = Obj("battery", w).AddComponent<InputField>();
        menu.field_lifelevel = Obj("life", w).AddComponent<InputField>();
        menu.field_knifelevel = Obj("knife", w).AddComponent<InputField>();
        menu.sceneLeftBtn = Obj("left", w).AddComponent<Button>();
        menu.sceneRightBtn = Obj("right", w).AddComponent<Button>();
        menu.mapcompText = TitleSceneSetup.Label("mapcomp", w);
        menu.mapToggles = new[] { "a1", "b7", "dcave" }.Select(n => Obj(n, w).AddComponent<Toggle>()).ToArray();
        return menu;
    }

    /// <summary>
    /// Returns -1 when no option has that text, so tests depend on the option names being present.
    /// </summary>
    static int Option(Dropdown d, string text) => d.options.FindIndex(o => o.text == text);

    // Open, add items, set levels, mark map sections, then teleport.
    [Fact]
    public void DebugMenuAddsItemsSetsLevelsMarksTheMapAndTeleports()
    {
        Scene();
        menu.OpenBtn();
        Assert.True(menu.DebugWindow.activeSelf);
        // Opening sets movemode to 1, fills the item dropdown with 21 options and sets the battery
        // field to "1".
        Assert.Equal((1, 21, "1"), (move.movemode, menu.drop_itemlist.options.Count, menu.field_batterylevel.text));
        Assert.True(menu.mapToggles.All(t => !t.isOn));

        menu.drop_itemlist.value = Option(menu.drop_itemlist, "石");
        menu.field_itemnum.text = "5";
        // The field goes from 5 to 6 with plus, and the add leaves item 17 at 6. The field and
        // dropdown then reset to "1" and the first option.
        menu.ItemPlusBtn();
        menu.ItemAddBtn();
        Assert.Equal(6, itemlist.item[17].Istock);
        Assert.Equal(("1", 0), (menu.field_itemnum.text, menu.drop_itemlist.value));

        menu.BatteryLevelPlusBtn();
        menu.BatteryLevelSetBtn();
        menu.KnfeLevelPlusBtn();
        menu.KnfeLevelSetBtn();
        // After plus and set on each, the saved battery level reads 7 and MAXKnife reads 2.
        Assert.Equal((7, 2), (SaveData.GetInt(KEY.batteryLevel.getKey(), 0), mainstatus.MAXKnife));

        menu.mapToggles[0].isOn = true;
        menu.MapToggle(menu.mapToggles[0].gameObject);
        Host.Frames(1);
        // One marked section gives 3% completion. MapPointSetBtn then saves 7 map entries and
        // marks grid cell [70, 68].
        Assert.Equal("踏破率：3%", menu.mapcompText.text);
        menu.MapPointSetBtn();
        Assert.Equal(7, SaveData.GetList(KEY.initMap.getKey(), new List<string>()).Count);
        Assert.Equal(1, map.sel[70, 68]);

        menu.drop_scenelist.value = Option(menu.drop_scenelist, "main_b2");
        menu.SceneSetLeftBtn();
        Host.Frames(1);
        // The left button loads main_b2 a frame later, drops movemode to 0 and saves main_b2 as
        // the start scene.
        Assert.Equal(("main_b2", 0), (Host.SceneName, move.movemode));
        Assert.Equal("main_b2", SaveData.GetString(KEY.initScene.getKey(), ""));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PurchaseResetTakesTheDroneAndReloadsTheScene()
    {
        Scene();
        SaveData.SetBool(KEY.Store_Drone.getKey(), true);
        SaveData.SetInt(KEY.Maxinventory.getKey(), 12);
        Inventory.itemupdate(itemlist.item[22], 0, new[] { 1 });
        mainstatus.MAXInventory = 12;
        // The purchase reset takes the drone's stock from 1 to 0, cuts MAXInventory from 12 to 6,
        // clears the drone flag and reloads main_a3 exactly once.
        menu.KakinResetBtn();
        Host.Frames(1);
        Assert.Equal((0, 6), (itemlist.item[22].Istock, mainstatus.MAXInventory));
        Assert.False(SaveData.GetBool(KEY.Store_Drone.getKey(), false));
        Assert.Equal(new List<string> { "main_a3" }, loaded);
    }

    [Fact]
    public void AllResetStartsAgainInMain2AndEndingButtonPlaysTheEnding()
    {
        Scene();
        SaveData.SetString(KEY.initScene.getKey(), "main_a3");
        SaveData.SetBool(KEY.Store_Bag1.getKey(), true);
        mainstatus.MAXHP = 9;
        menu.AllResetBtn();
        Host.Frames(1);
        // A full reset loads main2 and sets MAXHP back to 6. It clears the start scene but keeps
        // the Store_Bag1 flag.
        Assert.Equal(("main2", 6), (Host.SceneName, mainstatus.MAXHP));
        Assert.Equal(("", true), (SaveData.GetString(KEY.initScene.getKey(), ""), SaveData.GetBool(KEY.Store_Bag1.getKey(), false)));

        // Scene is built again because the reset left main2. The ending button saves kind 3 and
        // loads ending.
        Scene().moveEndingBtn(3);
        Host.Frames(1);
        Assert.Equal(("ending", 3), (Host.SceneName, SaveData.GetInt(KEY.endingKind.getKey(), 0)));
    }

    [Fact]
    public void DebugDialogClosesTheGameOverPromptAndItself()
    {
        // Uses no Scene: the host is still at title from the base constructor.
        var gameOver = Obj("GameOver");
        var over = gameOver.AddComponent<gameoverbtn>();
        over.Gameend = Obj("Gameend", gameOver);
        over.Continue = Obj("Continue", gameOver);
        over.ErrorWindow = Obj("Error", gameOver);
        over.Gameoverbtn = Obj("Buttons", gameOver, false);
        TitleSceneSetup.Common();
        var dialog = Obj("DebugDialog(Clone)", gameOver).AddComponent<debugDialog>();
        over.setDialog();
        dialog.closebtn();
        Host.Frames(1);
        Assert.True(over.Gameoverbtn.activeSelf && !over.Continue.activeSelf);
        // Unity objects compare false once destroyed, so this asserts that closing removed the
        // dialog.
        Assert.False(dialog);
    }
}
