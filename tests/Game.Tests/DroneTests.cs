/*
 * Moves items from the bag through the drone window into the chest. The test adds a drone window
 * with six drone slots and six bag slots, all sharing one focus prefab, to an ItemWindow scene. It
 * opens the window from the other-items tab, moves ore between bag and drone, loads everything and
 * sends. The final asserts read the saved list to show bag stock turned into chest stock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DroneTests : GameTest
{
    [Fact]
    public void ItemsGoFromTheBagOntoTheDroneAndOnToTheChest()
    {
        // Item 0 has 2 in the bag and 1 in the chest, ore 7 has 5 in the bag, and drone 22 has 1
        // in the bag.
        var w = ItemWindow.Build(1, (0, 2, 1), (7, 5, 0), (22, 1, 0));
        // Making the focus an asset lets a pressed slot gain a "(Clone)" child, as checked below.
        var forcus = Host.MakeAsset(Obj("souko_0003_itemForcus"));
        var win = Obj("drone", w.s.canvas, false);
        var d = w.pop.dronepop = win;
        var drone = win.AddComponent<itemdrone>();
        drone.dronebtn = Enumerable.Range(0, 6).Select(i => ItemScene.Slot("d" + i, win)).ToArray();
        drone.bagbtn = Enumerable.Range(0, 6).Select(i => ItemScene.Slot("b" + i, win)).ToArray();
        foreach (var b in drone.dronebtn) b.AddComponent<dronebtn>().forcus = forcus;
        foreach (var b in drone.bagbtn) b.AddComponent<bagbtn>().forcus = forcus;
        drone.itemThumbnail = Obj("thumb", win);
        drone.itemThumbnail.AddComponent<Image>();
        (drone.itemName, drone.itemWeightNum, drone.btnText) = (TitleSceneSetup.Label("name", win), TitleSceneSetup.Label("weight", win), TitleSceneSetup.Label("btn", win));
        drone.languageObjects = Enumerable.Range(0, 3).Select(i => TitleSceneSetup.Label("l" + i, win)).ToArray();
        drone.itemNum = Obj("num", win).AddComponent<InputField>();
        drone.sliderWeight = Obj("slider", win).AddComponent<Slider>();
        drone.fill = Obj("fill", win);
        drone.fill.AddComponent<Image>();
        Host.Frames(10);

        // The drone in the other-items tab: "Use" opens the drone window.
        w.s.other[0].GetComponent<otheritembtn>().useset();
        Assert.Equal(("Drone", "Use"), (w.s.name.text, w.pop.tukaubtntext.text));
        w.pop.tukau();
        Host.Frame();
        Assert.True(win.activeSelf);
        // Slider 11 is the bag weight: 2 × 3 for item 0 plus 5 × 1 for ore, using Save's weights.
        Assert.Equal(("Send to CHEST", 11f), (drone.languageObjects[2].text, drone.sliderWeight.value));
        // The third bag slot is empty because the drone is in the other-items list, not the main
        // bag.
        Assert.Equal(new[] { "2", "5", "" }, drone.bagbtn.Take(3).Select(ItemScene.Count));

        drone.bagbtn[1].GetComponent<bagbtn>().push();
        Assert.Equal(("Ore", "Weight 1", "1", "Add to DRONE"), (drone.itemName.text, drone.itemWeightNum.text, drone.itemNum.text, drone.btnText.text));
        Assert.NotNull(drone.bagbtn[1].transform.Find("souko_0003_itemForcus(Clone)"));
        drone.plus(); drone.plus();
        drone.AddSendBtn();
        // Two plus presses take the quantity from 1 to 3, leaving the bag with 2 ore, the drone
        // with 3, and the weight at 11 − 3 = 8.
        Assert.Equal(("2", "3", 8f), (ItemScene.Count(drone.bagbtn[1]), ItemScene.Count(drone.dronebtn[0]), drone.sliderWeight.value));
        drone.dronebtn[0].GetComponent<dronebtn>().push();
        Assert.Equal("Add to BAG", drone.btnText.text);
        drone.AddSendBtn();
        Assert.Equal(("3", "2"), (ItemScene.Count(drone.bagbtn[1]), ItemScene.Count(drone.dronebtn[0])));
        // Moving one ore back leaves the catalogue stock at 5, because nothing is stored until the
        // send.
        Assert.Equal(5, itemlist.item[7].Istock);

        drone.ALLC();
        Assert.Equal(new[] { "2", "5", "" }, drone.dronebtn.Take(3).Select(ItemScene.Count));
        drone.sendStock();
        Host.Frame();
        Assert.False(win.activeSelf);
        // After sending, bag stocks are 0 and chest stocks are item 0 at 1 + 2 = 3 and ore at 0 +
        // 5 = 5. The weight drops to 0 and the drone stays in the bag.
        Assert.Equal((0, 3, 0, 5), (ItemScene.Saved(0).Istock, ItemScene.Saved(0).Sstock, ItemScene.Saved(7).Istock, ItemScene.Saved(7).Sstock));
        Assert.Equal((0, 1), (Inventory.weight, ItemScene.Saved(22).Istock));
        Assert.Equal("", ItemScene.Count(w.s.main[0]));
        Assert.Empty(Host.Errors);
    }
}
