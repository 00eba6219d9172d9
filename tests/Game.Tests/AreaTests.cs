/*
 * Checks area changes in field scenes: a tapped arrow or a crossed edge loads the next scene. The
 * tests then check the character's place and facing, the camera, movement mode, HP and the saved
 * spawn there. Each test builds its trigger objects by hand on a loaded World, fills their public
 * fields, then drives taps and frames through Host until the scene name changes.
 */
using UnityEngine;
using Xunit;
using static WalkTests;

public class AreaTests : GameTest
{
    /// <summary>
    /// A key that was never saved reads back as (0,0).
    /// </summary>
    static Vector2 Saved(KEY k) => SaveData.GetVector2(KeyHelper.getKey(k), Vector2.zero);

    /// <summary>
    /// The arrow sits at (9,0) above a road 4 wide centred at (9,-3), so Tap(9,0) hits it. Its
    /// fields ask for spawn (30,-3) facing 左, with the camera at (29,0) in the next area.
    /// </summary>
    static void Arrow(string next)
    {
        var road = new GameObject("road");
        road.transform.position = new Vector3(9, -3, 0);
        road.transform.localScale = new Vector3(4, 1, 1);
        road.AddComponent<SpriteRenderer>();
        var arrow = new GameObject("arrow") { tag = "road" };
        arrow.transform.position = new Vector3(9, 0, 0);
        arrow.AddComponent<BoxCollider2D>();
        var a = arrow.AddComponent<markArrow>();
        (a.roadObj, a.nextArea, a.nextPos, a.nextMuki, a.nextCameraPos, a.nextBackPos, a.nextFrontPos) = (road, next, new Vector2(30, -3), "左", new Vector2(29, 0), new Vector2(5, -2), new Vector2(7, -14));
    }

    [Fact]
    public void ArrowAndEdgeLoadTheNextAreaWhereTheSavedSpawnIsRestored()
    {
        World.Load("main_a3");
        Host.Frames(30);
        Arrow("main_a4");
        // This damage must survive the load, which the HP check after it expects.
        HP.DM(30);
        Host.Frame();
        Tap(9, 0);
        Assert.True(Host.RunUntil(() => Host.SceneName == "main_a4", 100));
        Host.Frames(30);
        var w = World.Last;
        Assert.Equal(new Vector3(30, -3, 0), w.chara.transform.position);
        // A rotation y of -1 is a half turn about the Y axis for 左; the return trip through the
        // edge expects 0.
        Assert.Equal(("左", -1f, 0), (w.mv.muki, w.chara.transform.rotation.y, move.movemode));
        // The third argument rounds both values to one decimal, so any camera x that rounds to
        // 29.8 passes.
        Assert.Equal(29.8f, Camera.main.transform.position.x, 1);
        Assert.Equal(150, HP.hp);

        var edge = new GameObject("edge");
        edge.transform.position = new Vector3(25, -3, 0);
        edge.AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
        var n = edge.AddComponent<moveNext>();
        (n.R, n.L, n.nextArea, n.nextPos, n.nextMuki) = (new GameObject("R"), new GameObject("L"), "main_a3", new Vector2(2, -3), "右");
        // From x 30, a tap at x 20 lies beyond the edge collider at x 25, so the walk runs into
        // it.
        Tap(20);
        Assert.True(Host.RunUntil(() => Host.SceneName == "main_a3", 200));
        Host.Frames(30);
        Assert.Equal((new Vector3(2, -3, 0), "右", 0f), (World.Last.chara.transform.position, World.Last.mv.muki, World.Last.chara.transform.rotation.y));
        Assert.Equal("main_a3", SaveData.GetString(KeyHelper.getKey(KEY.initScene), ""));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASideArrowLeadsOnOnlyFromTheSideItAsksFor()
    {
        World.Load("main_a3");
        Host.Frames(30);
        var edge = new GameObject("edge");
        edge.transform.position = new Vector3(14, 3, 0);
        var n = edge.AddComponent<moveNext>();
        (n.R, n.L, n.nextArea, n.nextPos, n.nextMuki) = (new GameObject("R"), new GameObject("L"), "main_a2", new Vector2(2, -3), "右");
        var arrow = new GameObject("arrowLR") { tag = "road2" };
        arrow.transform.position = new Vector3(12, 0, 0);
        arrow.AddComponent<BoxCollider2D>();
        var a = arrow.AddComponent<markArrowLR>();
        (a.nearPoint, a.next, a.nextMuki) = (new GameObject("near"), edge, 2);
        a.nearPoint.transform.position = new Vector3(10, -3, 0);
        // The first tap must leave scene and mode unchanged; only the second goes on, loading the
        // edge's main_a2 and saving its nextPos (2,-3).
        Tap(12, 0);
        Host.Frames(40);
        Assert.Equal(("main_a3", 0), (Host.SceneName, move.movemode));
        Tap(12, 0);
        Assert.True(Host.RunUntil(() => Host.SceneName == "main_a2", 60));
        Assert.Equal(new Vector2(2, -3), Saved(KEY.initPos));
    }

    [Fact]
    public void InMainB7QuitAndArrowSaveTheBuggysPlaceWhileItIsUnderMain()
    {
        SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), "main_b7");
        var w = World.Load("main_b7");
        Host.Frames(30);
        Arrow("main_b6");
        // The buggy is put under an object named main, the case the test name covers. The save is
        // checked once on quit and once on the arrow tap, with the buggy moved to x 15 in between.
        w.buggyObj.transform.SetParent(new GameObject("main").transform);
        w.buggyObj.transform.position = new Vector3(14, -2.3f, 0);
        Host.Quit();
        Assert.Equal(new Vector2(14, -2.3f), Saved(KEY.initBuggyPos));
        w.buggyObj.transform.position = new Vector3(15, -2.3f, 0);
        Tap(9, 0);
        Assert.Equal(new Vector2(15, -2.3f), Saved(KEY.initBuggyPos));
    }

    [Fact]
    public void AJumpLandsOnTheLandPointAndACaveSlopeIsClimbedBothWays()
    {
        var w = World.Load("main_a3");
        (w.mv.jumpPoint, w.mv.landPoint) = (new GameObject("jump"), new GameObject("land"));
        w.mv.jumpPoint.transform.position = new Vector3(12, -3, 0);
        w.mv.landPoint.transform.position = new Vector3(16, -5, 0);
        // With the animator in its jump state, the walk is expected in mode 5 after 40 frames and
        // back in mode 0 at the land point (16,-5) after 40 more.
        Host.SetState(w.chara.GetComponent<Animator>(), "jump", 0.2f);
        Host.Frames(30);
        Tap(20);
        Host.Frames(40);
        Assert.Equal(5, move.movemode);
        Host.Frames(40);
        Assert.Equal((0, new Vector3(16, -5, 0), -2.5f), (move.movemode, w.chara.transform.position, Camera.main.transform.position.y));

        w = World.Load("main_a_cave");
        (w.mv.caveIn, w.mv.caveExit) = (new GameObject("in"), new GameObject("exit"));
        // The slope runs from (10,-3) to (13,-1.5). A tap at x 14 should lift the character to y
        // -1.5, and a tap at x 9 should bring it back to -3, each checked to one decimal.
        w.mv.caveIn.transform.position = new Vector3(10, -3, 0);
        w.mv.caveExit.transform.position = new Vector3(13, -1.5f, 0);
        Host.Frames(30);
        Tap(14); Host.Frames(60);
        Assert.Equal(-1.5f, w.chara.transform.position.y, 1);
        Tap(9); Host.Frames(60);
        Assert.Equal(-3f, w.chara.transform.position.y, 1);
        Assert.Empty(Host.Errors);
    }
}
