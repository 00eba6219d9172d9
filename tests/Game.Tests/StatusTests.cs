/*
 * Loads main scenes and runs the host's frame and second clock to check the status effects. The
 * cold zone drains battery, then HP once battery is empty, until game over opens and the death is
 * saved. The drain rate depends on zone and drink, and the status menu builds its text from saved
 * levels, play time, deaths and map data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatusTests : GameTest
{
    [Fact]
    public void InTheColdBatteryDrainsThenHpUntilGameOverOpensAndADeathIsCounted()
    {
        var w = World.Load("main_a7");
        Host.Frames(30);
        var ondoSlider = GameObject.Find("ondoSlider");
        // In main_a7 the temperature slider reads 3 with its emergency animation on, marking the
        // cold zone this test relies on.
        Assert.Equal((3f, true), (ondoSlider.GetComponent<Slider>().value, ondoSlider.GetComponent<Animator>().GetBool("emergency")));
        var music = GameObject.Find("MainSound").GetComponent<AudioSource>();
        Assert.Equal("bgm2", music.clip.name);
        MainSoundScript.setMusic(99);
        Host.Frame();
        MainSoundScript.setMusic((int)BGM.DangerEast); // the area's track again after a stop
        Host.Frame();
        Assert.Equal(("bgm2", true), (music.clip?.name, music.isPlaying));
        int before = battery.Battery;
        Host.Seconds(5);
        // Five seconds at main_a7's drain of 2 per second take 10 from battery; the slider shows
        // battery divided by 180.
        Assert.Equal(before - 10, battery.Battery);
        Assert.Equal(battery.Battery / 180f, GameObject.Find("batterySlider").GetComponent<Slider>().value);

        battery.Battery = 0;
        Host.Seconds(1.1f);
        // With battery empty, HP falls instead: 1.1 seconds later it is 160, and the D object
        // appears.
        Assert.Equal(160, HP.hp);
        Assert.NotNull(GameObject.Find("D"));
        Assert.Equal(160 / 180f, GameObject.Find("hpSlider").GetComponent<Slider>().value);
        HP.hp = 10;
        Host.Seconds(1.1f);
        // From 10 HP the next drain reaches 0, opening game over and counting one death, which is
        // also saved.
        Assert.Equal((0, true, 1), (HP.hp, w.over.Gameover.activeSelf, mainstatus.Deadcount));
        Assert.Equal(1, SaveData.GetInt(KeyHelper.getKey(KEY.initDeadCount), 0));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DrainPerSecondFollowsTheZoneAndTheDrinkAgainstIt()
    {
        foreach (var (scene, drink, drain) in new[] { ("main_a3", "", 1), ("main_a7", "", 2), ("main_a8", "", 3), ("main_b4", "", 3),
            ("main_a8", "Cold", 1), ("main_b4", "Hot", 1), ("main_b4", "Cold", 3), ("main2", "", 0) })
        {
            World.Load(scene);
            // Both drink flags and timers are set for each row after its scene settles, so one
            // row's drink does not carry into the next.
            Host.Frames(30);
            (SystemScript.koukaFlag_cold, SystemScript.koukaFlag_hot, SystemScript.koukaTime_cold, SystemScript.koukaTime_hot) = (drink == "Cold", drink == "Hot", 120, 120);
            int before = battery.Battery;
            Host.Seconds(3);
            // Scene and drink sit in both tuples so a failing row is named; for example main_a8
            // with Cold drains 1 per second, 3 over three seconds.
            Assert.Equal((scene, drink, drain * 3), (scene, drink, before - battery.Battery));
        }
    }

    [Fact]
    public void TheStatusMenuShowsLevelsPlayTimeDeathsAndMapCompletion()
    {
        SaveData.SetInt(KeyHelper.getKey(KEY.batteryLevel), 9);
        SaveData.SetString(KeyHelper.getKey(KEY.initPlayTime), "3720");
        SaveData.SetInt(KeyHelper.getKey(KEY.initDeadCount), 2);
        SaveData.SetList(KeyHelper.getKey(KEY.initMap), Enumerable.Range(0, 22).Select(i => i + ",0").ToList());
        World.Load("main_a3");
        Host.Frames(300);
        var m = new GameObject("status", typeof(menustatus)) { }.GetComponent<menustatus>();
        m.gameObject.SetActive(false);
        GameObject[] Gage(string n) => Enumerable.Range(0, 6).Select(i => new GameObject(n + i)).Select(g => { g.SetActive(false); return g; }).ToArray();
        Text T(string n) => new GameObject(n).AddComponent<Text>();
        (m.batteryGage, m.lifeGage, m.knifeGage) = (Gage("b"), Gage("l"), Gage("k"));
        (m.batteryLvText, m.lifeLvText, m.knifeLvText, m.playtimeText, m.deadcountText, m.mapcompText) = (T("bl"), T("ll"), T("kl"), T("time"), T("dead"), T("comp"));
        m.languageObjects = new[] { T("l0"), T("l1"), T("l2") };
        SystemScript.language = 1;
        m.gameObject.SetActive(true);
        Host.Frame();
        // Battery level 9 shows LV4 with three gauge parts lit; saved play time 3720 is 01:02:00,
        // so the expected 01:02:05 counts the time run before the menu opens.
        Assert.Equal(("LV4", "LV1", "01:02:05", "2", "10%"), (m.batteryLvText.text, m.lifeLvText.text, m.playtimeText.text, m.deadcountText.text, m.mapcompText.text));
        Assert.Equal(3, m.batteryGage.Count(g => g.activeSelf));
    }
}
