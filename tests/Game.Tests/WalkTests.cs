/*
 * Tests walking by tap in the outdoor areas and builds the objects those areas need. World.Load
 * resets the statics a fresh launch would have, hooks Builder into Host.SceneBuilder, loads the
 * scene and runs one frame. Build creates the character, buggy, gauges, map, camera follow and
 * warp point while the scene loads, so the area scripts find them by name, tag or field in Awake
 * and Start. Tap presses and releases the mouse one frame apart at a world point. The tests then
 * run frames and check position, facing, shadow, footprints, the camera and stop points.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WalkTests : GameTest
{
    /// <summary>
    /// y defaults to -3, the height where the character starts in these areas.
    /// </summary>
    internal static void Tap(float x, float y = -3) { Host.MouseDownAt(new Vector3(x, y, 0)); Host.Frame(); Host.MouseUp(); }

    [Fact]
    public void TapWalksThereTurningEachWayWithFootprintsOnSnowAndTheCameraFollows()
    {
        var w = World.Load("main_a7");
        Host.Frames(30);
        Assert.Equal(0, move.movemode);
        Assert.Equal(new Vector3(9, -3, 0), w.chara.transform.position);
        // main_a7 starts the character at x 9 with the snow background and the snow object
        // present.
        Assert.Equal(("snow_background", true), (GameObject.Find("background").GetComponent<SpriteRenderer>().sprite.name, GameObject.Find("snow") != null));

        Tap(12); Host.Frames(40);
        Assert.Equal(12f, w.chara.transform.position.x, 3);
        // Walking right sets muki to "右" and rotation.y to 0.
        Assert.Equal(("右", 0f), (w.mv.muki, w.chara.transform.rotation.y));
        // The camera sits 0.3 ahead of the character, so 12 gives 12.3. The shadow keeps an offset
        // of (0.15, -0.87).
        Assert.Equal(12.3f, Camera.main.transform.position.x, 3);
        Assert.Equal(w.chara.transform.position + new Vector3(0.15f, -0.87f, 0), w.mv.shadow.transform.position);
        // Three footprint clones exist after the walk from x 9 to 12.
        Assert.Equal(3, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "footprint(Clone)"));

        // Each tap reverses the direction: left sets rotation.y to -1 and right sets it back to 0.
        // Precision 0 checks x only to the nearest unit.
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
        // The trigger collider tagged stoppoint at x 11 is what a walk towards 14 must run into.
        stop.AddComponent<BoxCollider2D>().isTrigger = true;
        new GameObject("point").AddComponent<stoppoint>().muki = "右";
        // Passing false keeps the child's local position, which is zero, so point sits at the stop
        // object.
        GameObject.Find("point").transform.SetParent(stop.transform, false);
        Host.Frames(30);
        Tap(14); Host.Frames(60);
        // The walk must end between x 11 and 11.15, short of the tapped 14.
        Assert.InRange(w.chara.transform.position.x, 11f, 11.15f);
    }
}

/// <summary>
/// The host's part for an outdoor area ("main_*"): the objects the world scripts look up by name or tag,
/// with the inspector fields a scene file would set. Built by Host.SceneBuilder when such a scene loads.
/// </summary>
public class World
{
    /// <summary>
    /// Set by Builder each time a main scene is built. Load returns it.
    /// </summary>
    public static World Last;
    public GameObject chara, buggyObj, closed, mapwin, warpPoint;
    public move mv;
    public mapui ui;
    public mappin pin;
    public mappop[] pops;
    public warpCanvas wc;
    public gameoverbtn over;

    /// <summary>
    /// O wraps TitleSceneSetup.Obj with a name, a parent and an active flag. The helpers below add
    /// one component on top of it.
    /// </summary>
    static GameObject O(string n, GameObject p = null, bool a = true) => TitleSceneSetup.Obj(n, p, a);
    static T C<T>(string n, GameObject p = null, bool a = true) where T : Component => O(n, p, a).AddComponent<T>();
    /// <summary>
    /// Makes a SpriteRenderer object into a host asset for fields that scripts instantiate. Walking
    /// produces the footprint clones this way.
    /// </summary>
    static GameObject Asset(string n) { var g = O(n); g.AddComponent<SpriteRenderer>(); return Host.MakeAsset(g); }
    static Text Txt(string n, GameObject p, bool a = true) => C<Text>(n, p, a);
    /// <summary>
    /// Each button gets a child Text named Text.
    /// </summary>
    static GameObject Btn(string n, GameObject p) { var g = O(n, p); Txt("Text", g); return g; }

    /// <summary>Loads an area as the game does (SceneManager.LoadScene) and runs its first frame.</summary>
    public static World Load(string scene)
    {
        if (Host.SceneName == "title") // a fresh process: the statics the areas read start over
        {
            (move.movemode, map.mapmode, map.sel, map.X, map.Y, item.itemp, HP.hp, battery.Battery, SystemScript.language) = (1, 0, null, 64, 64, 0, -1, -1, 0);
            SystemScript.warpflag = SystemScript.woobloodflag = SystemScript.koukaFlag_cold = SystemScript.koukaFlag_hot = false;
            SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true); // Japanese chosen at first launch
        }
        // Removing the handler before adding it keeps a single Builder subscription however many
        // times Load runs.
        Host.SceneBuilder -= Builder;
        Host.SceneBuilder += Builder;
        SceneManager.LoadScene(scene);
        Host.Frame();
        // Last is whatever Builder built while the host loaded the scene. One frame has run on it.
        return Last;
    }
    /// <summary>
    /// Only scene names starting with main are built. Any other name leaves Last as it was.
    /// </summary>
    static void Builder(string name) { if (name.StartsWith("main")) Last = Build(); }

    /// <summary>
    /// Every gameoverbtn window field, and the map's tutorialwindow and tanmatu, point at one
    /// inactive closedWindow object. Tests can check that object to see a window close.
    /// </summary>
    static World Build()
    {
        var w = new World();
        TitleSceneSetup.Common();
        var bg = w.buggyObj = O("buggy"); // in every area; Awakes find it before its Start parks it

        var canvas = O("MainCanvas");
        w.closed = O("closedWindow", canvas, false);
        O("weapontab").AddComponent<weapontab>();
        C<itemRadar>("itemRadarM");

        // Temperature gauge
        var ondoObj = O("ondoSlider", canvas);
        ondoObj.AddComponent<Animator>();
        ondoObj.AddComponent<Slider>().maxValue = 10;
        var od = ondoObj.AddComponent<ondo>();
        od.slider = ondoObj.GetComponent<Slider>();
        od.fill = C<Image>("fill", ondoObj).gameObject;
        od.coldDrink = C<Image>("coldDrink", canvas, false).gameObject;
        od.hotDrink = C<Image>("hotDrink", canvas, false).gameObject;

        // HP and battery gauges, status keeper, game over
        var hp = O("hpbar", canvas).AddComponent<HP>();
        hp.slider = C<Slider>("hpSlider", canvas); hp.waku = O("hpWaku", canvas); hp.effect = C<ParticleSystem>("hpEffect", canvas, false).gameObject;
        hp.D = Txt("D", canvas, false);
        var bat = O("batterybar", canvas).AddComponent<battery>();
        bat.slider = C<Slider>("batterySlider", canvas); bat.waku = O("batteryWaku", canvas); bat.effect = C<ParticleSystem>("batteryEffect", canvas, false).gameObject;
        od.batteryFill = C<Animator>("batteryFill", canvas).gameObject;
        O("mainstatus").AddComponent<mainstatus>();
        w.over = canvas.AddComponent<gameoverbtn>();
        w.over.Gameover = O("Gameover", canvas, false);
        w.over.ContinueCountText = Txt("count", w.over.Gameover);
        w.over.ContinueButton = C<Button>("continue", w.over.Gameover);
        // Ten window fields share w.closed.
        w.over.window_menu = w.over.window_tutorial = w.over.window_map = w.over.window_tanmatu = w.over.window_warpdialog = w.over.window_message =
            w.over.window_buggyalert = w.over.window_drone = w.over.window_tanmatuSelf = w.over.window_reward = w.closed;

        // Terminal goals: the goal list and its alert
        O("tanmatuWindow", canvas).AddComponent<tanmatu>().enabled = false;
        var alert = O("alert", canvas);
        foreach (var n in new[] { "title", "hosoku", "Text" }) Txt(n, alert);
        O("GoalCanvas").AddComponent<Goal>().alert = alert;

        // Big map and minimap
        var mapObj = O("map");
        mapObj.AddComponent<MeshRenderer>();
        var mp = mapObj.AddComponent<map>();
        var mapCam = O("mapCamera", mapObj);
        mapCam.transform.position = new Vector3(-6.85f, 22.4f, -5);
        mapCam.AddComponent<Camera>();
        var cmap = O("CanvasMAP");
        w.mapwin = O("bigmapwin", cmap, false);
        // The zoom slider goes from 0 to 30. Both map and mapui receive it, as an object and as a
        // Slider.
        var zoom = C<Slider>("mapSlider", cmap, false); zoom.maxValue = 30;
        mp.btn = O("closeBtn", cmap, false); mp.tasu = O("tasu", cmap, false); mp.hiku = O("hiku", cmap, false);
        mp.slider = zoom.gameObject; mp.mapwin = w.mapwin;
        zoom.gameObject.AddComponent<BoxCollider2D>();
        zoom.gameObject.AddComponent<mapsliderevent>().mapcamera = mapCam;
        mp.warpObjects = new[] { O("warpList", cmap, false) };
        mp.warpPointText = Enumerable.Range(0, 4).Select(i => Txt("wp" + i, mp.warpObjects[0])).ToArray();
        mp.warpPointImage = Enumerable.Range(0, 4).Select(i => O("wpi" + i, mp.warpObjects[0])).ToArray();
        mp.warpTitleText = Txt("warpTitle", mp.warpObjects[0]);
        mp.tutorialwindow = mp.tanmatu = w.closed;
        var line = O("minimap_bgLine");
        // The minimap line is tagged ui and carries a collider at (6, 4).
        line.tag = "ui";
        line.transform.position = new Vector3(6, 4, 0);
        line.AddComponent<BoxCollider2D>();
        var rect = O("mapRect");
        rect.transform.position = new Vector3(-6.85f, 22.5f, 0);
        rect.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(13, 13, 1)) };
        // mapback takes mapRect's position and its 13 by 13 size, with a 3D BoxCollider.
        var back = O("mapback");
        back.transform.position = rect.transform.position;
        back.transform.localScale = new Vector3(13, 13, 1);
        back.AddComponent<BoxCollider>();

        // The pins are registered under Prefab/pin1 to Prefab/pin4, so code that loads those paths
        // gets them.
        var pins = new[] { "pin1", "pin2", "pin3", "pin4" }.Select(n => Host.AddPrefab("Prefab/" + n, Asset(n))).ToArray();
        var uis = new[] { O("ui1", cmap), O("ui2", cmap), O("ui3", cmap) };
        var t2 = Txt("pinLimit", cmap, false).gameObject;
        // The four pop-ups share the three ui objects, the four pins and the pinLimit text. Each
        // pop-up gets its own t1.
        w.pops = Enumerable.Range(1, 4).Select(i =>
        {
            var p = C<mappop>("pop" + i, cmap, false);
            (p.ui1, p.ui2, p.ui3, p.p1, p.p2, p.p3, p.p4, p.t1, p.t2) = (uis[0], uis[1], uis[2], pins[0], pins[1], pins[2], pins[3], Txt("t1", p.gameObject), t2);
            return p;
        }).ToArray();

        w.wc = O("warpCanvas", canvas, false).AddComponent<warpCanvas>();
        var wc = w.wc;
        wc.warpText = Txt("warpText", wc.gameObject);
        // The warp dialog reuses the battery's frame and slider and points back at the map canvas.
        wc.batteryObj = bat.waku; wc.slider_batteryObj = bat.slider;
        (wc.slider_before, wc.slider_before_origin, wc.slider_after, wc.slider_after_origin) =
            (C<Slider>("before", wc.gameObject), C<Slider>("beforeOrigin", wc.gameObject), C<Slider>("after", wc.gameObject), C<Slider>("afterOrigin", wc.gameObject));
        wc.slider_before_waku = O("beforeWaku", wc.gameObject); wc.slider_after_waku = O("afterWaku", wc.gameObject);
        wc.battery_after = O("batteryAfter", wc.gameObject); wc.arrowObj = O("arrow", wc.gameObject);
        wc.errorText = Txt("error", wc.gameObject, false).gameObject;
        wc.yesbtn = Btn("yes", wc.gameObject); wc.nobtn = Btn("no", wc.gameObject);
        wc.mapWindow = cmap;

        w.ui = cmap.AddComponent<mapui>();
        (w.ui.btn, w.ui.slider, w.ui.slider2, w.ui.mapwin, w.ui.tasu, w.ui.hiku, w.ui.cam, w.ui.warpObjects) =
            (mp.btn, zoom, zoom.gameObject, w.mapwin, mp.tasu, mp.hiku, mapCam, mp.warpObjects);
        (w.ui.pop1, w.ui.pop2, w.ui.pop3, w.ui.pop4) = (w.pops[0].gameObject, w.pops[1].gameObject, w.pops[2].gameObject, w.pops[3].gameObject);
        w.pin = mapCam.AddComponent<mappin>();
        (w.pin.cam, w.pin.pop1, w.pin.pop2, w.pin.pop3, w.pin.pop4, w.pin.slider, w.pin.ui1, w.pin.ui2, w.pin.ui3) =
            (mapCam.GetComponent<Camera>(), w.ui.pop1, w.ui.pop2, w.ui.pop3, w.ui.pop4, zoom, uis[0], uis[1], uis[2]);
        (w.pin.bigmapwin, w.pin.waitef, w.pin.warpWindow) = (w.mapwin, Asset("waitEffect"), wc.gameObject);
        w.pin.mapwaku = O("mapwaku", cmap);
        // The map frame is 1136 by 640 and sits at (568, 320).
        w.pin.mapwaku.transform.position = new Vector3(568, 320, 0);
        ((RectTransform)w.pin.mapwaku.transform).sizeDelta = new Vector2(1136, 640);

        // The character, its shadow, and the buggy parked in another area
        var ch = w.chara = O("character");
        ch.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "character_0" };
        ch.AddComponent<Animator>();
        // The character has a 1 by 2 collider and a sprite named character_0.
        ch.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var shadow = O("character_shadow", ch);
        shadow.AddComponent<SpriteRenderer>();

        bg.AddComponent<Animator>(); bg.AddComponent<AudioSource>(); bg.AddComponent<SpriteRenderer>();
        O("btnCanvas", bg);
        var by = bg.AddComponent<buggy>();
        by.btn = C<Animator>("rideBtn", canvas).gameObject; by.downbtn = C<Animator>("downBtn", canvas).gameObject;
        by.batterySlider = C<Slider>("buggyBattery", canvas);
        by.languageObjects = Enumerable.Range(0, 3).Select(i => { var t = Txt("label" + i, canvas); t.gameObject.AddComponent<LetterSpacing>(); return t; }).ToArray();
        by.driveParticle = O("drive", bg, false);
        by.chara = ch; by.mappopObj = w.pops[0].gameObject;

        var mv = w.mv = ch.AddComponent<move>();
        mv.shadow = shadow;
        mv.slider1 = C<Slider>("itemSlider", canvas, false).gameObject;
        mv.slider2 = mv.slider1.GetComponent<Slider>();
        mv.footprint = Asset("footprint");
        mv.wooEf = O("wooEf", ch, false);
        // The character's move and the buggy both point at the buggy object and at the first
        // pop-up.
        mv.buggyObj = bg; mv.mappopObj = w.pops[0].gameObject;

        // Camera follow and backdrop
        var cm = Camera.main.gameObject.AddComponent<cameramove>();
        (cm.chara, cm.start, cm.end, cm.front, cm.back) = (ch, O("start"), O("end"), O("front"), O("back"));
        cm.front.transform.position = new Vector3(3, -14, 0);
        cm.back.transform.position = new Vector3(20, -2.6f, 0);
        cm.background = O("background"); cm.background.AddComponent<SpriteRenderer>();
        cm.backgroundEarth = O("backgroundEarth"); cm.backgroundEarth.AddComponent<SpriteRenderer>();
        (cm.hotParticle, cm.snowParticle, cm.snowstormParticle) = (O("hot", null, false), O("snow", null, false), O("snowstorm", null, false));

        // Map cells along the road, a warp point
        for (int i = 0; i < 4; i++)
        {
            var mpnt = C<mappoint>("mappoint" + i);
            mpnt.gameObject.tag = "mappoint";
            // Four points tagged mappoint at x 9, 14, 19 and 24, y -2, map to cells 40 to 43 on
            // row 60.
            mpnt.transform.position = new Vector3(9 + 5 * i, -2, 0);
            (mpnt.x, mpnt.y) = (40 + i, 60);
        }
        w.warpPoint = O("warpPoint");
        var scene = SceneManager.GetActiveScene().name;
        // In main2 the warp point is at x 11.90272 with warpTag "1". Every other area puts it at
        // 25.77809 with tag "2".
        w.warpPoint.transform.position = new Vector3(scene == "main2" ? 11.90272f : 25.77809f, -3, 0);
        w.warpPoint.AddComponent<Animator>();
        w.warpPoint.AddComponent<BoxCollider2D>().isTrigger = true;
        w.warpPoint.AddComponent<warp>().warpTag = scene == "main2" ? "1" : "2";
        return w;
    }
}
