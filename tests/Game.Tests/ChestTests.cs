/*
 * Tests the ship's chest, which moves stock between the bag (Istock) and the chest (Sstock) of
 * each catalogue item. ShipScenes.Item takes id, bag stock and chest stock. Open sets the
 * language, the bag's slot and weight limits and the catalogue, then fills the slots with set().
 * The tests choose a slot with push(), set the amount with plus(), all() or by typing into inp,
 * and move it with SOUKO() or ALLC().
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChestTests : GameTest
{
    static souko Open(int language, int slots, int weight, params itemdata[] items)
    {
        ShipTests.Lang(language);
        (mainstatus.MAXInventory, mainstatus.MAXWeight) = (slots, weight);
        itemlist.item = items.ToList();
        var s = ShipScenes.Open(2).souko;
        (s.S1, s.S2) = (new Sprite(), new Sprite());
        s.set();
        return s;
    }

    /// <summary>
    /// Reads each slot's private data field through Host.Get and its c1 count label, skipping blank
    /// labels. For example, "7x20,11x6" means ore 20 and jelly 6.
    /// </summary>
    static string Slots<T>(GameObject[] slots) => string.Join(",", slots.Where(b => b.transform.Find("c1").GetComponent<Text>().text != "")
        .Select(b => ((itemdata)Host.Get(b.GetComponent(typeof(T)), "data")).id + "x" + b.transform.Find("c1").GetComponent<Text>().text));
    /// <summary>
    /// Gives null while the alert is hidden.
    /// </summary>
    static string Alert(souko s) => s.alertWindow.activeSelf ? s.alertWindow.transform.Find("Text").GetComponent<Text>().text : null;
    /// <summary>
    /// The focus marker is a clone found by name, so null means no slot is chosen.
    /// </summary>
    static GameObject Forcus() => GameObject.Find("souko_0003_itemForcus(Clone)");

    [Fact]
    public void StockMovesBetweenTheChestAndTheBagAndIsSaved()
    {
        var s = Open(1, 6, 60, ShipScenes.Item(7, 3, 20), ShipScenes.Item(11, 1, 6, weight: 2), ShipScenes.Item(16, 1, 0, cate: 1));
        // Bag weight 5 is three ore at 1 each plus one jelly at 2; item 16, of category 1, shows
        // in no slot.
        Assert.Equal(("7x20,11x6", "7x3,11x1", 5f), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn), s.slider.value));
        s.chestbtn[0].GetComponent<chestbtn>().push(); // the ore in the chest
        // The amount starts at 1, so two pluses make 3. After the move it falls back to 1 and the
        // chest slot stays chosen.
        s.plus(); s.plus();
        Assert.Equal(("item7", "3", "Add to BAG"), (s.t1.text, s.inp.text, s.t4.text));
        s.SOUKO();
        Assert.Equal(("7x17,11x6", "7x6,11x1", "1"), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn), s.inp.text));
        Host.Frame();
        Assert.Equal(s.chestbtn[0].transform, Forcus().transform.parent); // still chosen

        s.bagbtn[1].GetComponent<bagbtn>().push(); // the jelly in the bag
        Host.Frame(); // taps come in frames of their own
        s.all();
        Assert.Equal(("item11", "1", "Add to CHEST"), (s.t1.text, s.inp.text, s.t4.text));
        s.inp.text = "4"; // typed past the bag's stock: the one there moves
        s.SOUKO();
        Host.Frame();
        Assert.Null(Forcus());
        Assert.Equal(("7x17,11x7", "7x6"), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn)));
        var saved = SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new List<itemdata>());
        // Saved as (bag, chest) in catalogue order: ore 6 and 17, jelly 0 and 7, and item 16
        // untouched.
        Assert.Equal(new[] { (6, 17), (0, 7), (1, 0) }, saved.Select(i => (i.Istock, i.Sstock)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AMoveThatEmptiesTheChosenSlotLeavesNothingChosen()
    {
        var s = Open(1, 6, 60, ShipScenes.Item(7, 3, 20), ShipScenes.Item(11, 1, 6, weight: 2));
        s.bagbtn[0].GetComponent<bagbtn>().push(); // the ore in the bag, then the jelly takes its slot
        s.all(); s.SOUKO();
        Host.Frame();
        Assert.Equal(("", "", null), (s.t1.text, s.inp.text, Forcus()));
        // With nothing chosen, this SOUKO changes nothing; the chest's 23 ore is the 20 plus the
        // bag's 3.
        s.SOUKO();
        Assert.Equal(("7x23,11x6", "11x1"), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn)));
        s.chestbtn[0].GetComponent<chestbtn>().push(); // the same from the chest
        s.all(); s.SOUKO();
        Host.Frame();
        Assert.Equal(("", "", null), (s.t1.text, s.inp.text, Forcus()));
        s.SOUKO();
        Assert.Equal(("11x6", "7x23,11x1"), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn)));
    }

    [Theory]
    [InlineData(0, "BAGのアイテム枠がいっぱいです", "これ以上移動するアイテムを増やせません", "倉庫", "BAGに追加")]
    [InlineData(1, "Item type of bag is full", "You can't add more items to move.", "CHEST", "Add to BAG")]
    public void AFullBagTakesNoNewKindAndNoMoreWeight(int language, string slotsFull, string tooHeavy, string title, string toBag)
    {
        // Two slots and weight 10: three ore at 1 and one food at 3 put the bag at 6.
        var s = Open(language, 2, 10, ShipScenes.Item(7, 3, 8), ShipScenes.Item(8, 1, 3, weight: 3), ShipScenes.Item(9, 0, 5));
        Assert.Equal((title, toBag), (s.languageObjects[0].text, s.t4.text));
        s.chestbtn[2].GetComponent<chestbtn>().push(); // fiber: a third kind
        s.SOUKO();
        Assert.Equal(slotsFull, Alert(s));
        s.AlertCloseBtn();
        s.chestbtn[1].GetComponent<chestbtn>().push(); // food weighs 3, 4 of 10 left
        s.all();
        s.plus();
        // 4 of 10 left fits one food, so all() gives 1 and plus() stops there with the weight
        // alert.
        Assert.Equal(("1", tooHeavy), (s.inp.text, Alert(s)));
        s.inp.text = "3"; // typed past what the bag can take: one moves
        s.SOUKO();
        Assert.Equal(new[] { (3, 8), (2, 2), (0, 5) }, itemlist.item.Select(i => (i.Istock, i.Sstock)));
        // Bag weight 3 + 6 = 9 of 10 switches the fill image to S2.
        Assert.Equal(s.S2, s.fill.GetComponent<Image>().sprite); // 9 of 10: over 80%
        s.AlertCloseBtn();
        s.chestbtn[1].GetComponent<chestbtn>().push(); // food again: 1 of 10 left is less than it weighs
        s.SOUKO();
        Assert.Equal(("", (2, 2)), (s.inp.text, (itemlist.item[1].Istock, itemlist.item[1].Sstock)));
        s.chestbtn[0].GetComponent<chestbtn>().push(); // ore: 1 of 10 left
        s.all(); s.SOUKO();
        s.chestbtn[0].GetComponent<chestbtn>().push(); // full: nothing to add
        s.plus();
        Assert.Equal(("", tooHeavy, (4, 7)), (s.inp.text, Alert(s), (itemlist.item[0].Istock, itemlist.item[0].Sstock)));
    }

    [Fact]
    public void AddAllPutsEveryBagItemButWeaponsAndToolsInTheChest()
    {
        var s = Open(1, 6, 60, ShipScenes.Item(7, 3, 20), ShipScenes.Item(11, 4, 0), ShipScenes.Item(16, 1, 0, cate: 1), ShipScenes.Item(21, 1, 0, cate: 2));
        s.bagbtn[0].GetComponent<bagbtn>().push();
        s.ALLC();
        Host.Frame();
        // ALLC moves ore and jelly into the chest (20 + 3 = 23) and clears the choice to -1. Items
        // of category 1 and 2 stay in the bag, saved as (1,0).
        Assert.Equal(("7x23,11x4", "", -1, null), (Slots<chestbtn>(s.chestbtn), Slots<bagbtn>(s.bagbtn), s.selectIndex, Forcus()));
        Assert.Equal(new[] { (0, 23), (0, 4), (1, 0), (1, 0) }, SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new List<itemdata>()).Select(i => (i.Istock, i.Sstock)));
    }
}
