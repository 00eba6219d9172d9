/*
 * Runs combat through the host's frame loop using three helpers: one builds an enemy prefab with a
 * trigger collider and enemyAI, one places a copy of it, and one plays an attack animation
 * part-way through. The tests cover an enemy that spawns from a point, hurts the player, is knifed
 * down, drops an item and respawns. They also check weapon reach and the battery or stock each
 * weapon costs, and that a dead enemy deals no damage and adds to the kill goal only once. Each
 * test registers animattack on the player animator before running frames.
 */
using System;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// The enemy gets 1-by-2 trigger bounds. A drop, if given, becomes one entry at probability
	/// 100, and the first test expects that drop to appear after a single kill.
	/// </summary>
	static GameObject EnemyPrefab(int hp, GameObject drop = null)
	{
		var e = BuggyWorld.Prefab("enemyA", "enemy");
		var c = e.AddComponent<BoxCollider2D>();
		c.isTrigger = true; c.size = new Vector2(1, 2);
		var ai = e.AddComponent<enemyAI>();
		ai.enemyHP = hp; ai.enemyKind = 2;
		if (drop) ai.drop = new[] { new enemyAI.Drop { dropitem = drop, probability = 100 } };
		return e;
	}

	static enemyAI PlaceEnemy(float x, int hp)
	{
		// Placed at y -3, the same height the enemypoint uses in the first test. Renaming to
		// enemy_x lets the third test find it, and later see it gone.
		var e = (GameObject)UnityEngine.Object.Instantiate(EnemyPrefab(hp), new Vector3(x, -3, 0), Quaternion.identity);
		e.name = "enemy_x";
		return e.GetComponent<enemyAI>();
	}

	/// <summary>
	/// Sets the state at normalized time 0.1 and then 0.75, running a frame after each. Code
	/// reacting to the attack's progress therefore sees both the early and the late part of one
	/// swing.
	/// </summary>
	static void Swing(Animator anim, string state)
	{
		Host.SetState(anim, state, 1f, 0.1f);
		Host.Frame();
		Host.SetState(anim, state, 1f, 0.75f);
		Host.Frame();
	}

	[Fact]
	public void EnemySpawnsHurtsThePlayerIsKnifedDownDropsAndRespawnsAfterItsTime()
	{
		var w = BuggyWorld.Build();
		weaponbtn.mode = 2; itemRadar.rader = true;
		var point = BuggyWorld.Obj("enemypoint");
		point.transform.position = new Vector3(9.8f, -3, 0);
		var ep = point.AddComponent<enemypoint>();
		ep.enemyObj = EnemyPrefab(2, BuggyWorld.Prefab("ore"));
		ep.enemytag = "a2_1";
		Host.AddStateBehaviour(w.anim, new animattack());
		// Twelve frames let the point spawn enemy_a2_1 beside the player. Contact takes HP from
		// 180 to 170 and sets both the damage and attack2 animator flags.
		Host.Frames(12);

		var enemy = GameObject.Find("enemy_a2_1").GetComponent<enemyAI>();
		Assert.Equal(170, HP.hp);
		Assert.True(w.anim.GetBool("damage"));
		Assert.True(w.anim.GetBool("attack2"));
		Assert.NotNull(GameObject.Find("itemRadarM/r0/ore"));

		// With 2 HP, the first swing leaves 1 and the second kills. The extra frame lets mode
		// reach the asserted state.
		Swing(w.anim, "attack2");
		Assert.Equal(1, enemy.enemyHP);
		Swing(w.anim, "attack2");
		Host.Frame();
		Assert.Equal("死亡", enemy.mode);
		// The kill counter goes from 0 to 1, and as the first kill it raises message 10 with the
		// firstKillEnemy story key.
		Assert.Equal(1, SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0));
		Assert.Equal((10, STORYKEY.firstKillEnemy), (SetStory.messageNumber, Message.skey));
		Assert.NotNull(GameObject.Find("ore(Clone)"));

		Host.Frames(22);
		Assert.Null(GameObject.Find("enemy_a2_1"));
		var t = DateTime.Now.AddMinutes(-5);
		// The point reads this slash-separated time, stored under the enemy's name and set five
		// minutes in the past. Two frames later it respawns the enemy at its full 2 HP.
		PlayerPrefs.SetString("enemy_a2_1", t.Year + "/" + t.Month + "/" + t.Day + "/" + t.Hour + "/" + t.Minute + "/" + t.Second);
		Host.Frames(2);
		Assert.Equal(2, GameObject.Find("enemy_a2_1").GetComponent<enemyAI>().enemyHP);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AttackRangeAndCostByWeapon()
	{
		var w = BuggyWorld.Build();
		var enemy = PlaceEnemy(14, 5);
		Host.AddStateBehaviour(w.anim, new animattack());
		weaponbtn.mode = 2;
		Host.Frames(12);
		// At x 14 the enemy is outside mode 2's reach, so attack2 stays off. Mode 1 does reach it.
		Assert.False(w.anim.GetBool("attack2"));

		weaponbtn.mode = 1;
		Host.Frame();
		Assert.True(w.anim.GetBool("attack1"));
		int charge = battery.Battery;
		Swing(w.anim, "attack1");
		// One mode-1 hit costs the enemy 1 HP (5 to 4) and the player 1 battery.
		Assert.Equal((4, charge - 1), (enemy.enemyHP, battery.Battery));

		weaponbtn.mode = 3;
		BuggyWorld.Stock(17, 1);
		Host.Frame();
		Assert.True(w.anim.GetBool("attack3"));
		Swing(w.anim, "attack3");
		Swing(w.anim, "attack3");
		// Two swings but only one hit: the single stock of item 17 is spent, so HP goes from 4 to
		// 3 and the stock to 0.
		Assert.Equal((3, 0), (enemy.enemyHP, itemlist.item[17].Istock));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ADeadEnemyIsNeitherTargetedNorHurtsAndCountsOnceForTheKillGoal()
	{
		var w = BuggyWorld.Build();
		// The kill count starts at 4. The 0-HP enemy dies without being hit, the count becomes 5,
		// and goal 9 appears once in the cleared list.
		SaveData.SetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 4);
		BuggyWorld.Obj("tanmatuWindow").AddComponent<tanmatu>().enabled = false;
		var alert = BuggyWorld.Obj("alert");
		foreach (var n in new[] { "Text", "title", "hosoku" }) BuggyWorld.Obj(n, alert).AddComponent<UnityEngine.UI.Text>();
		BuggyWorld.Obj("GoalCanvas").AddComponent<Goal>().alert = alert;
		weaponbtn.mode = 2;
		PlaceEnemy(9.5f, 0);
		Host.Frames(25);
		// HP stays at 180 and attack2 stays off, so the dead enemy neither hurts the player nor
		// draws an attack.
		Assert.Equal(180, HP.hp);
		Assert.False(w.anim.GetBool("attack2"));
		Assert.Null(GameObject.Find("enemy_x"));
		Assert.Equal(5, SaveData.GetInt(GoalKeyHelper.getKey(GOALKEY.killEnemyNum), 0));
		Assert.Equal(9, Assert.Single(SaveData.GetList(KeyHelper.getKey(KEY.goalclearedlist), new System.Collections.Generic.List<int>())));
		Assert.Empty(Host.Errors);
	}
}
