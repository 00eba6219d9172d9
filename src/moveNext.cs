/*
 * Marks an area exit. When the character or buggy touches it, or the player taps while within 7
 * units, it fades to black, writes the next area's spawn data to SaveData and loads nextArea.
 * moveflag gates this: 0 is ready, 1 means a transition has started, and 2 blocks exits while
 * item.itemp is above 0. Update returns 2 to 0 once itemp drops. In crossing mode (跨ぎ) the buggy's
 * saved scene, position and facing are moved to the new area too.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class moveNext : MonoBehaviour {
    private int moveflag = 0;

    public string nextArea;
    public Vector2 nextPos;
    public string nextMuki;
    public Vector2 nextCameraPos;
    public Vector2 nextBackPos;
    public Vector2 nextFrontPos;
    public GameObject R;
    public GameObject L;

    void Start () {
        // A nextMuki of "右" shows the R marker; any other value shows L.
        if (nextMuki == "右") {
            R.SetActive (true);
        } else {
            L.SetActive (true);
        }
    }
    void Update () {
        // Update never resets 1, so after a transition starts every later contact or tap is
        // ignored.
        if (item.itemp > 0) {
            moveflag = 2;
        } else {
            if (moveflag == 2) {
                moveflag = 0;
            }
        }
    }

    private void OnCollisionStay2D (Collision2D collision) {

        if (collision.gameObject.name == "character" || collision.gameObject.name == "buggy") {
            moveScene ();
        }
    }

    public void tap () {
        // Only horizontal distance is checked, and it must be strictly between -7 and 7.
        if (GameObject.Find ("character").transform.position.x - transform.position.x < 7.0f) {
            if (GameObject.Find ("character").transform.position.x - transform.position.x > -7.0f) {
                moveScene ();
            }
        }
    }

    private void moveScene () {
        // OnCollisionStay2D fires every physics step while touching, so this check keeps the
        // transition from starting more than once.
        if (moveflag == 0) {
            moveflag = 1;

            GameObject buggyObj = GameObject.Find ("buggy");
            Fade blackFade = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();

            // In 跨ぎ mode the buggy is marked 居ない and movemode is left as is; otherwise movemode
            // becomes 画面遷移.
            if (move.movemode == (int)MOVEMODE.跨ぎ) {
                buggyObj.GetComponent<buggy> ().mode = (int)BUGGYMODE.居ない;
            } else {
                move.movemode = (int)MOVEMODE.画面遷移;
            }
            blackFade.FadeIn (0.1f, () => {
                // The callback checks moveflag again: if Update switched it to 2 during the fade,
                // nothing is saved or loaded.
                if (moveflag == 1) {
                    if (buggyObj) {
                        bool getLocalPos = true;
                        //ポジションが違うので、再出現予定地点はメインワールドの座標扱いにして刺す
                        if (SceneManager.GetActiveScene ().name == "main_b7" &&
                            move.movemode != (int)MOVEMODE.跨ぎ) {
                            GameObject mainObj = GameObject.Find ("main");
                            // In main_b7, the buggy's position is saved only if its parent is the
                            // "main" object, or it has no parent when "main" is not found.
                            if (buggyObj.transform.parent != (mainObj != null ? mainObj.transform : null)) {
                                getLocalPos = false;
                            }
                        }

                        if (getLocalPos) {
                            SaveData.SetVector2 (KeyHelper.getKey (KEY.initBuggyPos), buggyObj.transform.position);
                        }

                        SaveData.SetString (KeyHelper.getKey (KEY.initBuggyMuki), buggyObj.GetComponent<buggy> ().muki);
                    }
                    SaveData.SetVector2 (KeyHelper.getKey (KEY.initPos), nextPos);
                    SaveData.SetString (KeyHelper.getKey (KEY.initMuki), nextMuki);
                    SaveData.SetVector2 (KeyHelper.getKey (KEY.initCamera), nextCameraPos);
                    SaveData.SetVector2 (KeyHelper.getKey (KEY.initBack), nextBackPos);
                    SaveData.SetVector2 (KeyHelper.getKey (KEY.initFront), nextFrontPos);
                    SaveData.SetString (KeyHelper.getKey (KEY.initScene), nextArea);

                    if (move.movemode == (int)MOVEMODE.跨ぎ) {
                        SaveData.SetString (KeyHelper.getKey (KEY.initBuggyScene), nextArea);
                        // The buggy reappears 0.7 units above the player's spawn point, facing the
                        // same way.
                        SaveData.SetVector2 (KeyHelper.getKey (KEY.initBuggyPos), new Vector2 (nextPos.x, nextPos.y + .7f));
                        SaveData.SetString (KeyHelper.getKey (KEY.initBuggyMuki), nextMuki);
                    }

                    // Everything is saved before LoadScene so the next scene's Start methods can
                    // read it.
                    SaveData.Save ();
                    SceneManager.LoadScene (nextArea);
                }
            });
        }
    }
}
