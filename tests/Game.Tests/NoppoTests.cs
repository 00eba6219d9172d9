/*
 * Checks the noppo enemy that takes the body (item 10). On foot it drives movemode 7, leaves with
 * the body and saves a flag, so a new noppo removes itself. From the buggy it ends with the buggy
 * in mode 2, and with no active buggy it only waits without errors.
 */
using UnityEngine;
using Xunit;

public class NoppoTests : GameTest
{
	/// <summary>
	/// Builds a noppo at x on y -3 with a 16-by-2 trigger, one hit point, the "itai" sprite and a
	/// child canvas.
	/// </summary>
	static GameObject Noppo(float x)
	{
		var n = BuggyWorld.Obj("noppo");
		n.transform.position = new Vector3(x, -3, 0);
		n.AddComponent<SpriteRenderer>();
		var c = n.AddComponent<BoxCollider2D>();
		c.isTrigger = true; c.size = new Vector2(16, 2);
		n.AddComponent<enemyAI>().enemyHP = 1;
		var np = n.AddComponent<noppo>();
		np.itaiObj = new Sprite { name = "itai" };
		np.canvas = BuggyWorld.Obj("noppoCanvas", n);
		return n;
	}

	[Fact]
	public void NoppoTakesTheBodyOnFoot()
	{
		var w = BuggyWorld.Build();
		var n = Noppo(17);
		Host.Frame();
		BuggyWorld.Stock(10, 1);
		Assert.True(Host.RunUntil(() => move.movemode == 7, 30));
		// `!n` uses Unity's destroyed-object check, so this waits up to 400 frames for the noppo
		// to be gone.
		Assert.True(Host.RunUntil(() => !n, 400));
		Assert.Equal(11f, w.chara.transform.position.x, 3);
		Assert.Equal(0, move.movemode);
		Assert.Equal(0, itemlist.item[10].Istock);
		Assert.True(SaveData.GetBool("noppo_main_a2", false));
		Assert.Equal((21, STORYKEY.itaiGiveNoppo), (SetStory.messageNumber, Message.skey));
		var again = Noppo(17);
		Host.Frame();
		// With the saved flag set, a new noppo removes itself on its first frame.
		Assert.False(again);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NoppoWaitsQuietlyInAnAreaWithoutTheBuggy()
	{
		var w = BuggyWorld.Build();
		w.buggyGo.SetActive(false);
		Noppo(17);
		Host.Frames(5);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void NoppoTakesTheBodyFromTheBuggy()
	{
		var w = BuggyWorld.Build();
		var n = Noppo(30);
		Host.Frame();
		BuggyWorld.Stock(10, 1);
		BuggyWorld.Stock(19, 1);
		Host.Frames(12);
		w.bg.ridebtn();
		Host.MouseDownAt(new Vector3(25, -2.3f, 0));
		Host.Frame();
		Host.MouseUp();
		// bg.mode 3 is the state the buggy is in while the noppo takes the body from it.
		Assert.True(Host.RunUntil(() => w.bg.mode == 3, 100));
		Assert.True(Host.RunUntil(() => !n, 400));
		Assert.Equal(24f, w.buggyGo.transform.position.x, 3);
		Assert.Equal((3, 2), (move.movemode, w.bg.mode));
		Assert.Equal(20, SetStory.messageNumber);
		Assert.Empty(Host.Errors);
	}
}
