/*
 * Builds a field scene with the buggy by hand and drives it through riding, driving, charging from
 * the bag and getting off. BuggyWorld.Build first resets Host and the static fields that game
 * classes keep between tests, and seeds the save keys. It then creates the objects and wires the
 * same sliders, footprint prefab and map popup into both buggy and move. ItemWindow adds the bag
 * window to the MainCanvas that Build made, so it must run after Build. The tests call button
 * handlers directly and step frames through Host between them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The host's part for a field scene: the objects move, buggy, enemies and noppo look up, with
/// the character at (9,-3) and the buggy parked on it at (9,-2.3) unless the save says otherwise.
/// </summary>
public class BuggyWorld
{
	/// <summary>
	/// These handles are kept so tests can press buggy buttons and read the ride and get-off button
	/// animators.
	/// </summary>
	public GameObject chara, buggyGo, storyObi, pin4;
	public move mv;
	public buggy bg;
	public Animator anim, rideBtn, downBtn;

	public static GameObject Obj(string name, GameObject parent = null, bool active = true) => TitleSceneSetup.Obj(name, parent, active);
	/// <summary>
	/// Returns the new component, not its object, so callers that need the GameObject go through
	/// .gameObject.
	/// </summary>
	static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

	/// <summary>
	/// The object is handed to Host.MakeAsset and the result is returned. Its name matters: the
	/// get-off tests expect the placed pin to be called pin4.
	/// </summary>
	public static GameObject Prefab(string name, string tag = "Untagged")
	{
		var p = Obj(name);
		p.tag = tag;
		p.AddComponent<SpriteRenderer>();
		return Host.MakeAsset(p);
	}

	public static BuggyWorld Build(string scene = "main_a2", float buggyBattery = 0.5f)
	{
		// Statics outlive a single test, so each is reset here before any object exists. movemode
		// starts at 1, and the ride test expects 0 after 12 frames.
		Host.Reset(scene);
		move.movemode = 1; buggy.getoffflag = true; noppo.haveflag = noppo.animflag = false;
		mappop.pin = new List<GameObject>(); mappop.pinpos = new List<Vector2>();
		// A 128 by 128 selection grid and texture, with X and Y at 64, its middle.
		map.X = map.Y = 64; map.sel = new int[128, 128]; map.texture = new Texture2D(128, 128);
		weaponbtn.mode = 0; itemRadar.rader = false; SystemScript.woobloodflag = false; SystemScript.language = 1;
		HP.hp = 180; battery.Battery = 100; battery.emptyFlag = false; item.itemp = 0; btnScript.isPressing = false;
		Inventory.Invent = new List<itemdata>(); Inventory.other = new List<itemdata>();
		// Records the buggy as parked in this same scene with the chosen charge; a charge of 0
		// gives the empty-buggy test.
		SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), scene);
		SaveData.SetFloat(KeyHelper.getKey(KEY.initBuggyBattery), buggyBattery);
		SaveData.SetBool(StoryKeyHelper.getKey(STORYKEY.openingAfter), true);
		SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true);
		SaveData.SetBool(StoryKeyHelper.getKey(STORYKEY.firstLookBuggy), true);

		var w = new BuggyWorld();
		TitleSceneSetup.Common();
		map.cam = Obj("mapCamera");
		Obj("itemlist").AddComponent<itemlist>();
		Obj("MainCanvas"); Obj("CanvasMAP");
		var msg = Obj("MessageCanvas");
		msg.AddComponent<MessageList>();
		w.storyObi = Obj("obi");
		w.storyObi.AddComponent<Animator>();
		msg.AddComponent<SetStory>().storyObi = w.storyObi;

		var ondoGo = Obj("ondoSlider");
		ondoGo.AddComponent<Animator>();
		var o = ondoGo.AddComponent<ondo>();
		o.slider = With<Slider>("s", ondoGo);
		o.fill = With<Image>("fill", ondoGo).gameObject;
		o.batteryFill = With<Animator>("batteryFill", ondoGo).gameObject;
		o.coldDrink = With<Image>("cold", ondoGo, false).gameObject;
		o.hotDrink = With<Image>("hot", ondoGo, false).gameObject;

		// The map popup starts inactive, and this one instance is shared by buggy and move below.
		var popGo = Obj("mappop", null, false);
		var pop = popGo.AddComponent<mappop>();
		pop.t1 = With<Text>("t1", popGo);
		pop.t2 = With<Text>("t2", popGo).gameObject;
		pop.p4 = Prefab("pin4");

		var radar = Obj("itemRadarM");
		radar.AddComponent<SpriteRenderer>();
		radar.AddComponent<itemRadar>().obj = new[] { Obj("r0", radar), Obj("r1", radar) };
		var mp = Obj("mappoint");
		mp.tag = "mappoint";
		mp.AddComponent<mappoint>();

		w.chara = Obj("character");
		w.chara.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "character_0" };
		w.anim = w.chara.AddComponent<Animator>();
		w.chara.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
		w.chara.AddComponent<Rigidbody2D>();

		w.buggyGo = Obj("buggy");
		w.buggyGo.AddComponent<Animator>();
		w.buggyGo.AddComponent<AudioSource>();
		var bc = w.buggyGo.AddComponent<BoxCollider2D>();
		bc.isTrigger = true; bc.size = new Vector2(3, 2);
		w.bg = w.buggyGo.AddComponent<buggy>();
		Obj("btnCanvas", w.buggyGo);
		w.bg.chara = w.chara;
		w.bg.chara2 = Obj("chara2", w.buggyGo, false);
		w.rideBtn = With<Animator>("btn");
		w.downBtn = With<Animator>("downbtn");
		w.bg.btn = w.rideBtn.gameObject; w.bg.downbtn = w.downBtn.gameObject;
		w.bg.footprint = Prefab("footprint");
		w.bg.slider1 = Obj("bslider", null, false);
		w.bg.slider2 = With<Slider>("bslider2");
		w.bg.batterySlider = With<Slider>("buggyBattery");
		w.bg.mappopObj = popGo;
		w.bg.alertWindow = Obj("buggyAlert", null, false);
		w.bg.driveParticle = Obj("driveParticle", null, false);
		// Five labels, the first three with letter spacing; the tests read index 3 as the alert
		// text.
		w.bg.languageObjects = new Text[5];
		for (int i = 0; i < 5; i++) {
			w.bg.languageObjects[i] = With<Text>("label" + i);
			if (i < 3) w.bg.languageObjects[i].gameObject.AddComponent<LetterSpacing>();
		}

		w.mv = w.chara.AddComponent<move>();
		w.chara.AddComponent<attack>();
		w.mv.shadow = With<SpriteRenderer>("shadow").gameObject;
		// move gets the buggy's own sliders and footprint prefab, so both work on the same
		// objects.
		w.mv.slider1 = w.bg.slider1; w.mv.slider2 = w.bg.slider2;
		w.mv.wooEf = Obj("wooEf", null, false);
		w.mv.footprint = w.bg.footprint;
		w.mv.buggyObj = w.buggyGo;
		w.mv.mappopObj = popGo;
		return w;
	}

	/// <summary>Sets the bag stock of a catalogue item, as picking it up would have.</summary>
	public static void Stock(int id, int n)
	{
		var d = itemlist.item[id];
		d.Istock = n;
		itemlist.item[id] = d;
	}
}

public class BuggyTests : GameTest
{
	/// <summary>The item window on "MainCanvas" with its bag tab, and the weapon tab it closes.</summary>
	static itembtn ItemWindow()
	{
		BuggyWorld.Obj("weapontab").AddComponent<weapontab>().enabled = false;
		var win = GameObject.Find("MainCanvas").AddComponent<itembtn>();
		// Every page is an inactive child of the window, so activeSelf shows which one opened.
		GameObject Page(string name) => BuggyWorld.Obj(name, win.gameObject, false);
		win.itemwin = Page("itemwin"); win.mbtn = Page("menubtn"); win.main = Page("main"); win.other = Page("other");
		win.itemmenu1 = Page("menu1"); win.itemmenu2 = Page("menu2"); win.itemmenu4 = Page("menu4"); win.itemmenu5 = Page("menu5");
		win.itemmenu3 = Page("menu3");
		win.itemmenu3.AddComponent<menusetting>().creditWindow = Page("credit");
		win.t1 = Page("t1").AddComponent<Text>(); win.t2 = Page("t2").AddComponent<Text>();
		win.menuBtn = new Button[5];
		for (int i = 0; i < 5; i++) { var b = Page("tab" + i); b.AddComponent<Image>(); win.menuBtn[i] = b.AddComponent<Button>(); }
		// onBtn and offBtn share one array of five empty slots.
		win.onBtn = win.offBtn = new Sprite[5];
		return win;
	}

	[Fact]
	public void RideDriveChargeAndGetOffWithAPin()
	{
		var w = BuggyWorld.Build();
		Host.Frames(12);
		Assert.Equal(0, move.movemode);
		Assert.True(w.rideBtn.GetBool("inflag"));

		w.bg.ridebtn();
		// Riding sets movemode 3 and buggy mode 2 and parents the character under the buggy, so it
		// travels with it.
		Assert.Equal((3, 2), (move.movemode, w.bg.mode));
		Assert.Same(w.buggyGo.transform, w.chara.transform.parent);

		// A press at x 15 held for one frame sets the target. Forty frames later the buggy is
		// expected near it, with less than its starting 0.5 charge.
		Host.MouseDownAt(new Vector3(15, -2.3f, 0));
		Host.Frame();
		Host.MouseUp();
		Host.Frames(40);
		Assert.InRange(w.buggyGo.transform.position.x, 14.9f, 15.3f);
		Assert.True(buggy.buggybattery < 0.5f);

		var win = ItemWindow();
		BuggyWorld.Stock(19, 1); BuggyWorld.Stock(15, 1); // a record and the gun, but no battery pack
		// With no stock of item 0, charging is expected to show the alert text in
		// languageObjects[3] and leave the bag window shut.
		w.bg.chargebtn();
		Assert.Equal(("short of the battery to do", true, false), (w.bg.languageObjects[3].text, w.bg.alertWindow.activeSelf, win.itemwin.activeSelf));
		w.bg.alertClose();
		BuggyWorld.Stock(0, 1);
		w.bg.chargebtn();
		Assert.True(win.itemwin.activeSelf && win.main.activeSelf);
		// Mode 4 holds while the bag is open for charging; closing the window returns the buggy to
		// mode 2.
		Assert.Equal(4, w.bg.mode);
		var pop = BuggyWorld.Obj("popup").AddComponent<itemlistpopuseselect>();
		pop.itemImage = pop.gameObject.AddComponent<Image>();
		pop.itemName = BuggyWorld.Obj("name").AddComponent<Text>(); pop.itemNum = BuggyWorld.Obj("num").AddComponent<Text>();
		// The popup shows item 0 before useBuggy, which fills the battery to 1 and takes the one
		// pack from the bag.
		pop.setDesc(itemlist.item[0]);
		pop.useBuggy();
		Assert.Equal(1f, buggy.buggybattery);
		Assert.Equal(0, itemlist.item[0].Istock);
		win.close();
		Assert.Equal(2, w.bg.mode);

		Host.Frames(70);
		Assert.True(w.downBtn.GetBool("inflag"));
		// Getting off returns movement to mode 0, unparents the character, places one pin from the
		// pin4 prefab and saves the buggy's position.
		w.bg.getoffbtn();
		Host.Frames(2);
		Assert.Equal(0, move.movemode);
		Assert.Null(w.chara.transform.parent);
		Assert.Equal("pin4", Assert.Single(mappop.pin).name);
		Assert.Equal((Vector2)w.buggyGo.transform.position, SaveData.GetVector2(KeyHelper.getKey(KEY.initBuggyPos), Vector2.zero));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnEmptyBuggyWontStartAndRunningDryPutsTheRiderOff()
	{
		var w = BuggyWorld.Build(buggyBattery: 0);
		Host.Frames(12);
		w.bg.ridebtn();
		Assert.True(w.bg.alertWindow.activeSelf);
		Assert.Equal("Since there is no battery of the buggy, you can't ride it.", w.bg.languageObjects[3].text);
		// The alert keeps movement at mode 1 until it is closed; only then does it return to 0
		// with the character on foot.
		Assert.Equal(1, move.movemode);
		w.bg.alertClose();
		Assert.Equal(0, move.movemode);
		Assert.Null(w.chara.transform.parent);

		// A charge of 0.01 is expected to run out within two frames of riding. That zeroes it and
		// puts the rider off with a pin dropped, as a normal get-off does.
		buggy.buggybattery = 0.01f;
		w.bg.ridebtn();
		Host.Frames(2);
		Assert.Equal((0, 0f), (move.movemode, buggy.buggybattery));
		Assert.Null(w.chara.transform.parent);
		Assert.Equal("pin4", Assert.Single(mappop.pin).name);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnEmptySuitHurtsInASceneWithoutABuggy()
	{
		Host.Reset("main_a2");
		TitleSceneSetup.Common();
		BuggyWorld.Obj("MainCanvas");
		// Only HP and the canvas are built, so no buggy exists; with emptyFlag set on foot, HP is
		// expected at 170 two frames later.
		var hp = BuggyWorld.Obj("HP").AddComponent<HP>();
		hp.slider = BuggyWorld.Obj("slider").AddComponent<Slider>();
		hp.waku = BuggyWorld.Obj("waku");
		hp.D = BuggyWorld.Obj("D").AddComponent<Text>();
		move.movemode = 0; battery.emptyFlag = true;
		Host.Frames(2);
		Assert.Equal(170, HP.hp);
		Assert.Empty(Host.Errors);
	}
}
