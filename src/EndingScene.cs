/*
 * Plays one of three ending sequences chosen by a saved ending number, then resets run progress
 * and returns to the title scene. Start reads that number and activates the matching ending
 * object. Endings 2 and 3 run entirely on Invoke timers. Ending 1 is a step machine in Update that
 * moves through four picture scenes. Each ending-1 transition chains a delay coroutine, a fade
 * that covers the screen, an object swap, and a fade-out whose callback sets the next step. Every
 * path ends in moveTitleScene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndingScene : MonoBehaviour
{

    [SerializeField]
    GameObject end1;

    [SerializeField]
    GameObject end1_scene1;

    [SerializeField]
    GameObject end1_scene2;

    [SerializeField]
    GameObject end1_scene3;

    [SerializeField]
    GameObject end1_scene4;

    [SerializeField]
    GameObject end2;

    [SerializeField]
    GameObject end3;

    public AudioClip[] audioClip;


    /// <summary>
    /// Ending-1 step selector. Values 0 to 3 each start one timed step, and 9 is an idle value.
    /// Each step sets 9 at once, so the step starts only once while Update keeps running.
    /// </summary>
    int eventnum;

    /// <summary>
    /// Fade phase for ending 1: 0 starts covering the screen, 99 waits for the fade callback, and 1
    /// performs the scene swap.
    /// </summary>
    int fadestate;
    /// <summary>
    /// Set by nextScene after its delay. While true, Update runs the fade phases, and it is cleared
    /// when the swap begins.
    /// </summary>
    bool fadeflag;
    int scenenum = 1;

    /// <summary>
    /// Overwritten in Start from save data with a default of 0. For 0 or any value other than 1 to
    /// 3, no ending object is activated and no timer is scheduled.
    /// </summary>
    int endingKind = 1;

    Fade fadeCanvas;

    AudioSource _audioSource;
    Animator endrollAnim;
    // Use this for initialization
    void Start()
    {
        MainSoundScript.setMusic(10);
        _audioSource = GameObject.Find("SE").GetComponent<AudioSource>();

        //フェードインアウト。
        fadeCanvas = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        // FadeOut resets the range to 1, so the scene starts fully covered and is uncovered in
        // about 20 frames at 0.05 per frame.
        fadeCanvas.FadeOut(0.05f);


        //エンディング種別取得
        endingKind = SaveData.GetInt(KeyHelper.getKey(KEY.endingKind), 0);

        //最後に起動させたシーンをセーブしておく。
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), SceneManager.GetActiveScene().name);
        SaveData.Save();


        if (endingKind == 1)
        {
            // Taking the animator from the chosen ending's EndrollCanvas child makes StartEndroll
            // and ending-1 step 2 trigger the credits of that ending.
            endrollAnim = end1.transform.Find("EndrollCanvas").GetComponent<Animator>();
            end1.SetActive(true);
            eventnum = 0;
            fadestate = 0;
            scenenum = 1;
            fadeflag = false;
        }
        if (endingKind == 2)
        {
            endrollAnim = end2.transform.Find("EndrollCanvas").GetComponent<Animator>();
            end2.SetActive(true);
            // Ending 2 timeline, measured from Start: credits at 8 s, the kaeru animation at 30 s,
            // music fade at 42 s and the title transition at 44 s.
            Invoke("StartEndroll", 8f);
            Invoke("Ending2Kaeru", 30f);
            Invoke("MusicFadeOut", 42f);
            Invoke("moveTitleScene", 44f);
        }
        if (endingKind == 3)
        {
            endrollAnim = end3.transform.Find("EndrollCanvas").GetComponent<Animator>();
            end3.SetActive(true);
            // Ending 3 uses the same timeline without the kaeru step, and its credits start at 10
            // s.
            Invoke("StartEndroll", 10f);
            Invoke("MusicFadeOut", 42f);
            Invoke("moveTitleScene", 44f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (endingKind == 1)
        {

            if (eventnum == 0)
            {
                // Step 0 switches to scene 2 after 13 s and plays the first sound effect halfway,
                // at 6.5 s.
                eventnum = 9;
                StartCoroutine(nextScene(13f, 0, 2));
                Invoke("setSE01", 6.5f);
            }
            else if (eventnum == 1)
            {
                // Step 1 stops step 0's sound effect, then waits 4 s before switching to scene 3.
                _audioSource.Stop();
                eventnum = 9;
                StartCoroutine(nextScene(4f, 0, 3));
            }
            else if (eventnum == 2)
            {
                endrollAnim.SetTrigger("start");
                eventnum = 9;
                // The music fade starts 2.7 s before the 30 s switch to scene 4.
                Invoke("MusicFadeOut", 27.3f);
                StartCoroutine(nextScene(30f, 0, 4));
            }
            else if (eventnum == 3)
            {
                eventnum = 9;
                // Step 3 is the last one: the title transition runs 10 s after scene 4 is
                // uncovered.
                Invoke("moveTitleScene", 10f);
            }
        }

        if (fadeflag)
        {
            if (fadestate == 0)
            {
                // Parking the phase at 99 makes FadeIn run once. Its callback sets phase 1 only
                // when the overlay is fully covering.
                fadestate = 99;
                fadeCanvas.FadeIn(0.05f, () =>
                {
                    fadestate = 1;
                });
            }
            else if (fadestate == 1)
            {
                // Clearing the flag first keeps the swap from repeating on later frames while the
                // fade-out runs.
                fadeflag = false;
                if (scenenum == 2)
                {
                    end1_scene1.SetActive(false);
                    end1_scene2.SetActive(true);
                    // The fade-out callback advances eventnum, not this frame. As a result, the
                    // next step's timer starts only after the new scene is fully uncovered.
                    fadeCanvas.FadeOut(0.05f, () =>
                    {
                        eventnum = 1;
                    });
                }
                else if (scenenum == 3)
                {
                    end1_scene2.SetActive(false);
                    end1_scene3.SetActive(true);
                    fadeCanvas.FadeOut(0.05f, () =>
                    {
                        eventnum = 2;
                    });
                }
                else if (scenenum == 4)
                {
                    // Scene 4 also switches the background music to track 99.
                    MainSoundScript.setMusic(99);
                    end1_scene3.SetActive(false);
                    end1_scene4.SetActive(true);
                    fadeCanvas.FadeOut(0.05f, () =>
                    {
                        eventnum = 3;
                    });
                }
            }
        }
    }

    /// <summary>
    /// Clears warp and item save keys and the key helpers, and puts static gameplay values back to
    /// their starting values. It then deletes all PlayerPrefs, rebuilds the item and pickup lists,
    /// records the ending, and fades to the title.
    /// </summary>
    void moveTitleScene()
    {
        //ワープ履歴クリア
        SaveData.Remove("warp_1");
        SaveData.Remove("warp_2");
        SaveData.Remove("warp_3");
        SaveData.Remove("warp_4");
        //アイテムリセット
        SaveData.Remove("noppo_main_b6");
        SaveData.Remove("noppo_main_d8");
        KeyHelper.keyInitializeToContinue();
        StoryKeyHelper.keyInitialize();
        GoalKeyHelper.keyInitialize();

        map.X = 0; //補正
        map.Y = 0;
        map.sel = null;
        weaponbtn.gun = false;
        weaponbtn.knife = false;
        weaponbtn.stone = false;
        HP.hp = -1;
        battery.Battery = -1;
        buggy.buggybattery = 0f;
        move.movemode = (int)MOVEMODE.通常;
        itemRadar.rader = false;
        SystemScript.koukaTime_hot = 120;
        SystemScript.koukaFlag_hot = false;
        SystemScript.koukaTime_cold = 120;
        SystemScript.koukaFlag_cold = false;
        PlayerPrefs.DeleteAll();
        List<itemdata> itemall = itemlist.item;
        List<string> getlist = SaveData.GetList(KeyHelper.getKey(KEY.getlist), new List<string>());
        List<string> DeleteGetlist = new List<string>();
        // Stock items move their in-run count Istock into Sstock, except id 10, whose in-run count
        // is simply dropped. Istock then becomes 0. Example: Sstock 3 and Istock 2 give Sstock 5
        // and Istock 0.
        for (int i = 0; i != itemall.Count; i++)
        {
            itemdata itemDate = itemall[i];
            if (itemDate.cate == (int)CATE.stock)
            {
                if (itemDate.id != 10)
                {
                    itemDate.Sstock = itemDate.Sstock + itemDate.Istock;
                }
                itemDate.Istock = 0;
            }
            else if (itemDate.cate == (int)CATE.weapon)
            {
                // Only when weapon 15 is held, the first pickup key containing "gun" is collected,
                // even if several keys match.
                if (itemDate.id == 15)
                {
                    if (itemDate.Istock > 0)
                    {
                        foreach (string key in getlist)
                        {
                            if (key.IndexOf("gun") >= 0)
                            {
                                DeleteGetlist.Add(key);
                                break;
                            }
                        }
                    }
                }
            }
            else if (itemDate.cate == (int)CATE.key)
            {
                // Key items 19 and 20 are emptied. For item 18, the first pickup key containing
                // "itemRadar" is collected whatever its count.
                if (itemDate.id == 19 || itemDate.id == 20)
                {
                    itemDate.Istock = 0;
                }
                else if (itemDate.id == 18)
                {
                    foreach (string key in getlist)
                    {
                        if (key.IndexOf("itemRadar") >= 0)
                        {
                            DeleteGetlist.Add(key);
                            break;
                        }
                    }
                }
            }
            // Writing the element back matters if itemdata is a value type, because itemDate would
            // then be a copy.
            itemall[i] = itemDate;
        }
        // The stored pickup list is replaced by the collected keys alone, so it holds at most one
        // "gun" entry and one "itemRadar" entry.
        SaveData.SetList(KeyHelper.getKey(KEY.getlist), DeleteGetlist);
        SaveData.SetList(KeyHelper.getKey(KEY.itemlist), itemall);
        bool flag = true;
        // endingKind is added only when it is not already in the list, so the list has no
        // duplicates.
        List<int> clearEndingList = SaveData.GetList(KeyHelper.getKey(KEY.clearEnding), new List<int>());
        foreach (int ending in clearEndingList)
        {
            if (ending == endingKind)
            {
                flag = false;
                break;
            }
        }

        if (flag)
        {
            clearEndingList.Add(endingKind);
            SaveData.SetList(KeyHelper.getKey(KEY.clearEnding), clearEndingList);
        }

        SaveData.Save();
        // Covers the screen slowly, at 0.01 per frame (about 100 frames), and loads the title only
        // once the overlay is full.
        fadeCanvas.FadeIn(0.01f, () =>
        {
            //タイトルシーンへ戻る
            SceneManager.LoadScene("title");
        });
    }

    /// <summary>
    /// Waits the given seconds, then hands Update the fade start phase and the target scene. Update
    /// picks these up on its next frame.
    /// </summary>
    IEnumerator nextScene(float time, int state, int scene)
    {
        yield return new WaitForSeconds(time);
        fadeflag = true;
        fadestate = state;
        scenenum = scene;
    }

    private void setSE01()
    {
        // audioClip must hold at least one clip, and index 0 is the ending-1 sound effect.
        _audioSource.PlayOneShot(audioClip[0]);
    }

    void StartEndroll()
    {
        endrollAnim.SetTrigger("start");
    }

    void Ending2Kaeru()
    {
        end2.GetComponent<Animator>().SetTrigger("kaeru");
    }

    void MusicFadeOut()
    {
        MainSoundScript.fadeflag = true;
    }

}
