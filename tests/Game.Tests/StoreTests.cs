/*
 * Builds the store window's parts around the catalogue and bag, then calls its purchase, failure
 * and restore handlers directly. Purchases must change bag size, stock and saved flags, and a
 * store rebuilt after a host reset must show them as bought. Without a network nothing is bought,
 * and an error dialog opens in the chosen language.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    StoreWindow store;
    GameObject[] buy, bought;

    /// <summary>
    /// Labels get a LetterSpacing of 2 so a test can see the store reset it, as the English title
    /// check expects 0.
    /// </summary>
    Text Label(string name, GameObject parent)
    {
        var t = TitleSceneSetup.Label(name, parent);
        t.gameObject.AddComponent<LetterSpacing>().spacing = 2f;
        return t;
    }

    // The main scene's parts the store touches: the catalogue, the bag and the store window (closed).
    StoreWindow Store(int language)
    {
        TitleTests.Lang(language);
        TitleSceneSetup.Common();
        Obj("itemlist").AddComponent<itemlist>();
        // One frame lets the catalogue run before the bag is added and item 22 is read.
        Host.Frames(1);
        Obj("character").AddComponent<Inventory>();
        Inventory.Invent = new List<itemdata>();
        Inventory.other = new List<itemdata>();
        // The bag starts at 6 and the update flag at 0, so each purchase's change can be measured.
        mainstatus.MAXInventory = 6;
        Inventory.updateflag = 0;
        // The window is created inactive; tests open it with SetActive(true) before checking its
        // texts and buttons.
        var win = Obj("StoreWindow", null, false);
        store = win.AddComponent<StoreWindow>();
        buy = Enumerable.Range(0, 4).Select(i => Obj("buy" + i, win)).ToArray();
        bought = Enumerable.Range(0, 4).Select(i => Obj("bought" + i, win, false)).ToArray();
        store.buyButtons = buy;
        store.boughtButtons = bought;
        store.titleTexts = Enumerable.Range(0, 4).Select(i => Label("title" + i, win)).ToArray();
        store.expTexts = Enumerable.Range(0, 4).Select(i => Label("exp" + i, win)).ToArray();
        // Each bought button holds a child named Text, which carries the bought caption checked
        // later.
        store.boughtTexts = bought.Select(b => Label("Text", b)).ToArray();
        store.restoreButton = Obj("restore", win);
        TitleSceneSetup.Label("Text", store.restoreButton);
        var dialog = Obj("ErrorDialog", win, false);
        store.errorDialog = new[] { dialog, TitleSceneSetup.Label("Text", dialog).gameObject, TitleSceneSetup.Label("OK", dialog).gameObject };
        return store;
    }

    static string Text(GameObject go) => go.GetComponent<Text>().text;

    // Every purchase callback shows the item bought, the bag grows +3 twice, and a reopened store shows all bought.
    [Fact]
    public void PurchasesAreShownAndSavedAndTheBagGrowsTwice()
    {
        Store(1);
        store.gameObject.SetActive(true);
        Assert.Equal("Turn off the advt", store.titleTexts[2].text);
        Assert.Equal(0f, store.titleTexts[2].GetComponent<LetterSpacing>().spacing);
        Assert.Equal("Reload payment info", Text(store.restoreButton.transform.Find("Text").gameObject));
        // Off an iPhone the restore button stays hidden; the iPhone test below expects it shown.
        Assert.False(store.restoreButton.activeSelf);
        Assert.True(buy.All(b => b.activeSelf) && bought.All(b => !b.activeSelf));

        store.BuyBagPlus1();
        // Each bag purchase adds 3: 6 becomes 9 here and 12 after the second, and 12 is saved.
        Assert.Equal(9, mainstatus.MAXInventory);
        Assert.Equal(1, Inventory.updateflag);
        store.BuyBagPlus2();
        store.BuyRemoveMovie();
        store.BuyDrone();
        Assert.Equal(12, SaveData.GetInt(KeyHelper.getKey(KEY.Maxinventory), 0));
        Assert.Equal(1, itemlist.item[22].Istock);
        Assert.Contains(Inventory.other, d => d.id == 22);
        Assert.True(new[] { KEY.Store_Bag1, KEY.Store_Bag2, KEY.Store_Douga, KEY.Store_Drone }.All(k => SaveData.GetBool(k.getKey(), false)));

        // The rebuilt store, in language 0, must read the four saved bought flags and swap every
        // buy button for its bought one.
        Host.Reset("main2", dataPath);
        Store(0);
        store.gameObject.SetActive(true);
        Assert.True(buy.All(b => !b.activeSelf) && bought.All(b => b.activeSelf));
        Assert.Equal(("購入済み", "ドローン"), (store.boughtTexts[3].text, store.titleTexts[3].text));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0, "インターネットの接続が確認できなかったため、購入できません。", "はい")]
    [InlineData(1, "You can't purchase, because it lost the Internet.", "OK")]
    public void NoNetworkBuysNothingAndSaysSo(int language, string message, string ok)
    {
        Store(language).gameObject.SetActive(true);
        // Reachability is set after the window opens, so it is read at purchase time.
        Application.internetReachability = NetworkReachability.NotReachable;
        store.BuyBagPlus1();
        store.BuyDrone();
        // Neither purchase lands: the bag is still 6, drone stock is 0 and no flag is saved.
        Assert.Equal((6, 0, false), (mainstatus.MAXInventory, itemlist.item[22].Istock, SaveData.GetBool(KEY.Store_Bag1.getKey(), false)));
        Assert.True(store.errorDialog[0].activeSelf);
        Assert.Equal((message, ok), (Text(store.errorDialog[1]), Text(store.errorDialog[2])));
        store.CloseDialog();
        Assert.False(store.errorDialog[0].activeSelf);
    }

    [Fact]
    public void FailedPurchaseAndRestoreOnAnIPhone()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Store(1).gameObject.SetActive(true);
        Assert.True(store.restoreButton.activeSelf);
        store.PurchaseFailed();
        Assert.Equal("Your order has been canceled.", Text(store.errorDialog[1]));
        store.CloseDialog();
        // With the network up, restoring opens no dialog; without it, the restore message shows.
        store.RestoreButton();
        Assert.False(store.errorDialog[0].activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        store.RestoreButton();
        Assert.Equal("You can't restore, because it lost the Internet.", Text(store.errorDialog[1]));
    }
}
