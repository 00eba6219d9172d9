/*
 * Drives the terminal (s.tanmatu) in story scenes built by StorySceneTest.Enter. It checks that
 * reading log 3 pages through entries, records a cleared goal and lets its reward go to the bag or
 * the chest. It also checks that control is taken and handed back through move.movemode. Each test
 * enters a scene, runs frames through Host so animations and coroutines advance, and then calls
 * the same handlers the UI buttons call. The asserts read panel state, the saved lists read with
 * Ints, and Host.Errors. Frame counts such as 60 or 80 give the open and close animations time to
 * finish before the next check.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TerminalTests : StorySceneTest
{
    /// <summary>
    /// Reads the text of the Text component on the child at path. A wrong path or a missing Text
    /// makes this call throw, so the test fails instead of passing silently.
    /// </summary>
    static string Label(Transform t, string path) => t.Find(path).GetComponent<Text>().text;

    [Fact]
    public void ALogLeadsToTheBodyStoryWhoseGoalRewardGoesToTheBag()
    {
        Enter("main_a3", 0, STORYKEY.openingAfter);
        // Six bag slots leave room for the reward, so the window offers the bag. The second test
        // sets 1 to force the chest path.
        mainstatus.MAXInventory = 6;
        Host.Frame();
        // Opening log 3 takes control from the player: movemode is 1 while the panel is up and
        // returns to 0 after selfClose at the end.
        s.tanmatu.text(3);
        Assert.Equal(1, move.movemode);
        Host.Frames(80);
        Assert.True(s.tanmatu.btn.activeSelf);
        Assert.Equal("2091/02/21 キール・ダニーロヴィチ・ヴァロフ", s.tanmatu.t1.text);
        // On the first entry only the forward button is checked. After next() the back button
        // shows, and backBtn returns to the first entry.
        Assert.True(s.tanmatu.btn2.activeSelf);
        s.tanmatu.next();
        Assert.Equal("2091/02/22 キール・ダニーロヴィチ・ヴァロフ", s.tanmatu.t1.text);
        Assert.True(s.tanmatu.btn1.activeSelf);
        s.tanmatu.backBtn();
        Assert.Equal("2091/02/21 キール・ダニーロヴィチ・ヴァロフ", s.tanmatu.t1.text);
        // Closing the log starts a story, so Story() holds two entries. It also clears goal 13,
        // whose title the alert then shows.
        s.tanmatu.close();
        Assert.Equal(2, Story().Count);
        Assert.Equal(new[] { 13 }, Ints(KEY.goalclearedlist));
        Assert.Equal("仲間の安否を確認しよう1", Label(s.goalAlert.transform, "title"));

        s.tanmatu.text(3); // the log again, then a tap on the alert while it shows
        Host.Frames(80);
        // visibleGoalList is the alert's tap handler. Used while the log is showing, it hides the
        // log's button and opens the goal window on the terminal's own panel.
        s.goal.visibleGoalList();
        Host.Frames(60);
        Assert.False(s.tanmatu.btn.activeSelf);
        Assert.True(s.self.goalWindow.activeSelf);
        var row = s.self.goalContent.GetChild(0);
        Assert.Equal("仲間の安否を確認しよう1", Label(row, "Text"));
        Assert.Equal("報酬を受け取る", Label(row, "getbtn/Text"));
        // Invoking onClick runs the same listener that a tap on the row's reward button would run.
        row.Find("getbtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("[報酬]\n宇宙食:5個", Label(s.rewardWindow.transform, "waku/rewardText"));
        Assert.True(s.rewardWindow.transform.Find("waku/sendBagBtn").gameObject.activeSelf);
        // The stock is read just before sending, so the assert checks a gain of exactly 5 whatever
        // the starting bag count was.
        int stock = itemlist.item[8].Istock;
        s.tanmatu.sendRewardToBagBtn();
        Assert.Equal(stock + 5, itemlist.item[8].Istock);
        Assert.Equal(new[] { 13 }, Ints(KEY.rewardGetList));
        Assert.False(s.rewardWindow.activeSelf);
        // One frame lets the goal list rebuild. The claimed goal's row is then read from the last
        // child, whose button must say it was taken and be disabled.
        Host.Frame();
        row = s.self.goalContent.GetChild(s.self.goalContent.childCount - 1);
        Assert.Equal("報酬受け取り済み", Label(row, "getbtn/Text"));
        Assert.False(row.Find("getbtn").GetComponent<Button>().interactable);

        // The record tab lists the log entry as row No.1.
        s.self.kirokuBtn();
        Host.Frame();
        row = s.self.kirokuContent.GetChild(0);
        Assert.Equal("No.1", Label(row, "waku/No"));
        Assert.StartsWith("まさか。", Label(row, "waku/Text"));
        // Precision 3 compares the two float heights to three decimals.
        Assert.Equal(((RectTransform)row).sizeDelta.y, s.self.kirokuContent.sizeDelta.y, 3); // the list holds the grown row
        // After selfClose and 60 frames the terminal panel is hidden and movemode is back to 0.
        s.tanmatu.selfClose();
        Host.Frames(60);
        Assert.False(s.tanmatu.selfobj3.activeSelf);
        Assert.Equal(0, move.movemode);
        // Any error logged during the run fails the test here.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFullBagSendsTheRewardToTheChestAndAClaimIsCountedOnce()
    {
        Enter("main_a3", 1, STORYKEY.openingAfter);
        // With one bag slot the reward window hides the bag button, so the chest is the only way
        // to take the reward.
        mainstatus.MAXInventory = 1;
        Host.Frame();
        // Marks goal 21 cleared directly, without the log. self() and goalBtn() then open the goal
        // list.
        s.tanmatu.setGoalClearedList(21);
        s.tanmatu.self();
        s.self.goalBtn();
        Host.Frames(60);
        s.self.goalContent.GetChild(0).Find("getbtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("[Reward]\nRed Drink:3\nBlue Drink:3", Label(s.rewardWindow.transform, "waku/rewardText"));
        Assert.False(s.rewardWindow.transform.Find("waku/sendBagBtn").gameObject.activeSelf);
        s.tanmatu.sendRewardToChestBtn();
        // Sending to the chest adds to Sstock and leaves Istock alone. Item 14 ends with 0 in the
        // bag and 3 in the chest, and item 13 also has 3 in the chest.
        Assert.Equal((0, 3, 3), (itemlist.item[14].Istock, itemlist.item[14].Sstock, itemlist.item[13].Sstock));
        // The chest count is also written into the saved item list, which is read back here from
        // SaveData.
        Assert.Equal(3, SaveData.GetList(KeyHelper.getKey(KEY.itemlist), new System.Collections.Generic.List<itemdata>())[13].Sstock);
        // A second send for the same goal still leaves a single 21 in rewardGetList, so the claim
        // is counted once.
        s.tanmatu.sendRewardToChestBtn();
        Assert.Equal(new[] { 21 }, Ints(KEY.rewardGetList));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APanelTappedWhileClosingOpensAgainAndTheGoalListAndRewardButtonsFitWhatTheyShow()
    {
        Enter("main_a3", 1, STORYKEY.openingAfter, STORYKEY.firstItai);
        (mainstatus.MAXInventory, mainstatus.MAXWeight) = (6, 60);
        Host.Frame();
        s.tanmatu.text(3);
        Host.Frames(80);
        s.tanmatu.close();
        // Reopening the log 10 frames into its close animation must end with the panel open again,
        // with its button showing after 80 frames.
        Host.Frames(10);
        s.tanmatu.text(3); // while the panel closes
        Host.Frames(80);
        Assert.True(s.tanmatu.btn.activeSelf);
        s.tanmatu.close();
        // Closing hands control back at once, with no frames run in between.
        Assert.Equal(0, move.movemode);

        s.tanmatu.setGoalClearedList(21);
        s.tanmatu.setGoalClearedList(22);
        s.tanmatu.self();
        Host.Frames(60);
        s.tanmatu.selfClose();
        Host.Frames(10);
        s.tanmatu.self(); // while the panel closes
        Host.Frames(60);
        Assert.True(s.tanmatu.selfobj2.activeSelf);
        // The expected height is 100 + 4242 + 762 + 104 = 5208. The 2 * 52 term matches the two
        // goals set cleared above.
        Assert.Equal(100 + 21 * 202 + 3 * 254 + 2 * 52, s.self.goalContent.sizeDelta.y); // 254 for two rewards, 52 a reward button
        s.self.goalBtn();
        Host.Frame();
        // The bag button is fetched once and reused. Its width shows which layout the reward
        // window chose.
        var bag = (RectTransform)s.rewardWindow.transform.Find("waku/sendBagBtn");
        s.self.goalContent.GetChild(1).Find("getbtn").GetComponent<Button>().onClick.Invoke(); // goal 22 gives gear: the bag alone
        // Alone, the bag button is 459 wide. Next to the chest button it is 203 wide, as checked
        // below.
        Assert.Equal(459f, bag.sizeDelta.x);
        // The window is closed between the two claims, so the second claim lays the buttons out
        // again.
        s.tanmatu.rewardWindowClose();
        s.self.goalContent.GetChild(0).Find("getbtn").GetComponent<Button>().onClick.Invoke(); // goal 21: bag or chest
        Assert.Equal((true, 203f), (bag.gameObject.activeSelf, bag.sizeDelta.x));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALogOpenedAfterAStoryClosedTheLastOneHandsControlBackOnClose()
    {
        Enter("main_a3", 1, STORYKEY.openingAfter, STORYKEY.firstItai);
        // Log 1 is opened first. After it, a story is queued, the log's button stays hidden and
        // movemode reads 0.
        s.tanmatu.text(1);
        Host.Frames(80);
        // A GameObject named iBMcol with a SpriteRenderer and IsRendered is created before the
        // checks.
        var creature = new GameObject("iBMcol");
        creature.AddComponent<SpriteRenderer>();
        creature.AddComponent<IsRendered>();
        Assert.NotEmpty(Story());
        Assert.False(s.tanmatu.btn.activeSelf);
        Assert.Equal(0, move.movemode);

        // Log 3 opened and closed after that must leave movemode at 0 two seconds later, so the
        // log does not keep control.
        s.tanmatu.text(3);
        Host.Frames(80);
        s.tanmatu.close();
        Host.Seconds(2);
        Assert.Equal(0, move.movemode);
        Assert.Empty(Host.Errors);
    }
}
