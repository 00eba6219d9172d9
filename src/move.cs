/*
 * Drives a player character on a 2D side-view map. Each frame it walks the character toward the
 * last tapped world point, targets the nearest enemy that still has HP, and plays an attack
 * animation when that enemy is within weapon range. It also handles jumps, cave slopes, getting
 * off the buggy, death and an approach scene. The static movemode selects which branches run and
 * outlives scene loads. Start combines it with SaveData values written by a road tap or by
 * OnApplicationQuit to restore position, facing and mode. A timer drains battery according to the
 * temperature string read from the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class move : MonoBehaviour {
    /// <summary>
    /// Walking position; the walking branch of Update changes it and copies it into
    /// transform.position at the end, so until then transform still holds the previous frame's
    /// value.
    /// </summary>
    [System.NonSerialized] public Vector2 pos;
    /// <summary>
    /// World-space walk target; each frame pos.x steps 0.1 toward tappos.x, and setting tappos =
    /// pos stops the walk.
    /// </summary>
    [System.NonSerialized] public Vector2 tappos;
    public Animator anim;
    public GameObject nearObj;
    private float attackrange = 0f;
    /// <summary>
    /// Copied from weaponbtn.mode while an enemy exists, 0 when none; the values 1, 2 and 3 pick
    /// the attack animation and the range.
    /// </summary>
    [System.NonSerialized] public int attackmode;
    /// <summary>
    /// Signed horizontal offset from the player to nearObj, positive when the enemy is to the
    /// right.
    /// </summary>
    private float X;
    /// <summary>
    /// Temperature string from the ondoSlider; it stays empty until ondorug runs 0.1 s after Start,
    /// so until then no footprint or drain branch matches it.
    /// </summary>
    private string _ondo = string.Empty;
    
    public GameObject slider1;
    public Slider slider2;

    private int getmode;
    private int premode;

    public GameObject caveExit;
    public GameObject caveIn;
    public GameObject jumpPoint;
    public GameObject landPoint;
    public GameObject shadow;
    public GameObject footprint;
    /// <summary>
    /// Counts walking frames; a footprint is spawned each time it passes 7, that is on every eighth
    /// counted step.
    /// </summary>
    private int footcun;
    private float shadow_alpha = 0.291f;
    /// <summary>
    /// Facing as a string, "右" or "左"; it is kept in step with the Y rotation and saved under
    /// initMuki.
    /// </summary>
    public string muki = "右";

    /// <summary>
    /// Seconds left before the next battery drain; it starts at 0, so the first drain happens on
    /// the first frame the drain conditions hold.
    /// </summary>
    private float timeleft;
    public int consumeSecond = 1;
    public GameObject noppoEf;
    public GameObject wooEf;

    public GameObject buggyObj;

    /// <summary>
    /// Static, so the value survives SceneManager.LoadScene and carries the mode from one map scene
    /// into the next Start.
    /// </summary>
    public static int movemode = (int)MOVEMODE.画面遷移;
    public GameObject mappopObj;
    private GameObject _noppoObj;

    void Start() {
        anim = GetComponent<Animator>();
        _noppoObj = GameObject.Find("noppo");
        if (SystemScript.woobloodflag) {
            wooEf.SetActive(true);
        }

        // Delayed so the temperature is read 0.1 s after Start rather than inside it.
        this.Invoke(nameof(ondorug),0.1f);
        // premode keeps the mode carried over from the previous scene, because the next statement
        // resets every mode except 跨ぎ and 停止 to 画面遷移, which freezes walking until the fade-out
        // callback below sets the real mode.
        premode = movemode;
        //move用
        //0：壁通常　1：歩行不可　2：死亡　3：バギー中　4：バギー終了
        //5：ジャンプ中　6：ジャンプ後　7：地上

        if (movemode != (int)MOVEMODE.跨ぎ && movemode != (int)MOVEMODE.停止) movemode = (int)MOVEMODE.画面遷移;
        pos = transform.position;

        // Outside the "main" scene the spawn point comes from SaveData, written by a road tap or
        // on quit; in "main" the placed transform position is used.
        if (SceneManager.GetActiveScene().name != "main") {
            pos = SaveData.GetVector2(KeyHelper.getKey(KEY.initPos), SystemScript.pos);
            // A saved (0,0) is taken as no saved position; the SystemScript.pos default is stored
            // and used instead.
            if (pos.x == 0f && pos.y == 0f) {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), SystemScript.pos);
                SaveData.Save();
                pos = SystemScript.pos;
            }

            muki = SaveData.GetString(KeyHelper.getKey(KEY.initMuki), SystemScript.muki);
            if (muki == "左") {
                // Only "左" needs a turn; a 180° Y rotation mirrors the sprite, and the other
                // branch leaves the placed rotation as it is.
                gameObject.transform.Rotate(0, 180, 0);
            } else {
                gameObject.transform.Rotate(0, 0, 0);
            }
        }

        tappos = pos;
        transform.position = pos;


        // Finds the nearest mappoint 0.3 s after Start; see maprug.
        this.Invoke(nameof(maprug), 0.3f);

        Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        // The callback runs once the fade-out finishes, so the mode is decided after the scene is
        // visible and walking was frozen until then.
        fade.FadeOut(0.1f, () => {
            int initMode = SaveData.GetInt(KeyHelper.getKey(KEY.initMode), 0);
            // Runs when the saved mode is not 跨ぎ, or when the carried mode was reset to 画面遷移. Mode
            // 6 is kept if it was carried over, 停止 is kept, and anything else becomes 通常; the
            // result is saved so the next load starts from it.
            if (initMode != (int)MOVEMODE.跨ぎ || movemode == (int)MOVEMODE.画面遷移) {
                //0：壁通常　1：歩行不可　2：死亡　3：バギー中　4：バギー終了
                //5：ジャンプ中　6：ジャンプ後　7：地上

                if (premode == 6) movemode = 6;

                if (movemode != 6 && movemode != (int)MOVEMODE.停止) movemode = (int)MOVEMODE.通常;

                SaveData.SetInt(KeyHelper.getKey(KEY.initMode), movemode);
                SaveData.Save();
            }

            //バギー下車時
            if (initMode == (int)MOVEMODE.跨ぎ && movemode != (int)MOVEMODE.跨ぎ) {
                mappopObj.GetComponent<mappop>().pin4(new Vector3(-13.35f + map.X * 0.1015625f, 16f + map.Y * 0.1015625f, 0), new Vector2(map.X, map.Y));
            }

            //死
            if (initMode == (int)MOVEMODE.停止) {
                HP.hp = 0;
            }

        });
    }

    /// <summary>
    /// The shadow is placed every frame, in every mode, before any branch can return early.
    /// </summary>
    void Update() {
        //2ボタン画面　影調整
        if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_knifeAttack_0" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_knifeAttack_1" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_knifeAttack_2" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_knifeAttack_3" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_0" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_1" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_2" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_3" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_4" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_gunAttack_5"
        ) {
            if (muki == "右") {
                shadow.transform.position = gameObject.transform.position + new Vector3(-0.3f, -0.87f, 0);
            } else {
                shadow.transform.position = gameObject.transform.position + new Vector3(0.3f, -0.87f, 0);
            }
        } else if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_pickel_0" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_pickel_1" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_pickel_2" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_pickel_3" ||
            gameObject.GetComponent<SpriteRenderer>().sprite.name == "character_pickel_4"
        ) {
            if (muki == "右") {
                shadow.transform.position = gameObject.transform.position + new Vector3(-0.2f, -0.95f, 0);
            } else {
                shadow.transform.position = gameObject.transform.position + new Vector3(0.2f, -0.95f, 0);
            }
        } else {
            if (muki == "右") {
                shadow.transform.position = gameObject.transform.position + new Vector3(0.15f, -0.87f, 0);
            } else {
                shadow.transform.position = gameObject.transform.position + new Vector3(-0.15f, -0.87f, 0);
            }
        }


        //歩行可
        if (movemode == (int)MOVEMODE.通常) {
            if (item.itemp != 0) {
                slider1.SetActive(true);
                slider2.value = item.itemp;
            }

            // Null when no object tagged "enemy" has enemyHP above 0.
            nearObj = serchTag(gameObject, "enemy");
            if (nearObj) {
                attackmode = weaponbtn.mode;
                X = nearObj.transform.position.x - gameObject.transform.position.x;
            } else {
                // With no enemy the radar is reset and every attack flag is cleared, so an
                // animation from a dead target does not keep playing.
                GameObject.Find("itemRadarM").GetComponent<itemRadar>().raderreset();
                attackmode = 0;
                anim.SetBool("attack1", false);
                anim.SetBool("attack2", false);
                anim.SetBool("attack3", false);
            }

            //ボタン以外タップ
            if (Input.GetMouseButton(0)) {
                // Each return here exits Update entirely, so the later blocks (position commit,
                // battery drain, wooblood timer) are skipped for that frame.
                if (btnScript.isPressing) {
                    return;
                }

                Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Collider2D col = Physics2D.OverlapPoint(point);

                if (col != null) {
                    // A tap on any collider tagged "ui" is ignored, except btn_tutorial, which is
                    // handled further down.
                    if (col.transform.gameObject.tag == "ui" && col.transform.gameObject.name != "btn_tutorial") {
                        return;
                    } else if (col.transform.gameObject.tag == "road") {
                        markArrow road = col.transform.gameObject.GetComponent<markArrow>();
                        // Only when the road's checkRange accepts the player. The next scene's
                        // position, facing, camera, layers and scene name are stored first, so
                        // Start in that scene can read them back.
                        if (road.checkRange(transform.gameObject)) {
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), road.nextPos);
                            SaveData.SetString(KeyHelper.getKey(KEY.initMuki), road.nextMuki);
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), road.nextCameraPos);
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), road.nextBackPos);
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), road.nextFrontPos);
                            SaveData.SetString(KeyHelper.getKey(KEY.initScene), road.nextArea);

                            bool save = true;
                            // While riding (跨ぎ), the buggy's scene is moved to the new area too.
                            // In main_b7 on foot, the buggy position is saved only if the buggy is
                            // parented to the "main" object; if no "main" exists, it is saved only
                            // when its parent is null.
                            if (movemode == (int)MOVEMODE.跨ぎ) {
                                SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), road.nextArea);
                            } else if (SceneManager.GetActiveScene().name == "main_b7") {
                                GameObject main = GameObject.Find("main");
                                if (buggyObj.transform.parent != (main != null ? main.transform : null)) {
                                    save = false;
                                }
                            }

                            if (save) {
                                SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), buggyObj.transform.position);
                            }
                            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), buggyObj.GetComponent<buggy>().muki);
                            SaveData.Save();
                            // Riding hides the buggy through its mode; on foot, walking is frozen
                            // with 画面遷移 until the next scene's fade callback.
                            if (movemode == (int)MOVEMODE.跨ぎ) {
                                buggyObj.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
                            } else {
                                movemode = (int)MOVEMODE.画面遷移;
                            }

                            Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
                            fade.FadeIn(0.1f, () => {
                                SceneManager.LoadScene(road.nextArea);
                            });
                            return;
                        }
                    } else if (col.transform.gameObject.tag == "road2") {
                        markArrowLR road2 = col.transform.gameObject.GetComponent<markArrowLR>();
                        road2.P();
                    } else if (col.transform.gameObject.name == "btn_tutorial" && !anim.GetBool("attack1") && !anim.GetBool("attack2") && !anim.GetBool("attack3")) {
                        Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
                        tutorial.open();
                        tutorial.Tutorialbtn.SetActive(false);
                    }
                }

                // Held taps (any frame the button is down) keep moving the target to the touch
                // point in world coordinates.
                tappos = (Vector2)Input.mousePosition;
                tappos = (Vector2)Camera.main.ScreenToWorldPoint(tappos);
            }

            //右に動く
            if (tappos.x > pos.x) {
                anim.SetBool("move", true);
                anim.SetBool("attack1", false);
                anim.SetBool("attack2", false);
                anim.SetBool("attack3", false);
                pos.x += 0.1f;
                // Footprints appear only when _ondo is "雪" or "吹雪", spawned 0.8 below the
                // transform.
                if (_ondo == "雪" || _ondo == "吹雪") {
                    footcun += 1;
                    if (footcun > 7) {
                        footcun = 0;
                        GameObject footprintClone = Instantiate(footprint, new Vector3(transform.position.x, transform.position.y - 0.8f, transform.position.z), Quaternion.identity);
                    }
                }

                // Stops overshoot: with tappos.x 5.05 and pos.x stepping from 5.0 to 5.1, tappos
                // becomes 5.1, so the left-move block below does not step back the same frame.
                if (tappos.x < pos.x) {
                    tappos.x = pos.x;
                }
                if (gameObject.transform.rotation.y == -1f) {
                    gameObject.transform.Rotate(0, -180, 0);
                    muki = "右";
                }
            }

            //左に動く
            if (tappos.x < pos.x) {
                anim.SetBool("move", true);
                anim.SetBool("attack1", false);
                anim.SetBool("attack2", false);
                anim.SetBool("attack3", false);
                pos.x -= 0.1f;
                footcun += 1;
                if (_ondo == "雪" || _ondo == "吹雪") {
                    if (footcun > 7) {
                        footcun = 0;
                        GameObject footprintClone = Instantiate(footprint, new Vector3(transform.position.x, transform.position.y - 0.8f, transform.position.z), Quaternion.identity);
                        // Left-facing footprints are mirrored like the character.
                        footprintClone.transform.Rotate(0, 180, 0);
                    }
                }

                if (tappos.x > pos.x) {
                    tappos.x = pos.x;
                }
                if (gameObject.transform.rotation.y == 0) {
                    gameObject.transform.Rotate(0, 180, 0);
                    muki = "左";
                }
            }

            //停止中
            if (transform.position.x == pos.x) {
                anim.SetBool("move", false);
            }

            //索敵中
            if (attackmode != 0 ) {
                //攻撃距離
                if (nearObj.name == "iBM") {
                    if (attackmode == 1) {
                        attackrange = 10f;
                    } else if (attackmode == 2) {
                        attackrange = 4f;
                    } else if (attackmode == 3) {
                        attackrange = 8f;
                    }
                } else {
                    if (attackmode == 1) {
                        attackrange = 8f;
                    } else if (attackmode == 2) {
                        attackrange = 2f;
                    } else if (attackmode == 3) {
                        attackrange = 6f;
                    }
                }

                //右に敵
                if (X < attackrange && X >= 0) {
                    bool can = true;
                    // With woobloodflag set, enemyKind 1 or 6 can be attacked only while the
                    // player is not stepping this frame (transform x still equals pos.x).
                    if (nearObj.GetComponent<enemyAI>().enemyKind == 1 || nearObj.GetComponent<enemyAI>().enemyKind == 6) {
                        if (SystemScript.woobloodflag) {
                            can = false;
                            if (transform.position.x == pos.x) can = true;
                        }
                    }

                    if (can) {
                        if (attackmode == 1) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", true);
                            anim.SetBool("attack2", false);
                            anim.SetBool("attack3", false);
                        }
                        if (attackmode == 2) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", false);
                            anim.SetBool("attack2", true);
                            anim.SetBool("attack3", false);
                        }
                        if (attackmode == 3) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", false);
                            anim.SetBool("attack2", false);
                            anim.SetBool("attack3", true);
                        }

                        if (gameObject.transform.rotation.y == -1f) {
                            // The turn toward the enemy waits until the current animator state has
                            // played at least once (normalizedTime ≥ 1), so it does not flip
                            // mid-cycle.
                            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
                                gameObject.transform.Rotate(0, -180, 0);
                                muki = "右";
                            }
                        }
                    }

                    if (itemRadar.rader) {
                        // Five slots; entries beyond the enemy's drop count stay null before being
                        // handed to the radar.
                        GameObject[] items = new GameObject[5];
                        for (int i = 0; i < nearObj.GetComponent<enemyAI>().drop.Length; i++) {
                            items[i] = nearObj.GetComponent<enemyAI>().drop[i].dropitem;
                        }
                        GameObject.Find("itemRadarM").GetComponent<itemRadar>().setdropitem(items);
                    }
                }

                //左に敵
                if (X > -attackrange && X < 0) {
                    bool can = true;
                    if (nearObj.GetComponent<enemyAI>().enemyKind == 1 || nearObj.GetComponent<enemyAI>().enemyKind == 6) {
                        if (SystemScript.woobloodflag) {
                            can = false;
                            if (transform.position.x == pos.x) can = true;
                        }
                    }

                    if (can) {
                        if (attackmode == 1) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", true);
                            anim.SetBool("attack2", false);
                            anim.SetBool("attack3", false);
                        }
                        if (attackmode == 2) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", false);
                            anim.SetBool("attack2", true);
                            anim.SetBool("attack3", false);
                        }
                        if (attackmode == 3) {
                            anim.SetBool("move", false);
                            anim.SetBool("attack1", false);
                            anim.SetBool("attack2", false);
                            anim.SetBool("attack3", true);
                        }

                        if (gameObject.transform.rotation.y == 0f) {
                            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) {
                                gameObject.transform.Rotate(0, 180, 0);
                                muki = "左";
                            }
                        }
                    }

                    if (itemRadar.rader) {
                        GameObject[] items = new GameObject[5];
                        for (int i = 0; i < nearObj.GetComponent<enemyAI>().drop.Length; i++) {
                            items[i] = nearObj.GetComponent<enemyAI>().drop[i].dropitem;
                        }
                        GameObject.Find("itemRadarM").GetComponent<itemRadar>().setdropitem(items);
                    }
                }

                //範囲外または死亡
                if ((X < -attackrange && X < 0) || (X > attackrange && X >= 0) || nearObj.GetComponent<enemyAI>().mode == "死亡") {
                    anim.SetBool("attack1", false);
                    anim.SetBool("attack2", false);
                    anim.SetBool("attack3", false);
                    GameObject.Find("itemRadarM").GetComponent<itemRadar>().raderreset();
                }
            }


            Vector3 distance;
            //jump
            if (jumpPoint && landPoint) {
                // Above the landing level, reaching jumpPoint from the left snaps x to it and
                // switches to mode 5, which the jump block below animates. At or below that level,
                // x is held at landPoint.x, so the player cannot walk back left past it.
                if (landPoint.transform.position.y < pos.y) {
                    if (jumpPoint.transform.position.x <= pos.x) {
                        pos.x = jumpPoint.transform.position.x;
                        movemode = 5;

                        anim.SetBool("move", false);
                        anim.SetBool("jump", true);
                    }
                } else {
                    if (landPoint.transform.position.x >= pos.x) {
                        pos.x = landPoint.transform.position.x;
                        tappos = pos;
                    }
                }
            }

            //洞窟　壁登り　StreetA
            if (caveExit && caveIn) {
                // Vertical change per 0.1 walking step along the slope. With caveExit 5 right of
                // and 1 above caveIn, absx = 50 steps and y = 0.02 per step.
                distance = caveExit.transform.position - caveIn.transform.position;
                float absx = System.Math.Abs(distance.x / 0.1f);
                float y = System.Math.Abs(distance.y / absx);

                //right
                if (SceneManager.GetActiveScene().name == "main_a_cave") {
                    if (pos.x >= caveIn.transform.position.x) {
                        if (pos.x <= caveExit.transform.position.x) {
                            if (anim.GetBool("move")) {
                                if (muki == "右") {
                                    pos.y += y;
                                } else {
                                    pos.y -= y;
                                }

                            }
                        }
                    }
                }

                //left
                if (SceneManager.GetActiveScene().name == "main_d_cave") {
                    if (pos.x <= caveIn.transform.position.x) {
                        if (pos.x >= caveExit.transform.position.x) {
                            if (anim.GetBool("move")) {
                                if (muki == "右") {
                                    pos.y -= y;
                                } else {
                                    pos.y += y;
                                }
                            }
                        }
                    }
                }
            }
            // Commits the walk, jump snap and slope changes of this frame to the transform.
            transform.position = pos;
        }
        //歩行不可
        if (movemode == (int)MOVEMODE.画面遷移 || movemode == (int)MOVEMODE.跨ぎ || movemode == 6) {
            anim.SetBool("move", false);
            anim.SetBool("attack1", false);
            anim.SetBool("attack2", false);
            anim.SetBool("attack3", false);
        }

        //プレイヤー死亡
        if (movemode == (int)MOVEMODE.停止) {
            // Runs once per death, because the mode switches to 画面遷移 at the end of this block;
            // Deadcount therefore rises by one and is saved immediately.
            anim.SetBool("death", true);

            mainstatus.Deadcount++;
            SaveData.SetInt(KeyHelper.getKey(KEY.initDeadCount), mainstatus.Deadcount);
            SaveData.Save();

            pos = new Vector3(transform.position.x, pos.y, 0);
            movemode = (int)MOVEMODE.画面遷移;
        }

        //バギー下車
        if (movemode == 4) {
            // Mode 4 is one frame long: facing is restored from muki and the player is set 0.7
            // below the buggy's y, the same offset OnApplicationQuit saves for a rider. tappos =
            // pos stops any walk.
            movemode = (int)MOVEMODE.通常;

            if (muki == "左") {
                gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
            } else {
                gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            pos = new Vector2(transform.position.x, buggyObj.transform.position.y - 0.7f);
            tappos = pos;
        }

        //ジャンプ
        if (movemode == 5) {
            if (jumpPoint && landPoint) {
                // The jump advances only on frames when the current animator state length equals
                // 0.2; the shadow is hidden during the jump.
                if (anim.GetCurrentAnimatorStateInfo(0).length == 0.2f) {
                    shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    pos.x += 0.07f;
                    if (pos.x >= landPoint.transform.position.x) pos.x = landPoint.transform.position.x;

                    //下降開始
                    if (pos.x >= landPoint.transform.position.x - (landPoint.transform.position.x - jumpPoint.transform.position.x) / 2) {
                        pos.y -= 0.2f;
                        if (pos.y <= landPoint.transform.position.y) {
                            pos.y = landPoint.transform.position.y;
                            tappos = pos;
                            // Landing restores 通常, stops the walk, fires "land" and brings the
                            // shadow back.
                            movemode = (int)MOVEMODE.通常;
                            anim.SetBool("jump", false);
                            anim.SetTrigger("land");
                            shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, shadow_alpha);
                        }
                    } else {
                        pos.y += 0.02f;
                    }

                    transform.position = pos;
                    // Only during the jump the camera's y follows the player, 2.5 above it.
                    Vector3 cPos = Camera.main.transform.position;
                    cPos.y = pos.y + 2.5f;
                    Camera.main.transform.position = cPos;
                }
            }
        } else if (movemode != 6) {
            // The shadow is hidden while riding (跨ぎ) and otherwise shown at shadow_alpha; mode 6
            // leaves it as it is.
            if (movemode == (int)MOVEMODE.跨ぎ)
                shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            else
                shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, shadow_alpha);
        }

        //ノッポ接近ムービー
        if (movemode == 7) {
            anim.SetBool("attack1", false);
            anim.SetBool("attack2", false);
            anim.SetBool("attack3", false);
            // The player walks 0.1 per frame toward the object found as "noppo" and stops 6 units
            // short on the near side. With noppo at x 20 and the player at 10, x is clamped to 14
            // and noppo.animflag is set.
            if (_noppoObj) {
                if (_noppoObj.transform.position.x > transform.position.x) {
                    if (pos.x >= (_noppoObj.transform.position.x - 6)) {
                        pos.x = (_noppoObj.transform.position.x - 6);
                        noppo.animflag = true;
                        anim.SetBool("move", false);
                    } else {
                        pos.x += 0.1f;
                    }
                    transform.position = pos;
                    tappos = pos;
                } else {
                    if (pos.x <= (_noppoObj.transform.position.x + 6)) {
                        pos.x = (_noppoObj.transform.position.x + 6);
                        noppo.animflag = true;
                        anim.SetBool("move", false);
                    } else {
                        pos.x -= 0.1f;
                    }
                    transform.position = pos;
                    tappos = pos;
                }
            }
        }

        //バギー中以外
        if (movemode == (int)MOVEMODE.通常 || movemode == (int)MOVEMODE.跨ぎ) {
            // Drains the battery every consumeSecond seconds while walking or riding, unless the
            // buggy mode is 精算待ち or 居ない or the scene is "main2". Drain is 1 for "普通", 2 for "雪"
            // and 3 for "吹雪" or "暑い"; a matching kouka flag lowers it to 1.
            if (buggyObj.GetComponent<buggy>().mode != (int)BUGGYMODE.精算待ち && buggyObj.GetComponent<buggy>().mode != (int)BUGGYMODE.居ない) {
                if (SceneManager.GetActiveScene().name != "main2") {
                    timeleft -= Time.deltaTime;
                    if (timeleft <= 0) {
                        timeleft = consumeSecond;
                        if (_ondo == "普通") {
                            battery.BatteryDM(1);
                        } else if (_ondo == "雪") {
                            if (SystemScript.koukaFlag_cold) {
                                battery.BatteryDM(1);
                            } else {
                                battery.BatteryDM(2);
                            }
                        } else if (_ondo == "吹雪") {
                            if (SystemScript.koukaFlag_cold) {
                                battery.BatteryDM(1);
                            } else {
                                battery.BatteryDM(3);
                            }
                        } else if (_ondo == "暑い") {
                            if (SystemScript.koukaFlag_hot) {
                                battery.BatteryDM(1);
                            } else {
                                battery.BatteryDM(3);
                            }
                        }
                    }
                }

                // The wooblood effect counts down under the same conditions; on expiry the time
                // resets to 60 and the effect object is hidden.
                if (SystemScript.woobloodflag) {
                    SystemScript.woobloodtime -= Time.deltaTime;
                    if (SystemScript.woobloodtime < 0) {
                        SystemScript.woobloodflag = false;
                        SystemScript.woobloodtime = 60;
                        wooEf.SetActive(false);
                    }
                }
            }
        }
    }

    public void Continue() {
        // Clears the flag set when death ran, so the death animation can leave.
        anim.SetBool("death", false);
    }

    public void setDamageAnimation() {
        anim.SetBool("damage", true);
        // The damage flag is cleared 0.5 s later by damagerug.
        this.Invoke(nameof(damagerug),0.5f);
    }

    void damagerug() {
        anim.SetBool("damage", false);
    }

    //近くにある指定のタグオブジェクトを返す
    GameObject serchTag(GameObject nowObj, string tagName) {
        float tmpDis = 0f;
        float nearDis = 0f;
        GameObject targetObj = null;

        foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tagName)) {
            tmpDis = Vector3.Distance(obj.transform.position, nowObj.transform.position);

            if (nearDis == 0f || nearDis > tmpDis) {
                //近くの敵を検索　倒してるときは移行ｏ
                if (tagName == "enemy") {

                    if (obj.GetComponent<enemyAI>().enemyHP > 0) {
                        nearDis = tmpDis;
                        targetObj = obj;
                    }

                } else {
                    nearDis = tmpDis;
                    targetObj = obj;
                }
            }
        }
        return targetObj;
    }

    void OnApplicationQuit() {
        // Saves where the player resumes. Riding in main_c2 or main_d6 at or left of a fixed x
        // puts the player just right of it and the buggy at x 34. A quit mid-jump saves a fixed
        // position. Otherwise the current position is saved, with the rider 0.7 below the buggy.
        bool save = true;
        if (movemode == (int)MOVEMODE.跨ぎ) {
            if (SceneManager.GetActiveScene().name == "main_c2") {
                if (transform.position.x <= 31.95f) {
                    SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(31.96f, SystemScript.pos.y));
                    SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(34f, buggyObj.transform.position.y));
                    save = false;
                }
            }
            if (SceneManager.GetActiveScene().name == "main_d6") {
                if (transform.position.x <= 31.63f) {
                    SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(31.64f, SystemScript.pos.y));
                    SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(34f, buggyObj.transform.position.y));
                    save = false;
                }
            }
        }

        if (movemode == 5) {
            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(4.5f, 4.46f));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), buggyObj.transform.position);
            save = false;
        }

        if (save) {
            if (movemode != (int)MOVEMODE.跨ぎ)
                SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), (Vector2)transform.position);
            else
                SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(transform.position.x, buggyObj.transform.position.y - 0.7f));


            bool savebug = true;
            // The same main_b7 parenting rule as the road tap; it applies only when not riding.
            if (SceneManager.GetActiveScene().name == "main_b7" && movemode != (int)MOVEMODE.跨ぎ) {
                GameObject main = GameObject.Find("main");
                if (buggyObj.transform.parent != (main != null ? main.transform : null)) {
                    savebug = false;
                }
            }

            if (savebug) {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), buggyObj.transform.position);
            }
        }
        // Facing for both player and buggy is saved in every case.
        SaveData.SetString(KeyHelper.getKey(KEY.initMuki), muki);
        SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), buggyObj.GetComponent<buggy>().muki);
        SaveData.Save();
    }

    /// <summary>
    /// Runs every physics step while overlapping.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision) {
        //左右移動
        if (collision.gameObject.tag == "stoppoint") {
            Transform point = collision.gameObject.transform.Find("point");
            Vector3 pointPos = point.transform.position;
            string pointM = point.GetComponent<stoppoint>().muki;

            //point左
            if (pointM == "左") {
                if (pos.x <= pointPos.x) {
                    pos.x = pointPos.x;
                    anim.SetBool("move", false);
                    tappos = transform.position;
                }
            } else {
                if (pos.x >= pointPos.x) {
                    pos.x = pointPos.x;
                    anim.SetBool("move", false);
                    tappos = transform.position;
                }
            }
        }

        //水たまりクリア
        if (collision.gameObject.tag == "mizutamari") {
            // Standing in a "mizutamari" trigger ends the wooblood state early.
            if (SystemScript.woobloodflag || wooEf.activeSelf) {
                SystemScript.woobloodflag = false;
                wooEf.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called once by Invoke from Start.
    /// </summary>
    void ondorug() {
        _ondo = GameObject.Find("ondoSlider").GetComponent<ondo>().getondo();
    }

    void maprug() {
        // Calls mapS on the nearest object tagged "mappoint", 0.3 s after Start.
        GameObject _nearObj = serchTag(gameObject, "mappoint");
        _nearObj.GetComponent<mappoint>().mapS();
    }
}
