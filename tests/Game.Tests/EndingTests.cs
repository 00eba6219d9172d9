/*
 * Plays the ending scene for each kind until it loads the title, then checks what it saved and how
 * the title reacts. Part builds each timeline object inactive with an Animator; the four-letter
 * names end1, end2 and end3 also get an EndrollCanvas animator. Host.Set assigns each part to
 * EndingScene's field of the same name. A title scene is built when the host loads title, so the
 * clear star and the continue prompt can be checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
    static GameObject Part(string name, bool roll = true)
    {
        var go = Obj(name, null, false);
        go.AddComponent<Animator>();
        if (roll) Obj("EndrollCanvas", go).AddComponent<Animator>();
        return go;
    }

    // Each ending plays its timeline to the title, records the ending, carries stock over and the title then asks to carry over.
    [Theory]
    [InlineData(1, 58f)]
    [InlineData(2, 44f)]
    [InlineData(3, 44f)]
    public void EndingPlaysToTheTitleAndRecordsTheClear(int kind, float seconds)
    {
        Host.Reset("ending", dataPath);
        TitleTests.Lang(0);
        SaveData.SetInt(KEY.endingKind.getKey(), kind);
        SaveData.SetList(KEY.getlist.getKey(), new List<string> { "main_a3_gun", "main_b2_pickel" });
        TitleSceneSetup.Common();
        Obj("itemlist").AddComponent<itemlist>();
        Host.Frames(1);
        var items = itemlist.item;
        items[7] = new itemdata("Ore", 7, 1, 0, 0, "", 4, 2, "Item/mine");
        items[15] = new itemdata("Gun", 15, 0, 1, 3, "", 1, 0, "Item/gun");

        var ending = Obj("EndingScene").AddComponent<EndingScene>();
        ending.audioClip = new[] { new AudioClip() };
        var parts = new[] { "end1", "end1_scene1", "end1_scene2", "end1_scene3", "end1_scene4", "end2", "end3" }
            .ToDictionary(n => n, n => Part(n, n.Length == 4));
        foreach (var p in parts) Host.Set(ending, p.Key, p.Value);
        parts["end1_scene1"].SetActive(true);
        TitleSceneSetup title = null;
        Host.SceneBuilder += name => { if (name == "title") title = TitleSceneSetup.Build(); };

        // One second before the expected time, the scene is still ending, the chosen part is
        // active and its roll has received start. For kind 1, the scene chain has moved on to
        // scene4.
        Host.Seconds(seconds - 1);
        Assert.Equal("ending", Host.SceneName);
        Assert.True(parts["end" + kind].activeSelf);
        Assert.True(Host.TriggerSet(parts["end" + kind].transform.Find("EndrollCanvas").GetComponent<Animator>(), "start"));
        if (kind == 1) Assert.True(parts["end1_scene4"].activeSelf && !parts["end1_scene1"].activeSelf);
        Assert.True(Host.RunUntil(() => Host.SceneName == "title", 400));
        Assert.Empty(Host.Errors);

        Assert.Equal(new List<int> { kind }, SaveData.GetList(KEY.clearEnding.getKey(), new List<int>()));
        var saved = SaveData.GetList(KEY.itemlist.getKey(), new List<itemdata>());
        // Ore goes from 4 in the bag and 2 in the chest to 0 and 6, carried over into the chest.
        Assert.Equal((0, 6), (saved[7].Istock, saved[7].Sstock));
        Assert.Equal(new List<string> { "main_a3_gun" }, SaveData.GetList(KEY.getlist.getKey(), new List<string>()));
        Assert.Equal(kind, SaveData.GetInt(KEY.endingKind.getKey(), 0));
        Host.Frames(2);
        // The star at index kind − 1 is lit, and starting then opens the continue window.
        Assert.True(title.title.clearStars[kind - 1].GetComponent<Animator>().GetBool("clear"));
        title.startButton.onClick.Invoke();
        Assert.True(title.continueWindow.activeSelf);
    }
}
