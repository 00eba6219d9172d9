using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : MainSceneTest
{
    [Fact]
    public void SceneEntryStoryIsTypedLineByLineRecordedWithItsInGameDateAndNotShownAgain()
    {
        Enter("main2", 0);
        SaveData.SetString(KeyHelper.getKey(KEY.startTime), DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        Host.Seconds(1.2f);
        Assert.True(Host.TriggerSet(s.obi, "frameIn"));
        Assert.Equal(1, move.movemode);
        Assert.True(Host.RunUntil(() => s.text.gameObject.activeSelf, 60));
        Host.Frames(9);
        Assert.Equal("調査員", s.text.text);
        MainSceneSetup.Tap(); // a tap while the line is typed does not skip it
        var lines = Story();
        Assert.Equal(2, lines.Count);
        Assert.StartsWith("調査員３人の通信が途絶えてから数日経っている。", lines[0]);
        Assert.StartsWith("船外活動は慎重に。", lines[1]);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.True(Host.TriggerSet(s.obi, "frameOut"));
        Assert.Equal(0, move.movemode);
        Assert.True(Seen(STORYKEY.openingAfter));
        Assert.Equal(new[] { 1 }, Ints(KEY.kirokulist));
        Assert.Equal(new[] { "2091/2/27" }, Strings(KEY.kirokuTimeList));
        Assert.Equal(new[] { "2/27/2091" }, Strings(KEY.kirokuTimeListEn));
        Host.Seconds(0.5f);
        Assert.Equal("BATTERYとLIFE", s.alertText.text);
        Assert.Empty(Host.Errors);

        Enter("main2", 0);
        Host.Seconds(3);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.Equal(0, move.movemode);
        Assert.Single(Ints(KEY.kirokulist));
    }

    [Fact]
    public void AWorldEventStoryClearsItsGoalWithAnAlertAndIsNotShownTwice()
    {
        Enter("main_a5", 1, STORYKEY.openingAfter);
        var ruins = new GameObject("background_front");
        ruins.AddComponent<SpriteRenderer>();
        ruins.AddComponent<IsRendered>();
        Assert.Equal(new[] { "I speculate this pillar... It was made by someone. Might be like ruins.",
            "creature was able to be built this pillar in this planet... or they exist here now...?" }, Story());
        Assert.True(Seen(STORYKEY.firstIsekiArea));
        Assert.Equal(new[] { 21 }, Ints(KEY.goalclearedlist));
        Host.Seconds(0.5f);
        Assert.Equal("Clear!", s.goalAlert.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("Try investigate the ruins", s.goalAlert.transform.Find("title").GetComponent<Text>().text);
        Assert.Equal(284f, s.goalAlert.transform.localPosition.y);
        Host.Seconds(5);
        Assert.Equal(440f, s.goalAlert.transform.localPosition.y);

        s.story.setMainStory(STORYKEY.firstIsekiArea, new[] { "again" });
        Host.Seconds(2);
        Assert.False(s.text.gameObject.activeSelf);
        Assert.Equal(0, move.movemode);
        Assert.Empty(Host.Errors);
    }

    // The body story with a log held (via the terminal), or the finished map (a scene entered with
    // its choice still open); the player has the big map open when choosing.
    [Theory]
    [InlineData(true, 1, 1, "Escape", 2)]
    [InlineData(true, 2, 0, "逃げる", 0)]
    [InlineData(false, 1, 0, "帰る", 1)]
    [InlineData(false, 2, 1, "Return", 3)]
    public void EachChoiceOfBothChoiceStoriesLeadsToItsEndingOrBackToPlay(bool body, int button, int language, string first, int ending)
    {
        if (body)
        {
            Enter("main_a3", language, STORYKEY.openingAfter);
            Hold(20);
            s.tanmatu.text(1);
            Host.Frames(80);
            s.tanmatu.close();
            Assert.Equal(6, Story().Count);
        }
        else
        {
            Enter("main_a3", language, STORYKEY.openingAfter, STORYKEY.mapComp);
            Assert.Single(Story());
        }
        Assert.True(s.selectWindow.activeSelf);
        Assert.Equal(first, s.select1.text);
        Assert.Equal(1, move.movemode);
        s.mapWindow.SetActive(true);

        if (button == 1) s.message.select1BtnTap(); else s.message.select2BtnTap();
        Assert.False(s.mapWindow.activeSelf);
        Assert.NotEmpty(Story());
        Assert.True(Seen(body ? STORYKEY.secondItaiSelect : STORYKEY.mapcompSelect));
        if (ending > 0)
        {
            Assert.True(Host.RunUntil(() => Host.SceneName == "ending", 300));
            Assert.Equal(ending, SaveData.GetInt(KeyHelper.getKey(KEY.endingKind), 0));
        }
        else
        {
            Host.Seconds(1);
            Assert.Equal("main_a3", Host.SceneName);
            Assert.Equal(0, move.movemode);
            Assert.Equal(new[] { 14 }, Ints(KEY.goalclearedlist));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReadingTheLogAgainAfterTheChoiceLeavesTheNextStoryEndingAndThePlayerFree()
    {
        Enter("main_a3", 1, STORYKEY.openingAfter, STORYKEY.secondItai, STORYKEY.secondItaiSelect);
        Hold(20);
        s.tanmatu.text(1);
        Host.Frames(80);
        s.tanmatu.close();
        Host.Seconds(2);
        Assert.False(s.text.gameObject.activeSelf);

        s.story.setMainStory(STORYKEY.firstKillEnemy, s.message.GetComponent<MessageList>().getMessageList(10));
        Message.skey = STORYKEY.firstKillEnemy;
        Assert.Single(Story());
        Assert.False(s.text.gameObject.activeSelf);
        Assert.False(s.selectWindow.activeSelf);
        Assert.Equal(0, move.movemode);
    }
}
