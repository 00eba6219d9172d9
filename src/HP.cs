/*
 * Tracks the player's hit points in static fields that other scripts read and change, and sizes
 * the gauge frame from the saved HP level. Start reads the level, raised to at least 6, and the HP
 * carried over from the last scene. Update copies hp onto the slider and opens the game-over
 * screen once when hp reaches zero. While the battery is empty it also drains HP on a one-second
 * timer. DM and RC clamp hp into 0..maxHP, and hp is saved on scene change or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HP : MonoBehaviour {
	private float timeleft;
	public Slider slider;
	public GameObject waku;
	public GameObject effect;
	public static int maxHP;
	public static int hp = -1;
	private bool gameoverflag;

	public Text D;

	GameObject buggy;
	GameObject Gameover;

	private void Awake () {
		buggy = GameObject.Find ("buggy");
		Gameover = GameObject.Find ("MainCanvas");
	}

	// Use this for initialization
	void Start () {
		SceneManager.activeSceneChanged += OnActiveSceneChanged;
		int initMaxHP = SaveData.GetInt (KeyHelper.getKey (KEY.hpLevel), 0);
		if (initMaxHP < 6) {
			initMaxHP = 6;
			SaveData.SetInt (KeyHelper.getKey (KEY.hpLevel), 6);
			SaveData.Save ();
		}
		mainstatus.MAXHP = initMaxHP;

		gameoverflag = false;
		// The frame is 30 pixels wide per HP level, and maxHP is that width: level 6 gives 180, so
		// a full bar means hp is 180.
		waku.GetComponent<RectTransform>().sizeDelta = new Vector2(30 * mainstatus.MAXHP, 36);
		maxHP = (int)waku.GetComponent<RectTransform>().sizeDelta.x;
		slider.GetComponent<RectTransform>().sizeDelta = new Vector2(maxHP - 8, 56);

		int initHp = SaveData.GetInt (KeyHelper.getKey (KEY.initHp), -1);
		// A stored value of 0 or less, including the -1 default, starts the player at full HP.
		if (initHp <= 0) {
			hp = maxHP;
		} else {
			hp = initHp;
		}
	}
	
	// Update is called once per frame
	void Update () {
		slider.value = (float)hp / maxHP;
		if (hp <= 0) {
			// gameoverflag lets the game-over sequence run once per drop to zero; it clears only
			// when hp rises above zero again.
			if (!gameoverflag) {
				gameoverflag = true;
				if (this.buggy != null) {
					if (this.buggy.GetComponent<buggy> ().mode != 0) {
						this.buggy.GetComponent<buggy> ().getoffbtn ();
					}
				}
				move.movemode = (int)MOVEMODE.停止;
				Gameover.GetComponent<gameoverbtn> ().OpenGameOver();
			}
		} else {
			gameoverflag = false;
		}

		if (battery.emptyFlag) {
			D.gameObject.SetActive(true);
			if (move.movemode == (int)MOVEMODE.通常 || move.movemode == (int)MOVEMODE.跨ぎ) {
				// && binds tighter than ||, so drain happens when there is no buggy, or when its
				// mode is neither 居ない nor 精算待ち.
				if (this.buggy == null || this.buggy.GetComponent<buggy> ().mode != (int)BUGGYMODE.居ない &&
					this.buggy.GetComponent<buggy> ().mode != (int)BUGGYMODE.精算待ち) {
					float time = 1.0f;
					timeleft -= Time.deltaTime;
					// timeleft starts at 0, so the first tick hits at once, then every second: 10
					// HP per second, about 18 seconds from a full 180.
					if (timeleft <= 0) {

						timeleft = time;
						iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("x", 0.05f, "y", 0.05f, "time", 0.1f));
						DM (10);
					}
				}
			}
		} else {
			D.gameObject.SetActive(false);
		}
	}
	public static void DM(int d){
		hp -= d;
		if (hp < 0) {
			hp = 0;
		}
	}
	public void RC(int d){
		// The heal effect plays only if hp was below maximum before healing.
		if(hp<maxHP){
			setEffect();
		}
		hp += d;
		if (hp >= maxHP) {
			hp = maxHP;
		}
	}

	void setEffect () {
		effect.GetComponent<ParticleSystem> ().time = 0;
		effect.SetActive (true);
	}
	private void OnActiveSceneChanged (Scene prevScene, Scene nextScene) {
		// Unsubscribing from the static event keeps later scene changes from calling into this
		// destroyed object.
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		SaveData.SetInt (KeyHelper.getKey (KEY.initHp), hp);
		SaveData.Save ();
	}

	private void OnApplicationQuit() {
		SaveData.SetInt (KeyHelper.getKey (KEY.initHp), hp);
		SaveData.Save ();
	}
}
