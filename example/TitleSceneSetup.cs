using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for the title scene: the objects under the names the scripts look up, the real
/// components, and the inspector fields a scene file would set.
/// </summary>
public class TitleSceneSetup
{
    public TitleScene title;
    public menusetting options;
    public Button startButton, optionButton, continueYes, continueNo;
    public GameObject continueWindow, optionWindow;

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static AudioClip[] Clips(string prefix, int n) => Enumerable.Range(0, n).Select(i => new AudioClip { name = prefix + i }).ToArray();

    static Button TextButton(string name, GameObject parent, string text)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        Label("Text", go, text);
        return go.AddComponent<Button>();
    }

    /// <summary>Camera, sound, system, fade: the objects every scene of the game has.</summary>
    public static void Common()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();

        var sound = Obj("MainSound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<MainSoundScript>().audioClip = Clips("bgm", 20);

        var se = Obj("SE");
        se.AddComponent<AudioSource>();
        var s = se.AddComponent<setSE>();
        s.audioClip = Clips("se", 40);
        s.audioClip_pickel = Clips("pickel", 3);
        s.audioClip_enemy = Clips("enemy", 10);

        Obj("System").AddComponent<SystemScript>();
        FadeCanvas();
    }

    /// <summary>The fade over the screen: Fade driving FadeUI's cutout.</summary>
    public static Fade FadeCanvas()
    {
        var fade = Obj("FadeCanvas");
        fade.AddComponent<RawImage>();
        fade.AddComponent<Mask>();
        var ui = fade.AddComponent<FadeUI>();
        Host.Set(ui, "mat", new Material());
        Host.Set(ui, "rt", new RenderTexture(1136, 640, 0));
        Host.Set(ui, "texture", new Texture2D(1, 1));
        return fade.AddComponent<Fade>();
    }

    public static TitleSceneSetup Build()
    {
        var s = new TitleSceneSetup();
        Common();
        var canvas = Obj("Canvas");

        var logo = Obj("titlelogo", canvas);
        logo.transform.localPosition = new Vector3(0, 2, 0);
        logo.AddComponent<Image>();
        logo.AddComponent<titlelogo>();

        s.startButton = TextButton("StartButton", canvas, "TAP TO START");
        s.startButton.gameObject.AddComponent<titleButtons>();
        s.optionButton = TextButton("OptionButton", canvas, "OPTION");

        s.continueWindow = Obj("ContinueWindow", canvas, false);
        var texts = new[] { Label("Title", s.continueWindow), Label("Description", s.continueWindow) }.ToList();
        s.continueNo = TextButton("NoButton", s.continueWindow, "");
        s.continueYes = TextButton("YesButton", s.continueWindow, "");
        texts.Add(s.continueNo.transform.Find("Text").GetComponent<Text>());
        texts.Add(s.continueYes.transform.Find("Text").GetComponent<Text>());
        var close = TextButton("CloseButton", s.continueWindow, "×");

        s.optionWindow = Obj("OptionWindow", canvas, false);
        s.options = s.optionWindow.AddComponent<menusetting>();
        s.options.bgmSlider = Obj("BgmSlider", s.optionWindow).AddComponent<Slider>();
        s.options.seSlider = Obj("SeSlider", s.optionWindow).AddComponent<Slider>();
        foreach (var slider in new[] { s.options.bgmSlider, s.options.seSlider })
        {
            slider.maxValue = 10;
            slider.wholeNumbers = true;
            slider.onValueChanged.AddListener(v => s.options.setVolume());
        }
        s.options.jpBtn = TextButton("JapaneseButton", s.optionWindow, "");
        s.options.enBtn = TextButton("EnglishButton", s.optionWindow, "");
        s.options.jpBtn.onClick.AddListener(s.options.changeJapanese);
        s.options.enBtn.onClick.AddListener(s.options.changeEnglish);
        s.options.creditWindow = Obj("CreditWindow", s.optionWindow, false);
        s.options.deleteWindow = Obj("DeleteWindow", s.optionWindow, false);
        s.options.languageObjects = new[] { Label("Message", s.options.deleteWindow), Label("Yes", s.options.deleteWindow), Label("No", s.options.deleteWindow) };
        s.options.saveObjects = new GameObject[0];
        TextButton("CloseButton", s.optionWindow, "×").onClick.AddListener(() => s.title.OptionCloseBtn());

        var stars = Enumerable.Range(1, 3).Select(i => { var g = Obj("clearStar" + i, canvas); g.AddComponent<Animator>(); return g; }).ToArray();

        s.title = Obj("TitleScene").AddComponent<TitleScene>();
        s.title.continueWindow = s.continueWindow;
        s.title.optionwin = s.optionWindow;
        s.title.clearStars = stars;
        s.title.languageObjects = texts.ToArray();

        s.startButton.onClick.AddListener(s.title.StartBtn);
        s.optionButton.onClick.AddListener(s.title.OptionBtn);
        s.continueYes.onClick.AddListener(s.title.ContinueYesBtn);
        s.continueNo.onClick.AddListener(s.title.ContinueNoBtn);
        close.onClick.AddListener(s.title.ContinueCloseBtn);
        return s;
    }
}
