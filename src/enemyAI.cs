using UnityEngine;

/// <summary>
/// An enemy, spawned by enemypoint as "enemy_" plus its tag. While the character stays on it the
/// enemy hurts the character once a second; noppo takes the carried body instead. At HP 0 or
/// below it dies: it tells its enemypoint, counts the kill for the goals, drops an item by chance
/// and fades out.
/// </summary>
public class enemyAI : MonoBehaviour {

	[System.SerializableAttribute]
	public struct Drop {
		public GameObject dropitem;
		public int probability; // 確率
	}

	public int enemyHP;
	public int enemyKind;
	public Drop[] drop;
	[System.NonSerialized] public string mode = "通常";

	private float timeleft;
	private GameObject buggyObj;

	void Awake () {
		buggyObj = GameObject.Find ("buggy");
	}

	// Update is called once per frame
	void Update () {
		if (mode == "死亡") {
			// Fades out by 0.05 per frame, as enemypoint fades it in, then goes.
			Color color = GetComponent<SpriteRenderer> ().color;
			color.a -= 0.05f;
			GetComponent<SpriteRenderer> ().color = color;
			if (color.a <= 0) {
				Destroy (gameObject);
			}
			return;
		}

		if (enemyHP <= 0) {
			death ();
		}
	}

	void OnTriggerStay2D (Collider2D collision) {
		if (collision.gameObject.name != "character" || mode == "死亡") {
			return;
		}
		// Only while walking or driving the buggy, not during stories, menus or death.
		if (move.movemode != (int)MOVEMODE.通常 && !(move.movemode == (int)MOVEMODE.跨ぎ && buggyObj.GetComponent<buggy> ().mode == 2)) {
			return;
		}

		//ノッポに遺体を渡す
		if (GetComponent<noppo> () && noppo.haveflag) {
			// charamode tells noppo whom to hand control back to when it is done.
			noppo.charamode = move.movemode;
			if (move.movemode == (int)MOVEMODE.跨ぎ) {
				buggyObj.GetComponent<buggy> ().mode = (int)BUGGYMODE.精算待ち;
			} else {
				move.movemode = 7;
			}
			return;
		}

		// The blood smell keeps kinds 1 and 6 from attacking.
		if ((enemyKind == 1 || enemyKind == 6) && SystemScript.woobloodflag) {
			return;
		}

		timeleft -= Time.deltaTime;
		if (timeleft <= 0) {
			timeleft = 1.0f;
			HP.DM (10);
			collision.gameObject.GetComponent<move> ().setDamageAnimation ();
			if (GetComponent<noppo> ()) {
				// noppo's sound starts again only once the last one has finished.
				if (setSE.noppoflag) {
					setSE.noppoflag = false;
					setSE.SE (23);
				}
			} else {
				setSE.EnemySE (enemyKind);
			}
		}
	}

	void death () {
		mode = "死亡";

		// enemypoint turns this flag into the time of death and respawns the enemy later.
		PlayerPrefs.SetInt ("dethflag_" + gameObject.name, 1);
		PlayerPrefs.Save ();

		// ゴール達成確認
		int killcount = SaveData.GetInt (GoalKeyHelper.getKey (GOALKEY.killEnemyNum), 0);
		killcount++;
		SaveData.SetInt (GoalKeyHelper.getKey (GOALKEY.killEnemyNum), killcount);
		SaveData.Save ();
		// Goals 9 to 12 are 5, 10, 20 and 50 kills.
		int[] goalnum = { 5, 10, 20, 50 };
		for (int i = 0; i < goalnum.Length; i++) {
			if (killcount == goalnum [i]) {
				tanmatu tan = GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ();
				tan.setGoalClearedList (9 + i);
			}
		}

		//初めて敵を倒した時
		if (!SaveData.GetBool (StoryKeyHelper.getKey (STORYKEY.firstKillEnemy), false)) {
			GameObject messagecanvas = GameObject.Find ("MessageCanvas");
			string[] msg = messagecanvas.GetComponent<MessageList> ().getMessageList (10);
			Message.skey = STORYKEY.firstKillEnemy;
			messagecanvas.GetComponent<SetStory> ().setMainStory (STORYKEY.firstKillEnemy, msg);
		}

		itempop ();
	}

	private void itempop () {
		if (drop == null)
			return; // 設定していなければ抜ける
		// One roll of 1 to 100 over the running sums of the probabilities, as koumyaku does; with
		// sums under 100 the rest drops nothing.
		int[] total = new int[drop.Length + 1];
		for (int i = 1; i != total.Length; i++) {
			total [i] = total [i - 1] + drop [i - 1].probability;
		}

		int seed = Random.Range (1, 101);
		for (int i = 1; i != drop.Length + 1; i++) {
			if (seed >= total [i - 1] + 1 && seed <= total [i]) {
				Instantiate (drop [i - 1].dropitem, transform.position, Quaternion.identity);
				break;
			}
		}
	}
}
