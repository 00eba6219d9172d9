/*
 * Runs the screen helpers through host frames. The Fade canvas and the FadeEvent panel fade,
 * TouchEffect spawns a spark at a tap and clears it, and textfade blinks a label. setChildAlpha
 * passes a parent image's alpha to a child label, and selfActiveFalse hides a toast after its
 * life. The second test covers closeBtn, AlertView, the multi-touch and frame-rate setters, the
 * introduction text and the LayerBase states.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenHelperTests : GameTest
{
    // The fades cover and uncover the screen and call back once; tap effects, blinking, alpha and self-hiding run per frame.
    [Fact]
    public void FadesAndScreenEffectsRunThroughFrames()
    {
        TitleSceneSetup.Common();
        var fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        var cover = fade.GetComponent<FadeUI>();
        // Counts the callback's runs; the fade must call it exactly once.
        int called = 0;
        fade.FadeIn(0.05f, () => called++);
        Host.Frames(10);
        // Ten frames into the 0.05 fade, the cover is halfway.
        Assert.Equal(0.5f, cover.Range, 3);
        Host.Frames(30);
        Assert.Equal((1f, 1), (cover.Range, called));
        fade.FadeOut(0.1f);
        Host.Frames(10);
        Assert.Equal(0f, cover.Range);

        var panel = Obj("FadePanel");
        var ev = panel.AddComponent<FadeEvent>();
        ev.m_fade = panel.AddComponent<Image>();
        Host.Frames(1);
        ev.FadeOut(0);
        Host.Frames(14);
        // FadeOut(0) finishes on the 15th frame, not before, and leaves the panel fully opaque.
        Assert.False(ev.IsFadeFinish());
        Host.Frames(1);
        Assert.True(ev.IsFadeFinish());
        Assert.Equal(1f, ev.m_fade.color.a, 3);
        // FadeFinish is called before each new fade is started.
        ev.FadeFinish();
        ev.FadeIn(1);
        Assert.True(Host.RunUntil(ev.IsFadeFinish, 115));
        Assert.Equal(0f, ev.m_fade.color.a);
        ev.FadeFinish();
        ev.FadeOut(1); // a second byte ramp starts slow again
        Host.Frames(18);
        Assert.Equal(0f, ev.m_fade.color.a);
        Assert.True(Host.RunUntil(ev.IsFadeFinish, 115));
        Assert.Equal(1f, ev.m_fade.color.a);

        var spark = Host.MakeAsset(Obj("TouchEffect"));
        Obj("Touch").AddComponent<TouchEffect>().Prefab = spark;
        Host.MouseDown(new Vector2(1136, 320));
        Host.Frames(1);
        var made = GameObject.Find("TouchEffect(Clone)");
        // The tap at screen (1136, 320) lands at world x 8.875, y 0 through the main camera.
        Assert.Equal(new Vector3(8.875f, 0, 0), made.transform.position);
        Host.Seconds(1.1f);
        Assert.Null(GameObject.Find("TouchEffect(Clone)"));

        var blink = TitleSceneSetup.Label("Tap", null);
        blink.color = new Color(1, 1, 1, 0.5f);
        blink.gameObject.AddComponent<textfade>();
        Host.Frames(10);
        // Alpha climbs 0.05 a frame from 0.5 to 1 in 10 frames, then turns and falls, so 5 more
        // frames give 0.75.
        Assert.Equal(1f, blink.color.a, 3);
        Host.Frames(5);
        Assert.Equal(0.75f, blink.color.a, 3);

        var window = Obj("Window");
        window.AddComponent<Image>().color = new Color(1, 1, 1, 0.4f);
        window.AddComponent<setChildAlpha>();
        var label = TitleSceneSetup.Label("Text", window);
        var toast = Obj("Toast", window);
        toast.AddComponent<selfActiveFalse>().life = 0.5f;
        Host.Seconds(0.4f);
        // The child label takes the parent image's alpha of 0.4.
        Assert.Equal(0.4f, label.color.a, 3);
        Assert.True(toast.activeSelf);
        Host.Seconds(0.2f);
        Assert.False(toast.activeSelf);
        // After the toast hides, life still reads 0.5 for its next showing.
        Assert.Equal(0.5f, toast.GetComponent<selfActiveFalse>().life);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HelpersCloseShowAlertsSetTheFrameRateAndShowTheIntroduction()
    {
        Input.multiTouchEnabled = true;
        Obj("Input").AddComponent<notmultitap>();
        Obj("Management").AddComponent<Management>();
        var closing = Obj("Popup").AddComponent<closeBtn>();

        var alertWindow = Obj("AlertWindow", null, false);
        var zone = Obj("AlertZone");
        zone.AddComponent<BoxCollider2D>().isTrigger = true;
        var alert = zone.AddComponent<AlertView>();
        alert.window = alertWindow;
        alert.no = 0;
        move.movemode = 2;
        var chara = Obj("character");
        chara.transform.position = new Vector3(10, 0, 0);
        chara.AddComponent<BoxCollider2D>();

        var intro = Obj("Introduction");
        var scanner = intro.AddComponent<TextAssetScanner>();
        scanner.m_textAsset = new TextAsset("Day 1: landed.");
        var ui = Obj("IntroductionUI", intro).AddComponent<IntroductionUI>();
        ui.m_text = TitleSceneSetup.Label("Text", ui.gameObject);
        var layer = intro.AddComponent<IntroductionLayer>();
        layer.m_scanner = scanner;
        layer.m_introductionUI = ui.gameObject;
        Host.Frames(1);
        // After one frame, notmultitap has turned multi-touch off and Management has set 60 frames
        // a second.
        Assert.Equal((false, 60), (Input.multiTouchEnabled, Application.targetFrameRate));
        // The introduction shows the whole text asset and signals FINISH; SignalReset then sets
        // FINE.
        Assert.Equal(("Day 1: landed.", IntroductionLayer.SIGNAL.FINISH), (ui.m_text.text, layer.m_signal));
        layer.SignalReset();
        Assert.Equal(IntroductionLayer.SIGNAL.FINE, layer.m_signal);
        closing.close();
        Assert.False(closing.gameObject.activeSelf);

        // The alert shows only with the character inside the zone and movemode 0. Inside at
        // movemode 2 it stays hidden, and leaving the zone hides it again.
        chara.transform.position = Vector3.zero;
        Host.Frames(2);
        Assert.False(alertWindow.activeSelf);
        move.movemode = 0;
        Host.Frames(2);
        Assert.True(alertWindow.activeSelf);
        chara.transform.position = new Vector3(10, 0, 0);
        Host.Frames(2);
        Assert.False(alertWindow.activeSelf);

        var baseLayer = Obj("Layer").AddComponent<LayerBase>();
        baseLayer.Create();
        // LayerBase goes from Create to Execute to Finish, each state read through GetNextState.
        Assert.Equal(LayerBase.State.Execute, baseLayer.GetNextState());
        baseLayer.Execute();
        Assert.Equal(LayerBase.State.Finish, baseLayer.GetNextState());
        Assert.Empty(Host.Errors);
    }
}
