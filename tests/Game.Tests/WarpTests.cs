/*
 * Tests that standing on the warp point in main_a2 unlocks it and opens the warp map, that a warp
 * to the base charges 40 battery and moves the character into main2, and that a warp with too
 * little battery is refused. StandOnTheWarpPoint seeds the save data, loads the scene and taps at
 * x 25.8 using WalkTests.Tap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WalkTests;

public class WarpTests : GameTest
{
    static World StandOnTheWarpPoint()
    {
        // The save values are written before World.Load, so they are already stored when the scene
        // loads.
        SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(23, -3));
        SaveData.SetBool(StoryKeyHelper.getKey(STORYKEY.firstReleaseWarp), true);
        SaveData.SetInt("warp_1", 1);
        var w = World.Load("main_a2");
        Host.Frames(30);
        Tap(25.8f);
        return w;
    }

    [Fact]
    public void StandingUnlocksThePointThenOpensTheWarpMapAndAWarpToTheBaseCostsBattery()
    {
        var w = StandOnTheWarpPoint();
        // Becomes true once this point is unlocked; the test fails if that takes more than 120
        // frames.
        Assert.True(Host.RunUntil(() => SaveData.GetInt("warp_2", 0) == 1, 120));
        Assert.True(w.warpPoint.GetComponent<Animator>().GetBool("startup"));
        // The goal list must hold tag 2 exactly once.
        Assert.Equal(new[] { 2 }, SaveData.GetList(GoalKeyHelper.getKey(GOALKEY.releaseWarpPointTag), new List<int>()));
        Assert.True(Host.RunUntil(() => w.mapwin.activeSelf, 70));
        // Only two entries are listed, so no wp2 label exists.
        Assert.Equal((1, "拠点", "現在地"), (map.mapmode, GameObject.Find("wp0").GetComponent<Text>().text, GameObject.Find("wp1").GetComponent<Text>().text));
        Assert.Null(GameObject.Find("wp2"));

        w.pin.warpKyotenBtn();
        // Read after the base button is pressed, so the last assert shows the charge happens only
        // on yes.
        int before = battery.Battery;
        Assert.Equal(("拠点 へ ワープしますか？", false), (w.wc.warpText.text, w.mapwin.activeSelf));
        // With before = 100 the slider shows 60/180 ≈ 0.333.
        Assert.Equal((before - 40f) / 180, w.wc.slider_after.value);
        w.wc.yesbtnTap();
        Assert.True(Host.RunUntil(() => Host.SceneName == "main2", 60));
        Host.Frames(5);
        // The new scene builds a new World, so the old reference is replaced.
        w = World.Last;
        // Right after arrival movemode is 6 and the character is invisible. 90 frames later both
        // are restored and warpflag is cleared.
        Assert.Equal((before - 40, 6, 0f), (battery.Battery, move.movemode, w.chara.GetComponent<SpriteRenderer>().color.a));
        Host.Frames(90);
        Assert.Equal((0, 1f, false), (move.movemode, w.chara.GetComponent<SpriteRenderer>().color.a, SystemScript.warpflag));
        Assert.Equal(11.90272f, w.chara.transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithTooLittleBatteryTheWarpIsRefusedAndTheMapComesBack()
    {
        // Unlocking warp_2 in advance makes the map open without the unlock step.
        SaveData.SetInt("warp_2", 1);
        var w = StandOnTheWarpPoint();
        Assert.True(Host.RunUntil(() => w.mapwin.activeSelf, 120));
        // A battery equal to the 40 cost is still refused.
        battery.Battery = 40;
        w.pin.warpKyotenBtn();
        Assert.Equal((true, false, false), (w.wc.errorText.activeSelf, w.wc.nobtn.activeSelf, w.wc.battery_after.activeSelf));
        // With the error shown, yes closes the error instead of warping. The scene and battery
        // stay unchanged.
        w.wc.yesbtnTap();
        Host.Frames(60);
        Assert.Equal(("main_a2", 40, true), (Host.SceneName, battery.Battery, w.mapwin.activeSelf));
        Assert.Equal((false, true), (w.wc.errorText.activeSelf, w.wc.nobtn.activeSelf));
    }
}
