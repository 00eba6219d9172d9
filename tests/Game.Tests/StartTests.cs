/*
 * Checks the title screen's start button: a fresh save goes to the opening scene, and a saved
 * scene name is resumed instead.
 */
using System.Diagnostics;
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
        // Saving a scene name under the init-scene key is what sends start to that scene rather
        // than the opening.
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), "main_a3");
        var scene = TitleSceneSetup.Build();
        Host.Frames(2);
        scene.startButton.onClick.Invoke();
        Assert.True(Host.RunUntil(() => Host.SceneName != "title", 100));
        Assert.Equal("main_a3", Host.SceneName);
    }
}
