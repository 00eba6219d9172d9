/*
 * Checks processing (kakou) in the characterset scene. A chosen slot shows its material, and the
 * amount steps with plus and minus. KAKOU takes the material from the bag first and then from the
 * chest, adds the product to the chest, saves the item list and records the product kind for the
 * goal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProcessingTests : GameTest
{
    /// <summary>
    /// Sets the language, replaces the global item list and opens "characterset" on window mode 1.
    /// </summary>
    static ShipScenes.Set Open(int language, params itemdata[] items)
    {
        ShipTests.Lang(language);
        itemlist.item = items.ToList();
        return ShipScenes.Open(1);
    }

    /// <summary>
    /// Lists the filled chest buttons as id, "x" and shown count, for example "11x1,13x4".
    /// </summary>
    static string Chest(souko s) => string.Join(",", s.chestbtn.Select(b => b.GetComponent<chestbtn>()).Where(b => b.data.name != null)
        .Select(b => b.data.id + "x" + b.transform.Find("c1").GetComponent<Text>().text));

    [Fact]
    public void CraftingPaysTheMaterialFromTheBagThenTheChestIntoTheChestAndCountsTheKind()
    {
        var set = Open(1, ShipScenes.Item(11, 1, 6), ShipScenes.Item(13, 0, 1));
        var k = set.kakou;
        Assert.False(set.souko.gameObject.activeSelf);
        set.slots[0].push(); // blue liquid from 2 blue jellies
        // The material shown is bag plus chest, 1 + 6 = 7, with 2 used for one product.
        Assert.Equal(("item13", "item11", "7", "2", "1"), (k.itemName.text, k.sozaiName.text, k.sozai1.text, k.sozaiuse.text, k.numText.text));
        Assert.True(k.yaji1.GetComponent<Animator>().GetBool("brite"));
        Host.Frame();
        Assert.Equal(set.slots[0].transform, GameObject.Find("souko_0003_itemForcus(Clone)").transform.parent);
        k.plus(); k.plus(); // make 3
        // Three products use 6 of the 7, so there is no shortage.
        Assert.Equal(("3", "6", false), (k.numText.text, k.sozaiuse.text, k.nosozai.gameObject.activeSelf));
        k.KAKOU();
        var saved = SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new List<itemdata>());
        // The 6 units of material come as 1 from the bag and 5 from the chest, leaving (0, 1); the
        // 3 products join the chest, which goes from 1 to 4.
        Assert.Equal(new[] { (0, 1), (0, 4) }, saved.Select(i => (i.Istock, i.Sstock)));
        Assert.Equal(saved, itemlist.item);
        // After making, the amount resets to 1 and the shown material drops to 1.
        Assert.Equal(("1", "1", "2"), (k.numText.text, k.sozai1.text, k.sozaiuse.text));
        Assert.Equal(new[] { 13 }, SaveData.GetList(GoalKeyHelper.getKey(GOALKEY.createItemNum), new List<int>()));

        set.cs.changeWindow(2); // the chest tab shows what was made
        Host.Frames(2);
        Assert.Equal("11x1,13x4", Chest(set.souko));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewMaterialsShowTheShortageAndMakeNothing()
    {
        var k = Open(1, ShipScenes.Item(12, 2, 1), ShipScenes.Item(14, 0, 0)).kakou;
        k.KAKOU(); // nothing chosen yet
        Assert.Equal((2, 1), (itemlist.item[0].Istock, itemlist.item[0].Sstock));
        GameObject.Find("kakouitem14").GetComponent<kakouitem>().push();
        // Item 12 has 2 + 1 = 3, and two products need 4, so the shortage shows and the material
        // count turns red.
        k.plus(); // 2 need 4 of 3
        Assert.Equal(("4", true, "Material shortage"), (k.sozaiuse.text, k.nosozai.gameObject.activeSelf, k.nosozai.text));
        Assert.Equal(new Color(1, 0, 0), k.sozai1.color);
        k.KAKOU();
        // Nothing was taken and nothing was made.
        Assert.Equal(new[] { (2, 1), (0, 0) }, itemlist.item.Select(i => (i.Istock, i.Sstock)));
        k.minus(); k.minus(); // not below 1
        Assert.Equal(("1", false), (k.numText.text, k.nosozai.gameObject.activeSelf));
    }

    [Fact]
    public void TheSixthKindMadeClearsTheGoalInJapanese()
    {
        SaveData.SetList(GoalKeyHelper.getKey(GOALKEY.createItemNum), new List<int> { 0, 1, 2, 9, 13 });
        var set = Open(0, ShipScenes.Item(12, 0, 4), ShipScenes.Item(14, 0, 0));
        Assert.Equal("素材が足りません", set.kakou.nosozai.text);
        set.slots[1].push();
        set.kakou.KAKOU();
        set.kakou.KAKOU(); // the same kind again counts once
        // Kind 14 joins the five saved kinds as the sixth and clears goal 15; the second KAKOU
        // adds no duplicate.
        Assert.Equal(new[] { 15 }, SaveData.GetList(KeyHelper.getKey(KEY.goalclearedlist), new List<int>()));
        Assert.Equal(6, SaveData.GetList(GoalKeyHelper.getKey(GOALKEY.createItemNum), new List<int>()).Count);
        // The 4 of item 12 in the chest pay for two products of item 14 at 2 each.
        Assert.Equal((0, 2), (itemlist.item[1].Istock, itemlist.item[1].Sstock));
    }
}
