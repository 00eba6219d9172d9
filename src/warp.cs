/*
 * Runs a warp point that the player first unlocks by standing on it until a shared charge counter
 * fills, and afterwards uses as a way into the map screen. Each frame, Update counts up `p` while
 * the character is inside the trigger and pushes it into the shared `item.itemp`. At 60 frames it
 * either unlocks the point or opens the map. Leaving a warp starts with `setwarp`, called from
 * `warpCanvas.yesbtnTap`: it hides the character, and half a second later `moveScene` saves spawn
 * data and loads `warpCanvas.warpScene`. On arrival, `Start` sees `SystemScript.warpflag` and runs
 * `setwarped` and then `activeCharacter` to show the character again.
 */
using System.Collections.Generic;
using UnityEngine;

public class warp : MonoBehaviour
{
    /// <summary>
    /// Used as the suffix of the save key "warp_" + tag, and parsed with int.Parse for the goal
    /// list, so it must hold digits only or the unlock step throws.
    /// </summary>
    public string warpTag;

    private Animator _anim;
    /// <summary>
    /// Set to 1 by OnTriggerStay2D while the object named "character" overlaps the trigger, and to
    /// 0 by OnTriggerExit2D.
    /// </summary>
    private int getmode;
    /// <summary>
    /// Frames spent charging; it goes back to 0 whenever the character is outside the trigger or a
    /// full charge completes.
    /// </summary>
    private int p;
    /// <summary>
    /// Consecutive frames in which `item.itemp` did not change.
    /// </summary>
    private int cun;
    private bool _releaseflag;
    private GameObject _map;
    private GameObject _character;
    private GameObject _character_shadow;

    /// <summary>
    /// Shadow opacity restored by activeCharacter after the arrival fade.
    /// </summary>
    private float shadow_alpha = 0.291f;

    // 初期化処理
    void Start()
    {
        _anim = GetComponent<Animator>();
        _map = GameObject.Find("map");
        _character = GameObject.Find("character");
        _character_shadow = _character.transform.Find("character_shadow").gameObject;
        // A stored 1 means the point was unlocked earlier; the default 0 leaves it locked, with no
        // startup animation.
        int warpReleaseFlag = SaveData.GetInt("warp_" + warpTag, 0);
        if (warpReleaseFlag == 1){
            // A true warpflag means this scene was loaded by a warp. The character stays
            // invisible, and movemode 6 blocks charging in Update. setwarped runs after 0.5 s and
            // activeCharacter 0.64 s after that.
            if(SystemScript.warpflag == false)
                _anim.SetBool("startup", true);
            else{
                move.movemode = 6;
                _character.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                _character_shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                // Moves the arriving character onto the warp point's x, keeping its own y.
                _character.transform.position = new Vector2(this.transform.position.x, _character.transform.position.y);
                Invoke("setwarped",0.5f);
            }

            _releaseflag = true;
        }
    }

    // 更新処理
    void Update()
    {
        // Snapshot used at the end of Update to tell whether anything raised the shared value this
        // frame.
        int beforep = item.itemp;
        if (getmode == 1){
            if (move.movemode != (int)MOVEMODE.画面遷移 && move.movemode != (int)MOVEMODE.跨ぎ && move.movemode != 6){
                // The counter only ever raises `item.itemp`, never lowers it, so the shared slider
                // shows the largest counter feeding it.
                p ++;
                //アイテムのpと比較
                if (item.itemp < p)
                    item.itemp = p;
            }
        }else{
            p = 0;
        }
        // Counted in frames, so the real charge time depends on frame rate: 60 frames is one
        // second at 60 fps.
        if (p >= 60){
            //アイテムリセット
            item.itemp = 0;
            p = 0;
            _character.GetComponent<move>().slider1.SetActive(false);
            // The first full charge unlocks the point; every later full charge opens the map
            // instead.
            if (_releaseflag == false){
                    setSE.SE(31);
                _anim.SetBool("startup", true);
                _releaseflag = true;
                SaveData.SetInt("warp_" + warpTag, 1);
                SaveData.Save();

                // The story key makes this message appear only once per save, however many points
                // are unlocked.
                if(!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstReleaseWarp), false)){
                    GameObject msList = GameObject.Find("MessageCanvas");
                    string[] messages = msList.GetComponent<MessageList>().getMessageList(19);
                    Message.skey = STORYKEY.firstReleaseWarp;
                    msList.GetComponent<SetStory>().setMainStory(STORYKEY.firstReleaseWarp, messages);
                }
                // ゴール達成確認
                bool pointFlag = true; // ポイントがリストになければ追加してtrue
                // Saved tags of the unlocked points; the loop below marks this tag as already
                // listed, so no tag is added twice.
                List<int> warpPointTags = SaveData.GetList<int>(GoalKeyHelper.getKey(GOALKEY.releaseWarpPointTag), new List<int>());
                for (int i = 0; i != warpPointTags.Count; ++i){
                    if (int.Parse(warpTag)== warpPointTags[i]){
                        pointFlag = false;
                        break;
                    }
                }
                if (pointFlag){
                    warpPointTags.Add(int.Parse(warpTag));
                    SaveData.SetList<int>(GoalKeyHelper.getKey(GOALKEY.releaseWarpPointTag), warpPointTags);
                    SaveData.Save();
                    // Because duplicates are never added, the count equals 4 only when the fourth
                    // distinct tag is added. For example, with 1, 2 and 3 saved, unlocking 4
                    // clears goal 16 once.
                    if (warpPointTags.Count == 4){//全ポイント発見した場合達成
                        GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().setGoalClearedList(16);
                    }
                }



            }else{
                // Skipped when no object named "map" was found in Start.
                if (_map)
                {
                    map.mapmode = 1;
                    _map.GetComponent<map>().activeMap();
                }
            }
        }

        // スライダーが変化しなければ止める(bb)
        if (item.itemp == beforep){
            // After 5 unchanged frames the slider is reset and hidden. The counter keeps growing
            // past 5, so this fires once per stall until a change resets it.
            cun ++;
            if (cun == 5){
                item.itemp = 0;
                _character.GetComponent<move>().slider1.SetActive(false);
            }
        }else{
            cun = 0;
        }
    }

    // 触れているときの処理
    void OnTriggerStay2D(Collider2D collision){
        // The character is matched by GameObject name, not by tag or component.
        if(collision.gameObject.name == "character"){
            getmode = 1;
        }
    }

    // 触れているのをやめたときの処理
    void OnTriggerExit2D(Collider2D collision){
        if(collision.gameObject.name == "character"){
            getmode = 0;
            // Hiding here is immediate; `p` itself resets on the next Update because getmode is
            // now 0.
            _character.GetComponent<move>().slider1.SetActive(false);
        }
    }

    /// <summary>
    /// Sets warpflag so that the warp in the destination scene takes its arrival branch in Start.
    /// movemode 6 also stops charging while the effect plays.
    /// </summary>
    public void setwarp(){
        // ワープの演出
        setSE.SE(27);
        move.movemode = 6;
        SystemScript.warpflag = true;
        _character.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        _character_shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Debug.Log("ワープ");
        _anim.SetBool("startup", false);
        if (_character.GetComponent<move>().muki == "左")
            _anim.SetTrigger("warpleft");
        else
            _anim.SetTrigger("warp");
        // The 0.5 s delay lets the departure animation play before the scene is replaced.
        Invoke("moveScene",0.5f);
    }

    /// <summary>
    /// Clearing warpflag here makes later ordinary scene loads skip the arrival sequence.
    /// </summary>
    private void setwarped(){
        setSE.SE(27);
        _anim.SetTrigger("warped");
        SystemScript.warpflag = false;
        Invoke("activeCharacter",0.64f);
    }

    // シーンを遷移するための関数
    private void moveScene(){
        // Each known destination stores fixed player, camera, back-layer and front-layer
        // positions; a scene name matching none of these keeps whatever values were saved before.
        if(warpCanvas.warpScene == "main2"){
            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(11.90272f,-3));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), new Vector2(12.29998f,0));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), new Vector2(16.31998f,-2.62f));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), new Vector2(6.680001f,-14.42f));
        }
        if(warpCanvas.warpScene == "main_a2"){
            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(25.77809f,-3));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), new Vector2(26.00003f,0));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), new Vector2(28.62995f,-2.62f));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), new Vector2(6.500011f,-14.42f));
        }
        if(warpCanvas.warpScene == "main_b2"){
            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(60.58511f,-3));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), new Vector2(60.60013f,0));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), new Vector2(42.67023f,-2.62f));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), new Vector2(-7.53998f,-14.42f));
        }
        if(warpCanvas.warpScene == "main_d2"){
            SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), new Vector2(-0.9999754f,-3));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), new Vector2(-0.9999754f,0));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), new Vector2(33.32001f,-2.62f));
            SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), new Vector2(33.32001f,-14.42f));
        }
        // The cost is taken at departure; the float is truncated to int, so 40.0 becomes 40.
        battery.BatteryDM((int)warpCanvas.useBattery);
        // Removing the saved facing means the destination does not restore the direction the
        // character faced.
        SaveData.Remove(KeyHelper.getKey(KEY.initMuki));
        SaveData.SetString(KeyHelper.getKey(KEY.initScene), warpCanvas.warpScene);
        // Stores 6 here, because setwarp set that value before this delayed call.
        SaveData.SetInt(KeyHelper.getKey(KEY.initMode),move.movemode);
        // バギーは引き継ぎ
        GameObject buggy = GameObject.Find("buggy");
        // The buggy's world position and facing are saved so the destination can recreate it. In
        // main_b7 it is first detached from its parent unless movemode is 跨ぎ.
        if(buggy){
            // 親から離す
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "main_b7" && move.movemode != (int)MOVEMODE.跨ぎ)
                buggy.transform.SetParent(null);
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBuggyPos), buggy.transform.position);
            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyMuki), buggy.GetComponent<buggy>().muki);
        }
        SaveData.Save();

        //シーン切り替え
        UnityEngine.SceneManagement.SceneManager.LoadScene(warpCanvas.warpScene);
    }

    private void activeCharacter(){
        _character.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        _character_shadow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, shadow_alpha);
        // Any mode other than 画面遷移 is forced back to 通常.
        if(move.movemode != (int)MOVEMODE.画面遷移) // バギーにローリングしたならIdoruのままにしておく
            move.movemode = (int)MOVEMODE.通常;
    }

}
