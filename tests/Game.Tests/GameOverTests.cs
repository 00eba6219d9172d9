/*
 * Checks the game over flow on a hand-built world scene. Scene resets the host, sets life and
 * battery to a 180 maximum, and puts the player, the HP bar, the knife button and every window
 * gameoverbtn closes onto MainCanvas. Game over is reached through HP damage or OpenGameOver. The
 * tests cover the continue prompt, the continue count and its limit, the no-network error, the
 * phone path that waits on a movie reward, and the return to base, which resets life, scene and
 * some bag stock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : GameTest
{
    gameoverbtn over;

    /// <summary>
    /// Makes n text labels named t0 upwards, used as the language text arrays.
    /// </summary>
    static Text[] Texts(GameObject parent, int n) => Enumerable.Range(0, n).Select(i => TitleSceneSetup.Label("t" + i, parent)).ToArray();

    // The host's part of a world scene for game over: the player (its walking not started), HP, and MainCanvas with the windows.
    gameoverbtn Scene(int language = 0)
    {
        Host.Reset("main_a3", dataPath);
        TitleTests.Lang(language);
        move.movemode = 0;
        battery.emptyFlag = false;
        battery.maxbattery = 180;
        TitleSceneSetup.Common();
        var player = Obj("character");
        player.AddComponent<move>().anim = player.AddComponent<Animator>();
        // The move component is disabled so the player does not start walking.
        player.GetComponent<move>().enabled = false;
        Obj("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
        Obj("weapontab").AddComponent<weapontab>();

        var canvas = Obj("MainCanvas");
        over = canvas.AddComponent<gameoverbtn>();
        canvas.AddComponent<MovieReward>();
        over.Gameover = Obj("GameOver", canvas, false);
        over.Gameoverbtn = Obj("Buttons", over.Gameover);
        over.Continue = Obj("Continue", over.Gameover, false);
        over.Gameend = Obj("Gameend", over.Gameover, false);
        over.ErrorWindow = Obj("Error", over.Gameover, false);
        over.ContinueCountText = TitleSceneSetup.Label("Count", over.Gameoverbtn);
        over.ContinueButton = Obj("CON", over.Gameoverbtn).AddComponent<Button>();
        over.Continue_LanguageText = Texts(over.Continue, 5);
        over.Gameend_LanguageText = Texts(over.Gameend, 4);
        over.ContinueError_LanguageText = Texts(over.ErrorWindow, 2);
        var knife = Obj("weapon2", canvas).AddComponent<weaponbtn>();
        knife.bb1 = Obj("bb1", knife.gameObject, false); knife.bb2 = Obj("bb2", knife.gameObject, false); knife.bb3 = Obj("bb3", knife.gameObject, false);
        foreach (var b in new[] { knife.bb1, knife.bb2, knife.bb3 }) b.AddComponent<SpriteRenderer>();
        over.knifebtn = knife.gameObject;
        // All ten window fields share one inactive object, so closing any of them is harmless.
        over.window_menu = over.window_tutorial = over.window_map = over.window_tanmatu = over.window_warpdialog = over.window_message =
            over.window_buggyalert = over.window_drone = over.window_tanmatuSelf = over.window_reward = Obj("closedWindow", canvas, false);

        var hp = Obj("HP", canvas).AddComponent<HP>();
        hp.slider = Obj("slider", hp.gameObject).AddComponent<Slider>();
        hp.waku = Obj("waku", hp.gameObject);
        hp.D = TitleSceneSetup.Label("D", hp.gameObject);
        Host.Frames(2);
        return over;
    }

    // HP at 0 opens game over; continue (no ad on this machine) resumes at half life and battery, one continue used.
    [Fact]
    public void DeathOpensGameOverAndContinueResumesAtHalf()
    {
        Scene();
        Assert.Equal(180, HP.maxHP);
        // 500 damage exceeds the 180 HP, which drops life to 0 and opens game over.
        HP.DM(500);
        Host.Frames(1);
        Assert.True(over.Gameover.activeSelf);
        // Three continues are left, the button is enabled, and initMode is saved as 2.
        Assert.Equal(("3", true, 2), (over.ContinueCountText.text, over.ContinueButton.interactable, SaveData.GetInt(KEY.initMode.getKey(), 0)));
        over.CON();
        Assert.Equal("コンティニューしますか？\n\nあと3回実行可能です", over.Continue_LanguageText[0].text);
        over.conok();
        Host.Frames(1);
        Assert.False(over.Gameover.activeSelf);
        // Continuing restores half of 180, so life and battery are both 90. The count goes from 3
        // to 2 and movemode returns to 0.
        Assert.Equal((90, 90, 2, 0), (HP.hp, battery.Battery, SystemScript.continuecount, move.movemode));
        Assert.Equal((2, 90), (SaveData.GetInt(KEY.continueCount.getKey(), 0), SaveData.GetInt(KEY.initHp.getKey(), 0)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoContinueLeftDisablesContinue()
    {
        // Stored before Scene so the count shown is 0 and continue is disabled.
        SaveData.SetInt(KEY.continueCount.getKey(), 0);
        Scene().OpenGameOver();
        Assert.Equal(("0", false), (over.ContinueCountText.text, over.ContinueButton.interactable));
    }

    [Theory]
    [InlineData(0, "インターネットの接続が確認できなかったため、コンティニューできませんでした。")]
    [InlineData(1, "You can't continue, because it lost the Internet.")]
    public void NoNetworkAtContinueShowsAnErrorAndKeepsTheCount(int language, string message)
    {
        Scene(language).OpenGameOver();
        over.CON();
        // Reachability is changed after the prompt but before the confirmation, so the error
        // appears at confirm while the count stays 3.
        Application.internetReachability = NetworkReachability.NotReachable;
        over.conok();
        Assert.True(over.ErrorWindow.activeSelf && !over.Continue.activeSelf);
        Assert.Equal((message, 3), (over.ContinueError_LanguageText[0].text, SystemScript.continuecount));
        over.no();
        Assert.True(over.Gameoverbtn.activeSelf && !over.ErrorWindow.activeSelf);
    }

    // On a phone the continue waits for the movie reward; the ad stand-in answers that no movie is loaded.
    [Theory]
    [InlineData(false, 3, RuntimePlatform.IPhonePlayer)]
    [InlineData(true, 2, RuntimePlatform.Android)]
    public void OnAPhoneContinueWaitsForTheMovieUnlessAdsAreOff(bool adsOff, int left, RuntimePlatform phone)
    {
        SaveData.SetBool(KEY.Store_Douga.getKey(), adsOff);
        Scene();
        SystemScript.seVolume = 5;
        Application.platform = phone;
        over.OpenGameOver();
        over.CON();
        over.conok();
        Host.Frames(2);
        // With ads on, the iPhone case waits, so three continues remain and game over stays open.
        // The ads-off Android case continues to 2 and closes. The SE volume keeps 5 in both.
        Assert.Equal((left, !adsOff, 5f), (SystemScript.continuecount, over.Gameover.activeSelf, SystemScript.seVolume));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GameEndGoesBackToTheShipLosingBagItemsAndTheStone()
    {
        Scene(1);
        Inventory.Invent = new List<itemdata>();
        Inventory.other = new List<itemdata>();
        Obj("itemlist").AddComponent<itemlist>();
        Host.Frames(1);
        // Items 7, 10 and 17 each get 4 units in the bag.
        foreach (int id in new[] { 7, 10, 17 }) Inventory.itemupdate(itemlist.item[id], 0, new[] { 4 });
        SaveData.SetList(KEY.itemlist.getKey(), itemlist.item);
        SaveData.SetInt(KEY.initWepon.getKey(), 3);
        weaponbtn.mode = 3;
        weaponbtn.knife = false;
        SystemScript.continuecount = 1;
        PlayerPrefs.SetInt("dethflag_enemy", 1);
        over.OpenGameOver();
        over.GE();
        Assert.Equal("Do you return to the spaceship base? Contents in Item list, all will be lost.", over.Gameend_LanguageText[0].text);
        over.endok();
        Host.Frames(1);
        Assert.Equal("main2", Host.SceneName);
        // Returning to base refills life to 180 and resets the continue count from 1 to 3.
        Assert.Equal((180, 3), (HP.hp, SystemScript.continuecount));
        // Items 7 and 17 drop to 0 while item 10 keeps its 4.
        Assert.Equal((0, 4, 0), (itemlist.item[7].Istock, itemlist.item[10].Istock, itemlist.item[17].Istock));
        // The start scene becomes main2, the enemy death flag is cleared and the saved weapon goes
        // to 0.
        Assert.Equal(("main2", 0), (SaveData.GetString(KEY.initScene.getKey(), ""), PlayerPrefs.GetInt("dethflag_enemy", 0)));
        Assert.Equal(0, SaveData.GetInt(KEY.initWepon.getKey(), 0));
    }
}
