/*
 * Tests two item features. First, weapons can be picked from the sliding weapon tab and from the
 * bag's Equip button, and the stored weapon mode comes back after a reset to the title. Second,
 * the item radar shows the drop icons of a nearby enemy and clears them once that enemy is
 * destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// The sprite name ends in _on or _off, so it shows whether that weapon button is lit.
    /// </summary>
    static string Sprite(weaponbtn w) => w.GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void WeaponsAreSelectedFromTheTabAndTheBagAndTheChoiceIsKept()
    {
        var w = ItemWindow.Build(1, (15, 1, 0), (16, 1, 0), (17, 3, 0));
        var tab = GameObject.Find("weapontab").GetComponent<weapontab>();
        Host.Frames(10);
        // The starting mode is 2 with the knife lit. The stone counter shows the 3 stones given by
        // the third item.
        Assert.Equal((2, "btn_weapon_gun_off", "btn_weapon_knife_on", "btn_weapon_stone_off"), (weaponbtn.mode, Sprite(w.s.weapons[0]), Sprite(w.s.weapons[1]), Sprite(w.s.weapons[2])));
        Assert.Equal("3", GameObject.Find("stonetext").GetComponent<Text>().text);

        var x = tab.transform.position.x;
        tab.tab();
        Host.Frames(6);
        // Tapping the tab slides it 2.3 units within 6 frames. Opening the item list slides it
        // back to x.
        Assert.Equal(x + 2.3f, tab.transform.position.x, 3);
        w.s.weapons[0].weapon1();
        // Choosing the gun sets mode 1 and turns the knife button off.
        Assert.Equal((1, "btn_weapon_gun_on", "btn_weapon_knife_off"), (weaponbtn.mode, Sprite(w.s.weapons[0]), Sprite(w.s.weapons[1])));
        w.menu.itemlistshow();
        Host.Frames(6);
        Assert.Equal(x, tab.transform.position.x, 3);

        // The stone in the other-items tab reads "Equip" and equips it.
        w.s.other[2].GetComponent<otheritembtn>().useset();
        Assert.Equal(("Stone", "Equip", "3"), (w.s.name.text, w.pop.tukaubtntext.text, ItemScene.Count(w.s.other[2])));
        w.pop.tukau();
        // Equipping the stone sets mode 3 and saves the same number under initWepon.
        Assert.Equal((3, "btn_weapon_stone_on", 3), (weaponbtn.mode, Sprite(w.s.weapons[2]), SaveData.GetInt(KeyHelper.getKey(KEY.initWepon), 0)));

        // The reset keeps dataPath, so the saved weapon survives. The window is rebuilt with no
        // items and still shows the stone lit.
        Host.Reset("title", dataPath);
        w = ItemWindow.Build(1);
        Host.Frames(10);
        Assert.Equal((3, "btn_weapon_stone_on"), (weaponbtn.mode, Sprite(w.s.weapons[2])));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheRadarShowsWhatTheNearEnemyDrops()
    {
        var s = ItemScene.Build(1, (16, 1, 0), (18, 1, 0));
        TitleSceneSetup.FadeCanvas();
        // The ondo and buggy components are added but disabled, so move finds them without running
        // their logic.
        Obj("ondoSlider").AddComponent<ondo>().enabled = false;
        var character = Obj("character");
        character.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "character_0" };
        character.AddComponent<Animator>();
        var m = character.AddComponent<move>();
        (m.shadow, m.slider1, m.wooEf) = (Obj("shadow"), Obj("gauge", null, false), Obj("woo", null, false));
        m.slider2 = m.slider1.AddComponent<Slider>();
        m.shadow.AddComponent<SpriteRenderer>();
        m.buggyObj = Obj("buggy");
        m.buggyObj.AddComponent<buggy>().enabled = false;
        // The character starts at (0, 0.5) and the enemy at (1.5, 0.5), 1.5 units away on the same
        // row.
        SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(0, 0.5f));
        // Each drop is registered as an asset with a SpriteRenderer, which is the icon the radar
        // displays.
        GameObject Drop(string name) { var p = Host.MakeAsset(Obj(name)); p.AddComponent<SpriteRenderer>(); return p; }
        var enemy = Obj("enemy_a");
        enemy.tag = "enemy";
        enemy.transform.position = new Vector3(1.5f, 0.5f, 0);
        var ai = enemy.AddComponent<enemyAI>();
        ai.enemyHP = 3;
        ai.drop = new[] { new enemyAI.Drop { dropitem = Drop("red_jelly"), probability = 50 }, new enemyAI.Drop { dropitem = Drop("ore"), probability = 20 } };
        Host.Frames(30);
        Assert.True(itemRadar.rader);
        Assert.True(s.radar.GetComponent<SpriteRenderer>().enabled);
        // A radar slot holds either one child, the drop icon, or nothing, which becomes null here.
        var shown = s.radar.obj.Select(a => a.transform.childCount == 1 ? a.transform.GetChild(0) : null).ToArray();
        // The icons appear in the same order as the enemy's drop array.
        Assert.Equal(new[] { "red_jelly", "ore" }, shown.Select(t => t?.name));
        // Each shown icon is scaled to 0.4 and drawn at sorting order 101.
        Assert.Equal((0.4f, 101), (shown[0].localScale.x, shown[0].GetComponent<SpriteRenderer>().sortingOrder));

        Object.Destroy(enemy);
        Host.Frames(2);
        // Within 2 frames of the enemy's removal, the first slot's icon is gone.
        Assert.Equal(0, s.radar.obj[0].transform.childCount);
        // Errors are allowed only when their stack trace mentions maprug. Any other error fails
        // the test.
        Assert.All(Host.Errors, e => Assert.Contains("maprug", e.StackTrace)); // no map in this scene
    }
}
