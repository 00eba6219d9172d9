/*
 * Checks the explored map of "main_a3". Walking records each reached cell in the saved initMap
 * list and paints it on the map texture, and a restart rebuilds map.sel from that list alone. The
 * big map opens from a tap, pans by right-drag, zooms from the slider, and takes or drops pins on
 * a long hold, saving each pin name. The completion test seeds the saved list and reads
 * mainstatus.mapcomp and the goals. The last test caps the pins while the buggy's own pin stays
 * outside the cap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static WalkTests;

public class MapTests : GameTest
{
    static List<string> Saved(KEY k) => SaveData.GetList(KeyHelper.getKey(k), new List<string>());
    /// <summary>
    /// Keeps the button down for 31 frames so the press counts as a hold, then gives one frame
    /// after release for the result to apply.
    /// </summary>
    static void Hold(Vector2 screen) { Host.MouseDown(screen); Host.Frames(31); Host.MouseUp(); Host.Frame(); }
    /// <summary>
    /// Quits and reloads from the title, so the map state comes only from what was saved.
    /// </summary>
    static void Restart() { Host.Quit(); Host.Reset("title", null); World.Load("main_a3"); Host.Frames(30); }

    [Fact]
    public void WalkingFillsTheMapAndTheBigMapOpensZoomsAndTakesAPin()
    {
        var w = World.Load("main_a3");
        Host.Frames(30);
        Tap(14.2f); Host.Frames(60);
        Assert.Equal(new[] { "40,60", "41,60" }, Saved(KEY.initMap));
        Assert.Equal((Color.yellow, (41, 60)), (map.texture.GetPixel(41, 60), (map.X, map.Y)));
        Restart();
        // After the reload, visited cells read 1 and a cell never reached, such as 64,64, reads 0.
        Assert.Equal((1, 1, 0), (map.sel[40, 60], map.sel[41, 60], map.sel[64, 64]));

        w = World.Last;
        Host.MouseDownAt(new Vector3(6, 4, 0)); Host.Frame(); Host.MouseUp(); Host.Frame();
        var cam = GameObject.Find("mapCamera").GetComponent<Camera>();
        // Opening the big map sets movemode 1, the mode for an open map. It starts the map camera
        // at size 2.7 with the slider at 10.
        Assert.Equal((true, 1, 2.7f, 10f), (w.mapwin.activeSelf, move.movemode, cam.orthographicSize, w.ui.slider.value));
        Host.MouseDown(new Vector2(568, 320), 1); Host.Frame();
        Host.MouseMove(new Vector2(2568, 320)); Host.Frame(); Host.MouseUp(1);
        // The 2000-pixel drag to the right overshoots, so the camera stops at the map's edge; the
        // expected x depends on the camera viewport's height.
        Assert.Equal(-0.35f - 1136 * 2.7f / (640 * cam.rect.height) / 2, cam.transform.position.x, 3); // dragged to the right edge
        w.ui.maptasu();
        // Size follows 0.5 + 0.22 per slider step: 10 gives 2.7, and one step up to 11 gives 2.92.
        Assert.Equal(0.5f + 0.22f * 11, cam.orthographicSize);
        w.ui.slider.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(400, 500, 10));
        Hold(new Vector2(400, 500)); // a drag on the zoom slider is no pin hold
        Assert.DoesNotContain(w.pops, p => p.gameObject.activeSelf);
        Hold(new Vector2(400, 200));
        var pop = w.pops[0];
        Assert.True(pop.gameObject.activeSelf);
        pop.pin1();
        Assert.Equal(new[] { "pin1" }, Saved(KEY.mappinname));
        // The pin sits at the held screen point as seen through the map camera at depth 9.
        Assert.Equal(cam.ScreenToWorldPoint(new Vector3(400, 200, 9)), mappop.pin[0].transform.position);
        // A second hold on the pin removes it together with its saved name.
        Hold(new Vector2(400, 200));
        Assert.Empty(mappop.pin);
        Assert.Empty(Saved(KEY.mappinname));
        w.ui.close();
        Assert.Equal((false, 0, 0.5f), (w.mapwin.activeSelf, move.movemode, cam.orthographicSize));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TenThirtyFiftyAndAHundredPercentClearTheirGoals()
    {
        foreach (var (cells, goal) in new[] { (22, 17), (66, 18), (110, 19), (219, 0) })
        {
            // Saves cells - 1 cells as "x,y", with x = i % 100 and y = i / 100, yet the expected
            // count is cells, so loading adds one more. With 219 cells and integer division, 22
            // gives 10, 66 gives 30, 110 gives 50 and 219 gives 100 percent.
            SaveData.SetList(KeyHelper.getKey(KEY.initMap), Enumerable.Range(0, cells - 1).Select(i => i % 100 + "," + i / 100).ToList());
            Host.Reset("title", null);
            World.Load("main_a3");
            // SetStory stays switched off, so only the map and goal code acts during the 20
            // frames.
            new GameObject("MessageCanvas", typeof(MessageList), typeof(SetStory)).GetComponent<SetStory>().enabled = false;
            Host.Frames(20);
            Assert.Equal(cells * 100 / 219, mainstatus.mapcomp);
            // Goal 0 marks the 100 percent round, for which no goal id is checked; the saved
            // mapComp story flag after the loop covers that round.
            if (goal > 0) Assert.Contains(goal, SaveData.GetList(KeyHelper.getKey(KEY.goalclearedlist), new List<int>()));
        }
        Assert.True(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.mapComp), false));
    }

    [Fact]
    public void TenPinsAtMostWhileTheBuggysPinIsLeftOutAndATapOnItRemovesIt()
    {
        SaveData.SetInt(KeyHelper.getKey(KEY.initMode), 3); // saved on the buggy: getting off pins it
        var w = World.Load("main_a3");
        Host.Frames(30);
        var cam = GameObject.Find("mapCamera").GetComponent<Camera>();
        Assert.Equal("pin4", mappop.pin[0].name);
        Host.MouseDownAt(new Vector3(6, 4, 0)); Host.Frame(); Host.MouseUp(); Host.Frame();
        // Eleven holds each try to take a pin. With the buggy's pin the count ends at 11, so one
        // try was refused.
        for (int i = 0; i < 11; i++)
        {
            Hold(new Vector2(100 + 30 * i, 200));
            w.pops[0].pin2();
        }
        Assert.Equal(11, mappop.pin.Count);
        // The refused try shows the popup's t2 object.
        Assert.True(w.pops[0].t2.activeSelf);
        // Holding on the buggy's pin, found through the map camera, removes it and leaves the 10
        // user pins.
        Hold(cam.WorldToScreenPoint(mappop.pin[0].transform.position));
        Assert.Equal(10, mappop.pin.Count);
        Assert.DoesNotContain(mappop.pin, p => p.name == "pin4");
    }
}
