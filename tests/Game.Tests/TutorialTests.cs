/*
 * Checks the tutorial alerts in story scenes. Each alert opens its page, and closing the page
 * gives control back. Every page seen is added to the saved tutorialVisible list. A page opened
 * from the terminal's tutorial list returns to that tab when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : StorySceneTest
{
    [Fact]
    public void AlertsChainThroughTheirPagesWhichAreSavedAsSeen()
    {
        Enter("main2", 1, STORYKEY.openingAfter);
        Host.Frame();
        // Each pair holds a page index in tuto and its alert title. The alerts follow one another
        // in the order 4, 5, 8 with no other input.
        foreach (var (n, title) in new[] { (4, "BATTERY and LIFE"), (5, "How to use the map"), (8, "How to use the teleport point") })
        {
            Assert.True(s.tutorial.alert.activeSelf);
            Assert.Equal(title, s.alertText.text);
            Assert.Equal(17, s.alertText.fontSize);
            s.tutorial.open();
            Assert.True(Host.TriggerSet(s.tutorial.alert.GetComponent<Animator>(), "popdown"));
            s.tutorial.alert.SetActive(false); // the popdown animation takes the alert away
            Assert.Equal(1, move.movemode);
            // Exactly one page is active while a tutorial is open.
            Assert.Single(s.tutorial.tuto, p => p.activeSelf);
            Assert.Equal(title, s.tutorial.tuto[n].transform.Find("Text").GetComponent<Text>().text);
            s.tutorial.close();
            Assert.False(s.tutorialWindow.activeSelf);
            Assert.Equal(0, move.movemode);
        }
        Assert.False(s.tutorial.alert.activeSelf);
        Assert.Equal(new[] { 4, 5, 8 }, Ints(KEY.tutorialVisible));

        // Entering the scene again with all three pages seen shows no alert.
        Enter("main2", 1, STORYKEY.openingAfter);
        Host.Frame();
        Assert.False(s.tutorial.alert.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APageOpenedFromTheTerminalListReturnsToTheTerminalOnItsTutorialTab()
    {
        Enter("main_a1", 0, STORYKEY.openingAfter);
        Host.Frame();
        Assert.Equal("資源・アイテムの取得", s.alertText.text);
        s.tutorial.open();
        s.tutorial.close();
        s.tanmatu.self();
        Host.Frames(60);
        s.self.tutorialBtn();
        Host.Frame();
        var row = s.self.tutoContent.GetChild(0);
        Assert.Equal("資源・アイテムの取得", row.Find("Text").GetComponent<Text>().text);

        row.GetComponent<Button>().onClick.Invoke();
        Assert.True(s.tutorial.tuto[0].activeSelf);
        Assert.StartsWith("資源・アイテムの上で停止すると", s.tutorial.tuto[0].transform.Find("Text (1)").GetComponent<Text>().text);
        // While a page opened from the list is showing, the terminal panel is hidden.
        Host.Frames(60);
        Assert.False(s.tanmatu.selfobj3.activeSelf);
        // Closing the page brings back the terminal panel on its tutorial tab, and movemode stays
        // 1.
        s.tutorial.close();
        Host.Frames(60);
        Assert.True(s.tanmatu.selfobj3.activeSelf);
        Assert.True(s.self.tutoWindow.activeSelf);
        Assert.Equal(1, move.movemode);
        Assert.Equal(new[] { 0 }, Ints(KEY.tutorialVisible));
        Assert.Empty(Host.Errors);
    }
}
