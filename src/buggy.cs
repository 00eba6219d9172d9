/*
 * Runs a rideable buggy in a Unity 2D scene. It puts the buggy back where and how it was left
 * according to SaveData, and lets the player board it, steer it by tapping, charge it and leave
 * it. Start places the buggy and calls ride() when the saved move mode is already 跨ぎ. Update then
 * branches on mode: in mode 2, which ride() sets, taps move pos toward tappos and pos is copied
 * into the transform. The trigger callbacks show the boarding buttons and clamp movement at stop
 * points, and getoffbtn() undoes ride() and writes position, facing and battery back. The static
 * buggybattery drains while riding and is refilled through BatteryRC.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

[System.Serializable]
public class buggy : MonoBehaviour
{
	/// <summary>
	/// Working position. Movement code changes it first and then copies it into transform.position,
	/// so for part of a frame the transform still holds last frame's position.
	/// </summary>
	[NonSerialized]public Vector2 pos;
    /// <summary>
    /// Static tap target in world space. Mode 2 moves pos.x toward tappos.x by 0.2 per frame, and
    /// it is reset to pos wherever movement must stop.
    /// </summary>
    public static Vector2 tappos;
    /// <summary>
    /// Counts consecutive Updates in mode 2 with the buggy standing still; the get-off button is
    /// animated in when it reaches 60.
    /// </summary>
    private int p;

    public int mode; //モード　０：普通に進める　２：削った時に静止してる状態　３：ジャンプ中に動いてる状態　４：ジャンプ中に削った時に静止してる状態
	public GameObject chara; //キャラ渡し用
    public GameObject chara2;
    private Animator anim;
    public GameObject btn;
    public GameObject downbtn;
    private Animator btnAnim;
    private Animator downbtnAnim;
    public GameObject footprint;
    /// <summary>
    /// Counts moving frames on snowy ground so that a pair of footprints is spawned only every
    /// second frame.
    /// </summary>
    private int footcun;
    public GameObject jumpPoint;
    public GameObject landPoint;
    public GameObject caveExit;
    public GameObject caveIn;
    public GameObject gakeObject;
	public GameObject mappopObj;
    /// <summary>
    /// Seconds left until the next battery drain tick. It starts at 0, so the first tick happens on
    /// the first qualifying frame.
    /// </summary>
    private float timeleft;
    public GameObject slider1;
    public Slider slider2;
    private GameObject _noppoObj;
    public Slider batterySlider;
    /// <summary>
    /// Battery level shared between scenes and scripts. BatteryRC caps it at 1 and the drain in
    /// Update stops it at 0.
    /// </summary>
    public static float buggybattery;
    public static bool batteryuseflag;
    /// <summary>
    /// Set once the player first overlaps the buggy, so the first-look story check runs only once
    /// per instance.
    /// </summary>
    private bool messageflag;
    /// <summary>
    /// True while the buggy overlaps gakeObject. getoffbtn uses it to re-parent the buggy to that
    /// object.
    /// </summary>
    private bool gakeueflag;
    private AudioSource _audioSource;
    /// <summary>
    /// When true, Update lowers the engine volume every frame until it reaches 0 and stops the
    /// sound.
    /// </summary>
    private bool _audioEndFlag;

    /// <summary>
    /// Chooses which boarding-button animation OnTriggerStay2D plays: 0 uses "inflag", 1 uses
    /// "inflagLeft" and any other value uses "inflagRight".
    /// </summary>
    private int btnState;
    public string muki = "右";
    /// <summary>
    /// When false, the stand-still counter never runs and an empty battery does not force the
    /// player out.
    /// </summary>
    public static bool getoffflag = true;
    public GameObject menu0off;
    public GameObject alertWindow;
    private string ondo = string.Empty;
    public GameObject driveParticle;
    public Text[] languageObjects;

    void Start()
    {
        // The handler removes itself when it runs, so the battery is saved on the first scene
        // change after this Start.
        SceneManager.activeSceneChanged += OnActiveSceneChanged;

        anim = GetComponent<Animator>();
        btnAnim = btn.GetComponent<Animator>();
        downbtnAnim = downbtn.GetComponent<Animator>();
        ondo = GameObject.Find("ondoSlider").GetComponent<ondo>().getondo();
        _noppoObj = GameObject.Find("noppo");
        _audioSource = GetComponent<AudioSource>();
        batteryuseflag = false;

        // Scene the buggy was last parked in. An empty stored value falls back to the same default
        // on the next line.
        string mainScene = SaveData.GetString(KeyHelper.getKey(KEY.initBuggyScene), "main_b5");
        if (mainScene.Length <= 0) { mainScene = "main_b5"; }
        pos = transform.position;

        if (SceneManager.GetActiveScene().name != "main")
        {
            Vector2 buggypos = SaveData.GetVector2(KeyHelper.getKey(KEY.initBuggyPos), SystemScript.pos_buggy);
            // A saved position of exactly (0,0) counts as unset and is replaced by the default
            // position, which is also saved.
            if (buggypos.x == 0 && buggypos.y == 0) {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), SystemScript.pos_buggy);
                SaveData.Save();
                buggypos = SystemScript.pos_buggy;
            }

            // Skipped while riding. Otherwise the buggy may be moved to x = 34 depending on where
            // the character was and which scene it came from.
            if (move.movemode != (int)MOVEMODE.跨ぎ)
            {
                // 隠しマップ対応
                Vector2 mainpos = SaveData.GetVector2(KeyHelper.getKey(KEY.initPos), SystemScript.pos);
                string prevscene = SaveData.GetString(KeyHelper.getKey(KEY.initScene), "main2");
                // The character's saved scene matches the buggy's scene. For example, in "main_c2"
                // a character at x ≥ 31.95 with the buggy at x ≤ 31.95 moves the buggy to (34, y)
                // for this load only.
                if (prevscene == mainScene) {
			        if (mainScene == "main_c2") {
				        if ((mainpos.x >= 31.95f) && (buggypos.x <= 31.95f)) { buggypos = new Vector2(34f, buggypos.y); }
				    } else if (mainScene == "main_d6") {
					    if ((mainpos.x >= 31.63f) && (buggypos.x <= 31.63f)) { buggypos = new Vector2(34f, buggypos.y); }
				    }
				} else {
				    // The character came from another scene, so the saved buggy data itself is
				    // rewritten to x = 34. In the "main_c3"/"main_c4" branch the saved scene also
				    // becomes "main_c2".
				    if (mainScene == "main_c2") {
					    if ((buggypos.x <= 31.95f) && (prevscene != "main_c3") && (prevscene != "main_c4")) {
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(34f, buggypos.y));
                            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), "main_c2");
                            SaveData.Save();
					    }
				    } else if (mainScene == "main_d6") {
					    if (buggypos.x <= 31.63f) {
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(34f, buggypos.y));
                            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), "main_d6");
                            SaveData.Save();
					    }
				    } else if ((mainScene == "main_c3") || (mainScene == "main_c4")) {
					    if ((prevscene != "main_c2") && (mainpos.x <= 31.95f)) {
                            SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(34f, buggypos.y));
                            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), "main_c2");
                            SaveData.Save();
				        }
				    }
				}
			}
			
            pos = buggypos;
            muki = SaveData.GetString(KeyHelper.getKey(KEY.initBuggyMuki), SystemScript.muki);
			// A facing of "左" is shown by rotating the buggy 180° about Y. The button canvas is
			// rotated back so its text does not appear mirrored.
			if (muki == "左") {
                gameObject.transform.Rotate(0, 180, 0, Space.Self);
                transform.Find("btnCanvas").transform.Rotate(0, 180, 0, Space.Self);
            }
			else
			{
                gameObject.transform.Rotate(0, 0, 0, Space.Self);
			}
		}
        tappos = pos;
        transform.position = pos;

        // The buggy exists in every scene that loads this script, but it stays active only in the
        // scene where it is parked. Because Start has already run, the saved battery and the
        // boarding state below are still read.
        if (SceneManager.GetActiveScene().name != mainScene) { gameObject.SetActive(false); }

        buggybattery = SaveData.GetFloat(KeyHelper.getKey(KEY.initBuggyBattery), 0f);
        batterySlider.value = buggybattery;

        // Already riding when the scene loads: boarding again puts the character on the buggy.
        if (move.movemode == (int)MOVEMODE.跨ぎ) { ride(); }
        // Parenting to the cliff object when the buggy sits above y = 0 makes it move together
        // with that object.
        if ((gakeObject) && (transform.position.y > 0) && (move.movemode != (int)MOVEMODE.跨ぎ)) { transform.SetParent(gakeObject.transform); }

        if (SystemScript.language == LANGUAGE.jp) {
			languageObjects[0].text = "乗る";
			languageObjects[1].text = "充電";
			languageObjects[2].text = "降りる";
			
            languageObjects[0].GetComponent<LetterSpacing>().spacing = 20;
            languageObjects[1].GetComponent<LetterSpacing>().spacing = 20;
            languageObjects[2].GetComponent<LetterSpacing>().spacing = 20;
        } else {
			languageObjects[0].text = "Get in";
			languageObjects[1].text = "Charging";
			languageObjects[2].text = "Get out";
			
            languageObjects[0].GetComponent<LetterSpacing>().spacing = 0;
            languageObjects[1].GetComponent<LetterSpacing>().spacing = 0;
            languageObjects[2].GetComponent<LetterSpacing>().spacing = 0;
        }
    }

    private void Update()
    {
        // The drive particles and engine sound run only in mode 2. Every other mode hides the
        // particles and starts the audio fade-out.
        if (mode != 2)
        {
			driveParticle.SetActive(false);
			if (_audioSource.isPlaying) { _audioEndFlag = true; }
		}
        switch (mode)
        {
            case 0: //普通に進める
                p = 0;
                anim.SetBool("run", false);
                anim.SetBool("idling", false);

                break;

            case 2: //削った時に静止してる
                // A non-zero item.itemp is shown on slider2 through slider1.
                if(item.itemp != 0)
                {
                    slider1.SetActive(true);
                    slider2.value = item.itemp;
                }

               
                anim.SetBool("idling", true);
                // While driving, the boarding buttons are animated out in whichever of the three
                // variants is shown.
                if (btnAnim.GetBool("inflag"))
                {
                    btnAnim.SetBool("inflag", false);
                    btnAnim.SetBool("outflag", true);
                }
                if (btnAnim.GetBool("inflagRight"))
                {
                    btnAnim.SetBool("inflagRight", false);
                    btnAnim.SetBool("outflagRight", true);
                }
                if (btnAnim.GetBool("inflagLeft"))
                {
                    btnAnim.SetBool("inflagLeft", false);
                    btnAnim.SetBool("outflagLeft", true);
                }

                if (Input.GetMouseButton(0))
                {
                    // A press on the button script ends this frame's processing early, so there is
                    // no movement, clamping or transform update for that frame.
                    if (btnScript.isPressing)
                    {
                        p = 0;
                        if (downbtnAnim.GetBool("inflag"))
                        {
                            downbtnAnim.SetBool("inflag", false);
                            downbtnAnim.SetBool("outflag", true);
                        }
                        return;
                    }

                    Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Collider2D collider = Physics2D.OverlapPoint(point);

                    if (collider != null)
                    {
                        // Any UI collider except the tutorial button swallows the tap.
                        if ((collider.transform.gameObject.tag == "ui") && (collider.transform.gameObject.name != "btn_tutorial")) { return; }

                        if (collider.transform.gameObject.tag == "road")
                        {
                            markArrow road = collider.transform.gameObject.GetComponent<markArrow>();
                            // An arrow within range of the buggy saves the next area's character,
                            // camera and layer positions, then fades and loads that scene.
                            if (road.checkRange(transform.gameObject))
                            {
                                SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), road.nextPos);
                                SaveData.SetString(KeyHelper.getKey(KEY.initMuki), road.nextMuki);
                                SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), road.nextCameraPos);
                                SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), road.nextBackPos);
                                SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), road.nextFrontPos);
                                SaveData.SetString(KeyHelper.getKey(KEY.initScene), road.nextArea);

                                // While riding, the buggy is saved into the next area too, 0.7
                                // above the character's spawn point, facing the same way.
                                if (move.movemode == (int)MOVEMODE.跨ぎ) {
                                    SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), road.nextArea);
                                    SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), new Vector2(road.nextPos.x, road.nextPos.y + 0.7f));
                                    SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), road.nextMuki);
                                }
                                SaveData.Save();

                                // Switching to 居ない stops driving input during the fade.
                                if (move.movemode == (int)MOVEMODE.跨ぎ) { mode = (int)BUGGYMODE.居ない; }
                                Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
                                fade.FadeIn(0.1f, () => { SceneManager.LoadScene(road.nextArea); });
								return;
                            }
                        }
                        else if((collider.transform.gameObject.tag == "road2")) {
                            collider.transform.gameObject.GetComponent<markArrowLR>().P();
                        }
                        else if ((collider.transform.gameObject.tag == "ui") && (collider.transform.gameObject.name == "btn_tutorial"))
                        {
                            Tutorial Tutorialcs = GameObject.Find("Tutorial").GetComponent<Tutorial>();
                            Tutorialcs.open();
                            Tutorialcs.Tutorialbtn.SetActive(false);
                            return;
                        }
                    }
                    // The tap target is the world point under the pointer. Only its x is used for
                    // steering.
                    tappos = Input.mousePosition;
                    tappos = Camera.main.ScreenToWorldPoint(tappos);
                }


                // Example: tappos.x = 5.1, pos.x = 5.0. pos.x becomes 5.2, and the clamp below
                // sets tappos.x to 5.2, so the opposite branch cannot step back in the same frame.
                if (tappos.x > pos.x)
                {
                    pos.x += 0.2f;

                    // Footprints are left only when ondo is "雪" or "吹雪".
                    if ((ondo == "雪") || (ondo == "吹雪"))
                    {
                        footcun++;
                        if (footcun > 1)
                        {
                            footcun = 0;
                            Instantiate(footprint, new Vector3(transform.position.x + 1, transform.position.y - 1.4f, transform.position.z), Quaternion.identity);
                            Instantiate(footprint, new Vector3(transform.position.x - 1.4f, transform.position.y - 1.4f, transform.position.z), Quaternion.identity);
                        }
                    }

                    anim.SetBool("run", true);
					driveParticle.SetActive(true);
					if (!_audioSource.isPlaying) {
						_audioEndFlag = false;
                        _audioSource.volume = 1.0f;
						_audioSource.Play();
					}

					if (tappos.x < pos.x)
                    {
                        tappos.x = pos.x;
                    }

                    // Compares the rotation quaternion's y component. A value of -1 is treated as
                    // the flipped state and turned back to face "右".
                    if (gameObject.transform.rotation.y == -1)
                    {
                        gameObject.transform.Rotate(0, -180, 0, Space.Self);
                        transform.Find("btnCanvas").transform.Rotate(0, -180, 0, Space.Self);
                        muki = "右";
                    }
                }

                // Mirror of the rightward branch: it moves 0.2 left, clamps the target on
                // overshoot and spawns footprints turned 180°.
                if (tappos.x < pos.x)
                {
                    pos.x -= 0.2f;

                    if ((ondo == "雪") || (ondo == "吹雪"))
                    {
                        footcun++;
                        if (footcun > 1)
                        {
                            footcun = 0;
                            GameObject footprintLeft = Instantiate(footprint, new Vector3(transform.position.x + 1, transform.position.y - 1.4f, transform.position.z), Quaternion.identity);
                            GameObject footprintRight = Instantiate(footprint, new Vector3(transform.position.x - 1.4f, transform.position.y - 1.4f, transform.position.z), Quaternion.identity);
							footprintLeft.transform.Rotate(0, 180, 0, Space.Self);
							footprintRight.transform.Rotate(0, 180, 0, Space.Self);
                        }
                    }

                    anim.SetBool("run", true);
					driveParticle.SetActive(true);
					if (!_audioSource.isPlaying) {
						_audioEndFlag = false;
                        _audioSource.volume = 1.0f;
						_audioSource.Play();
					}

					if (tappos.x > pos.x)
                    {
                        tappos.x = pos.x;
                    }

                    // A quaternion y component of 0 means the buggy is not rotated, so it is
                    // flipped to face "左".
                    if (gameObject.transform.rotation.y == 0)
                    {
                        gameObject.transform.Rotate(0, 180, 0, Space.Self);
                        transform.Find("btnCanvas").transform.Rotate(0, 180, 0, Space.Self);
                        muki = "左";
                    }
                }

                // transform.position still holds last frame's value here, so equality means pos.x
                // did not change this frame.
                if (transform.position.x == pos.x)
                {
                    if (getoffflag && (!btnScript.isPressing)) { p += 1; } else { p = 0; }
                    anim.SetBool("run", false);
					driveParticle.SetActive(false);
					_audioEndFlag = true;
					// After 60 still frames, with getoffflag set and no button held, the get-off
					// button slides in. Any movement resets the count and hides it again.
					if ((p == 60))
                    {
                        p = 60;
                        if (!downbtnAnim.GetBool("inflag"))
                        {
                            downbtnAnim.SetBool("inflag", true);
                            downbtnAnim.SetBool("outflag", false);
                        }
                    }
                }
                else
                {
                    p = 0;

                    if (downbtnAnim.GetBool("inflag"))
                    {
                        downbtnAnim.SetBool("inflag", false);
                        downbtnAnim.SetBool("outflag", true);
                    }
                }

                // With both points set, a buggy below jumpPoint cannot go left of landPoint.x.
                // Otherwise it cannot go right of jumpPoint.x. Either clamp also cancels the tap
                // target.
                if ((jumpPoint) && (landPoint))
                {
                    if (jumpPoint.transform.position.y > pos.y)
                    {
                        if (landPoint.transform.position.x >= pos.x)
                        {
                            pos.x = landPoint.transform.position.x;
                            tappos = pos;
                        }
                    }
                    else
                    {
                        if (jumpPoint.transform.position.x <= pos.x)
                        {
                            pos.x = jumpPoint.transform.position.x;
                            tappos = pos;
                        }
                    }
                }

                if ((caveExit) && (caveIn))
                {
                    // high is the vertical change per 0.1 of horizontal cave distance. For
                    // example, dx = 10 and dy = 3 give width = 100 and high = 0.03, which is added
                    // to pos.y once per running frame inside the cave span.
                    Vector3 distance = caveExit.transform.position - caveIn.transform.position;
                    float width = System.Math.Abs(distance.x / 0.1f);
                    float high = System.Math.Abs(distance.y / width);

                    // In "main_a_cave" the span runs from caveIn rightward to caveExit. Driving
                    // "右" raises the buggy and driving "左" lowers it.
                    if (SceneManager.GetActiveScene().name == "main_a_cave")
                    {
                        if (pos.x >= caveIn.transform.position.x)
                        {
                            if ((pos.x <= caveExit.transform.position.x) && (anim.GetBool("run")))
                            {
                                if (muki == "右") {
                                    pos.y += high;
                                } else {
                                    pos.y -= high;
                                }
                            }
                        }
                    }

                    // In "main_d_cave" the span runs leftward from caveIn to caveExit, and the
                    // direction of the vertical change is reversed.
                    if (SceneManager.GetActiveScene().name == "main_d_cave")
                    {
                        if (pos.x <= caveIn.transform.position.x)
                        {
                            if ((pos.x >= caveExit.transform.position.x) && (anim.GetBool("run")))
                            {
                                if (muki == "右") {
                                    pos.y -= high;
                                } else {
                                    pos.y += high;
                                }
                            }
                        }
                    }
                }

                transform.position = pos;
                // The character's facing follows the buggy so that it faces the same way after
                // getting off.
                chara.GetComponent<move>().muki = muki;
                break;

            case (int)BUGGYMODE.精算待ち: //ジャンプ中に動いてる状態
                p = 0;
                anim.SetBool("idling", false);

                if (downbtnAnim.GetBool("inflag"))
                {
                    downbtnAnim.SetBool("inflag", false);
                    downbtnAnim.SetBool("outflag", true);
                }

                // Drives toward noppo at 0.1 per frame on whichever side the buggy is. It stops
                // exactly 6 units away and raises noppo.animflag.
                if (_noppoObj)
                {
                    if (_noppoObj.transform.position.x > transform.position.x)
                    {
                        if (pos.x >= _noppoObj.transform.position.x - 6.0f)
                        {
                            pos.x = _noppoObj.transform.position.x - 6.0f;
                            noppo.animflag = true;
                            anim.SetBool("run", false);
                            anim.SetBool("idling", true);
                        }
                        else
                        {
                            pos.x += 0.1f;
                        }

                        transform.position = pos;
                        tappos = pos;
                    }
                    else
                    {
                        if (pos.x <= _noppoObj.transform.position.x + 6.0f)
                        {
                            pos.x = _noppoObj.transform.position.x + 6.0f;
                            noppo.animflag = true;
                            anim.SetBool("run", false);
                            anim.SetBool("idling", true);
                        }
                        else
                        {
                            pos.x -= 0.1f;
                        }

                        transform.position = pos;
                        tappos = pos;
                    }
                }

                break;

            case (int)BUGGYMODE.居ない:
                p = 0;
                anim.SetBool("run", false);
                anim.SetBool("idling", true);

                break;
        }

        // Drains only while riding outside "main2" and not in 精算待ち or 居ない. It loses 0.01 every 3
        // seconds, so a full battery of 1 lasts 100 ticks, about 300 seconds.
        if ((move.movemode == (int)MOVEMODE.跨ぎ) && (mode != (int)BUGGYMODE.精算待ち) && (mode != (int)BUGGYMODE.居ない))
        {
            if (SceneManager.GetActiveScene().name != "main2")
            {
                timeleft -= Time.deltaTime;
                if (timeleft <= 0)
                {
                    timeleft = 3.0f;
                    buggybattery -= 0.01f;
                    // An empty battery forces the player out, unless getoffflag is false.
                    if (buggybattery <= 0) { buggybattery = 0; if (getoffflag) { getoffbtn(); } }
                }
            }
        }

        batterySlider.value = buggybattery;

        // Fades the engine sound by 0.05 per frame, so it goes from full volume to silent in 20
        // frames and is then stopped.
        if ((_audioSource.isPlaying) && (_audioEndFlag))
        {
			float volume = _audioSource.volume;
			volume -= 0.05f;
			if (volume <= 0) {
				volume = 0;
				_audioSource.Stop();
			}
			_audioSource.volume = volume;
        }

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // While the character overlaps the buggy on foot, the boarding button matching btnState is
        // animated in and battery use is allowed.
        if (collision.gameObject.name == "character")
        {
            if (move.movemode == (int)MOVEMODE.通常)
            {
                if (btnState == 0)
                {
                    if (!btnAnim.GetBool("inflag"))
                    {
                        btnAnim.SetBool("inflag", true);
                        btnAnim.SetBool("outflag", false);
                    }
                }
                else if (btnState == 1)
                {
                    if (!btnAnim.GetBool("inflagLeft"))
                    {
                        btnAnim.SetBool("inflagLeft", true);
                        btnAnim.SetBool("outflagLeft", false);
                    }
                }
                else
                {
                    if (!btnAnim.GetBool("inflagRight"))
                    {
                        btnAnim.SetBool("inflagRight", true);
                        btnAnim.SetBool("outflagRight", false);
                    }
                }
            }

            batteryuseflag = true;

            if (!messageflag)
            {
                messageflag = true;
                // The first-look story plays only if its story key is not yet stored as true.
                if (SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstLookBuggy), false) == false) {
					GameObject MessageCanvas = GameObject.Find("MessageCanvas");
					string[] messageList = MessageCanvas.GetComponent<MessageList>().getMessageList(18);
					Message.skey = STORYKEY.firstLookBuggy;
					MessageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.firstLookBuggy, messageList);
				}
            }
        }

        if (collision.gameObject.tag == "stoppoint")
        {
            Transform maepoint = collision.transform.Find("point");
            // Stop points whose "point" child has no = 2 set btnState to 2 and block the buggy
            // from passing mpoint.x in the direction given by the child's muki.
            if (maepoint.GetComponent<stoppoint>().no != 2)
            {
                Vector3 mpoint = maepoint.transform.position;

                if (maepoint.GetComponent<stoppoint>().muki == "左")
                {
                    btnState = 2;
                    if (pos.x <= mpoint.x)
                    {
                        pos.x = mpoint.x;
                        anim.SetBool("run", false);
                        anim.SetBool("idling", true);
                        // The target is reset to the transform's current position, which this
                        // callback does not change.
                        tappos = transform.position;
                    }
                }
                else
                {
                    btnState = 2;
                    if (pos.x >= mpoint.x)
                    {
                        pos.x = mpoint.x;
                        anim.SetBool("run", false);
                        anim.SetBool("idling", true);
                        tappos = transform.position;
                    }
                }
            }
        }

        // Driving through a tagged puddle while riding clears the woo blood flag and hides its
        // effect on the character.
        if ((collision.gameObject.tag == "mizutamari") && (move.movemode == (int)MOVEMODE.跨ぎ))
        {
            if ((SystemScript.woobloodflag) || (chara.GetComponent<move>().wooEf.activeSelf))
            {
                SystemScript.woobloodflag = false;
                chara.GetComponent<move>().wooEf.SetActive(false);
            }
        }

        if ((gakeObject) && (collision.gameObject == gakeObject))
        {
            gakeueflag = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "character")
        {
            // When the character walks away, the buggy drops back to mode 0 and the boarding
            // buttons are animated out.
            mode = 0;

            if (btnAnim.GetBool("inflag"))
            {
                btnAnim.SetBool("inflag", false);
                btnAnim.SetBool("outflag", true);
            }
            if (btnAnim.GetBool("inflagRight"))
            {
                btnAnim.SetBool("inflagRight", false);
                btnAnim.SetBool("outflagRight", true);
            }
            if (btnAnim.GetBool("inflagLeft"))
            {
                btnAnim.SetBool("inflagLeft", false);
                btnAnim.SetBool("outflagLeft", true);
            }

            batteryuseflag = false;
        }

        if ((gakeObject) && (collision.gameObject == gakeObject))
        {
            gakeueflag = false;
        }

        // btnState goes back to the centre variant only when leaving an object named "stopObject".
        if(collision.gameObject.name == "stopObject")
        {
            btnState = 0;
        }
    }

    /// <summary>
    /// Boards only on foot and with battery left. The new move mode is saved so the next load
    /// starts riding.
    /// </summary>
    public void ridebtn() {
        if (move.movemode == (int)MOVEMODE.通常) {
            if (buggybattery > 0) {
                ride();
                SaveData.SetInt(KeyHelper.getKey(KEY.initMode), move.movemode);
                SaveData.Save();
            } else {
				if (SystemScript.language == LANGUAGE.jp) {
					languageObjects[3].text = "バギーのバッテリーがないため、乗車できません";
					languageObjects[4].text = "はい";
				} else {
					languageObjects[3].text = "Since there is no battery of the buggy, you can't ride it.";
					languageObjects[4].text = "OK";
				}
                setSE.SE(3);
                alertWindow.SetActive(true);
                // While the alert is open the move mode becomes 画面遷移, and alertClose switches it
                // back.
                if (move.movemode == (int)MOVEMODE.跨ぎ) { mode = (int)BUGGYMODE.居ない; } else { move.movemode = (int)MOVEMODE.画面遷移; }
            }
        }
    }
    
    private void ride()
    {
        // In "main_b7" the buggy is re-parented to "main", or to the scene root if that object is
        // missing, so it no longer follows the cliff object.
        if (SceneManager.GetActiveScene().name == "main_b7")
        {
            GameObject go = GameObject.Find("main");
            if (go) {
                transform.SetParent(go.transform);
            } else {
                transform.SetParent(null);
            }
        }

        mode = 2;
        // The walking character is parented to the buggy and made fully transparent, and chara2 is
        // shown as the rider.
        chara.transform.SetParent(gameObject.transform);
        chara.transform.position = transform.position;
        move.movemode = (int)MOVEMODE.跨ぎ;
        chara.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        chara.GetComponent<Animator>().SetBool("null", true);
        chara2.SetActive(true);

        // Removes the first map pin named "pin4", together with its stored position at the same
        // index, then saves the map pins.
        for (int i = 0; i != mappop.pin.Count; i++)
        {
            if ((mappop.pin[i] != null) && (mappop.pin[i].name == "pin4"))
            {
                Destroy(mappop.pin[i]);
                mappop.pin.RemoveAt(i);
                mappop.pinpos.RemoveAt(i);
				mappopObj.GetComponent<mappop> ().Save ();
                break;
            }
        }
    }

    /// <summary>
    /// Checks the item list for a usable battery pack before opening the item list. Without one it
    /// shows the alert and blocks input like ridebtn does.
    /// </summary>
    public void chargebtn()
    {
        bool _find = false;
        // Charging opens the item list only if a battery pack (cate 0, kouka 1 to 3) is in the bag.
        foreach (var a in itemlist.item) {
            if ((a.cate == (int)CATE.stock) && (a.kouka >= 1) && (a.kouka <= 3) && (a.Istock > 0)) { _find = true; break; }
        }
        
        if (_find) {
            GameObject mainCanvas = GameObject.Find("MainCanvas");
            mainCanvas.GetComponent<itembtn>().itemlistshow();
            mainCanvas.GetComponent<itembtn>().act(0);
        } else {
			if (SystemScript.language == LANGUAGE.jp) {
				languageObjects[3].text = "バギーの充電に必要なバッテリーが足りません";
				languageObjects[4].text = "はい";
			} else {
				languageObjects[3].text = "short of the battery to do";
				languageObjects[4].text = "OK";
			}
            setSE.SE(3);
            alertWindow.SetActive(true);
            // While riding, mode 居ない stops driving input until alertClose sets mode 2 again. On
            // foot, the move mode is set to 画面遷移 instead.
            if (move.movemode == (int)MOVEMODE.跨ぎ) { mode = (int)BUGGYMODE.居ない; } else { move.movemode = (int)MOVEMODE.画面遷移; }
        }
    }

    /// <summary>
    /// Undoes ride(): it shows the character again and detaches it, then saves the buggy's scene,
    /// position, facing and battery with a move mode of 0.
    /// </summary>
    public void getoffbtn()
    {
        mode = 0;
        if (downbtnAnim.GetBool("inflag"))
        {
            downbtnAnim.SetBool("inflag", false);
            downbtnAnim.SetBool("outflag", true);
        }
        // Re-attaches the buggy to the cliff object only when it was left overlapping that object.
        if ((gakeueflag) && (gakeObject)) { transform.SetParent(gakeObject.transform); }
        anim.SetBool("run", false);
        chara.transform.SetParent(null);
        chara.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        chara.GetComponent<Animator>().SetBool("null", false);
        chara2.SetActive(false);
        p = 0;

        // 隠しマップ対応
        SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), SceneManager.GetActiveScene().name);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), transform.position);
        SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), muki);
        SaveData.SetInt(KeyHelper.getKey(KEY.initMode), 0);
        SaveData.SetFloat(KeyHelper.getKey(KEY.initBuggyBattery), buggybattery);
        SaveData.Save();

        // The move mode is set to 4, and a "pin4" marker is placed on the map at a position
        // derived from map.X and map.Y.
        move.movemode = 4;
		mappopObj.GetComponent<mappop>().pin4(new Vector3(-13.35f + map.X * 0.1015625f, 16f + map.Y * 0.1015625f, 0), new Vector2(map.X, map.Y));
    }
    
    /// <summary>
    /// Example: 0.95 plus 0.1 gives 1.05, which is cut back to 1.
    /// </summary>
    public static void BatteryRC(float d) { // バッテリー回復させる時はこれを使う
        buggybattery += d;
        if (buggybattery >= 1) { buggybattery = 1; } // 最大で充電は出来ず、丁度満タンになるように
    }

    /// <summary>
    /// Closing an alert resumes driving (mode 2) when riding, or puts the move mode back to 通常 when
    /// on foot.
    /// </summary>
    public void alertClose() {
		alertWindow.SetActive(false);
        if (move.movemode == (int)MOVEMODE.跨ぎ) { mode = 2; } else { move.movemode = (int)MOVEMODE.通常; }
    }

    private void OnActiveSceneChanged(Scene prevScene, Scene nextScene) // シーン遷移した時（他シーンから戻った時も含む）
    {
        // Unsubscribing first means this handler runs at most once per Start.
        SceneManager.activeSceneChanged -= OnActiveSceneChanged;

        SaveData.SetFloat(KeyHelper.getKey(KEY.initBuggyBattery), buggybattery);
        SaveData.Save();
    }

    void OnApplicationQuit() // アプリを終了させた時
    {
        SaveData.SetFloat(KeyHelper.getKey(KEY.initBuggyBattery), buggybattery);
        SaveData.Save();
    }
}
