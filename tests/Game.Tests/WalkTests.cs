using System.Linq;
using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
    internal static void Tap(float x, float y = -3) { Host.MouseDownAt(new Vector3(x, y, 0)); Host.Frame(); Host.MouseUp(); }

    [Fact]
    public void TapWalksThereTurningEachWayWithFootprintsOnSnowAndTheCameraFollows()
    {
        var w = World.Load("main_a7");
        Host.Frames(30);
        Assert.Equal(0, move.movemode);
        Assert.Equal(new Vector3(9, -3, 0), w.chara.transform.position);
        Assert.Equal(("snow_background", true), (GameObject.Find("background").GetComponent<SpriteRenderer>().sprite.name, GameObject.Find("snow") != null));

        Tap(12); Host.Frames(40);
        Assert.Equal(12f, w.chara.transform.position.x, 3);
        Assert.Equal(("右", 0f), (w.mv.muki, w.chara.transform.rotation.y));
        Assert.Equal(12.3f, Camera.main.transform.position.x, 3);
        Assert.Equal(w.chara.transform.position + new Vector3(0.15f, -0.87f, 0), w.mv.shadow.transform.position);
        Assert.Equal(3, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "footprint(Clone)"));

        foreach (var (x, muki, y) in new[] { (10f, "左", -1f), (11f, "右", 0f), (9f, "左", -1f) })
        {
            Tap(x); Host.Frames(40);
            Assert.Equal(x, w.chara.transform.position.x, 0);
            Assert.Equal((muki, y), (w.mv.muki, w.chara.transform.rotation.y));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AStopPointBlocksTheWalk()
    {
        var w = World.Load("main_a3");
        var stop = new GameObject("stop") { tag = "stoppoint" };
        stop.transform.position = new Vector3(11, -3, 0);
        stop.AddComponent<BoxCollider2D>().isTrigger = true;
        new GameObject("point").AddComponent<stoppoint>().muki = "右";
        GameObject.Find("point").transform.SetParent(stop.transform, false);
        Host.Frames(30);
        Tap(14); Host.Frames(60);
        Assert.InRange(w.chara.transform.position.x, 11f, 11.15f);
    }
}
