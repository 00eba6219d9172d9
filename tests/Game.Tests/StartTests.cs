using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartOnAFreshSaveLoadsTheOpening()
    {
        var scene = TitleSceneSetup.Build();
        Host.Frames(30);
        scene.startButton.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName != "title", 100));
        Assert.Equal("opening", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartGoesOnInTheSavedScene()
    {
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), "main_a3");
        var scene = TitleSceneSetup.Build();
        Host.Frames(2);
        scene.startButton.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName != "title", 100));
        Assert.Equal("main_a3", Host.SceneName);
    }
}

public class SaveDataTests : GameTest
{
    [Fact]
    public void ValuesSavedAreReadBackByANewProcessAndSurvivePlayerPrefsDeleteAll()
    {
        SaveData.SetList("list", new System.Collections.Generic.List<itemdata> { new itemdata("Ore", 8, 2, 0, 0, "exp", 3, 1, "Item/ore") });
        SaveData.SetVector2("pos", new Vector3(1.5f, -2f, 9f));
        SaveData.SetInt("n", 7);
        SaveData.Save();
        PlayerPrefs.DeleteAll();
        Assert.Equal(7, SaveData.GetInt("n", 0));
        Assert.Equal(-1, SaveData.GetInt("missing", -1));

        // A new process reads the file.
        var json = File.ReadAllText(Path.Combine(dataPath, "savedata.json"));
        Assert.Contains("\"n\":7", json);
        Host.Reset("title", Path.Combine(dataPath, "other"));
        Assert.Equal(0, SaveData.GetInt("n", 0));
        Host.Reset("title", dataPath);
        var item = SaveData.GetList("list", new System.Collections.Generic.List<itemdata>())[0];
        Assert.Equal((8, 3, 1, "Item/ore"), (item.id, item.Istock, item.Sstock, item.gazou));
        Assert.Equal(new Vector2(1.5f, -2f), SaveData.GetVector2("pos", Vector2.zero));
    }
}
