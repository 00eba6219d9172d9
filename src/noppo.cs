/*
 * Plays a one-time hand-over in which a sprite of itaiObj rises from the player, flies to this
 * object, and both fade out. After that, item ID 10 is updated, the previous mode is restored and
 * the scene's save key is set, so the object is removed on later loads. Start checks that key and
 * schedules checkItai, which sets the static haveflag when item ID 10 is in stock. Update runs the
 * animation only while move.movemode is 7 or the buggy is in 精算待ち, and only while the static
 * animflag is true. _anim steps through five phases, from 0 to 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class noppo : MonoBehaviour
{
    public Sprite itaiObj;
    GameObject character;
    GameObject buggyObj;
    GameObject _obj;
    int _anim = 0;
    /// <summary>
    /// These statics are shared with other scripts: haveflag shows item ID 10 is in stock, animflag
    /// gates the animation and charamode picks the mode restored at the end.
    /// </summary>
    public static bool haveflag = false;
    public static bool animflag = false;
    public GameObject canvas;
    public static int charamode;

    // Use this for initialization
    void Awake()
    {
        buggyObj = GameObject.Find("buggy");
    }
    void Start()
    {
        // The per-scene key marks the hand-over as done, and phase 4 writes it.
        if(SaveData.GetBool("noppo_" + SceneManager.GetActiveScene().name, false))
        {
            Destroy(this.gameObject);
        }
        // The character falls back to the buggy object when no object named character exists, and
        // it serves as the start point of the animation.
        character = GameObject.Find("character");
        if (character == null)
        {
            character = GameObject.Find("buggy");
        }
        // haveflag is only set true here and is cleared at the end of phase 4.
        Invoke("checkItai", 0.1f);
    }

    void checkItai()
    {
        foreach (itemdata itemdata in itemlist.item)
        {
            if (itemdata.id == 10)
            {
                if (itemdata.Istock > 0)
                {
                    haveflag = true;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so the buggy test runs only when buggyObj exists.
        if (move.movemode == 7 || buggyObj && buggyObj.GetComponent<buggy>().mode == (int)BUGGYMODE.精算待ち)
        {
            if (character != null && animflag)
            {
                if (_anim == 0)
                {
                    canvas.SetActive(false);
                    // Phase 0 hides the canvas and builds a transparent sprite at the character's
                    // position.
                    if (_obj == null)
                    {
                        _obj = new GameObject();
                        _obj.transform.position = character.transform.position;
                    }
                    _obj.AddComponent<SpriteRenderer>();
                    _obj.GetComponent<SpriteRenderer>().sprite = itaiObj;
                    _obj.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    _obj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    _anim = 1;
                }
                else if (_anim == 1)
                {
                    // Phase 1 adds 0.02 alpha and 0.03 height per frame, stopping the sprite 1.5
                    // above the character; it moves on once alpha is also clamped to 1. Both take
                    // about 50 frames, since 1/0.02 and 1.5/0.03 are 50.
                    Color color = _obj.GetComponent<SpriteRenderer>().color;
                    color.a += 0.02f;
                    if (color.a >= 1)
                    {
                        color.a = 1;
                    }
                    _obj.GetComponent<SpriteRenderer>().color = color;

                    Vector3 pos = _obj.transform.position;
                    pos.y += 0.03f;
                    if (character.transform.position.y + 1.5f <= pos.y)
                    {
                        pos.y = character.transform.position.y + 1.5f;
                        if (color.a == 1)
                        {
                            _anim = 2;
                        }
                    }
                    _obj.transform.position = pos;
                }
                else if (_anim == 2)
                {
                    Vector3 pos = _obj.transform.position;
                    // Phase 2 moves x by 0.1 per frame toward 1 unit above this object, and v
                    // spreads the remaining height over the t frames x still needs; e.g. dx 2 and
                    // dy 1 give t 20 and v 0.05.
                    Vector3 target = new Vector3(transform.position.x, transform.position.y + 1f);

                    Vector3 vec = target - _obj.transform.position;
                    float t = Mathf.Abs(vec.x / 0.1f);
                    float v = Mathf.Abs(vec.y / t);
                    if (target.x > character.transform.position.x)
                    {
                        pos.x += 0.1f;
                        if (pos.x >= target.x)
                        {
                            pos.x = target.x;
                        }
                    }
                    else
                    {
                        pos.x -= 0.1f;
                        if (pos.x <= target.x)
                        {
                            pos.x = target.x;
                        }
                    }
                    pos.y += v;
                    if (pos.y >= target.y)
                    {
                        pos.y = target.y;
                    }
                    // Exact equality works because both axes are clamped to target's values.
                    if (pos == target)
                    {
                        _anim = 3;
                    }
                    _obj.transform.position = pos;
                }
                else if (_anim == 3)
                {
                    // Phase 3 fades this object and the sprite by 0.03 per frame and ends when
                    // this object's alpha reaches 0, about 34 frames from full.
                    Color color = transform.GetComponent<SpriteRenderer>().color;
                    Color color2 = _obj.GetComponent<SpriteRenderer>().color;

                    color.a -= 0.03f;
                    color2.a -= 0.03f;
                    if (color.a <= 0)
                    {
                        _anim = 4;
                    }
                    transform.GetComponent<SpriteRenderer>().color = color;
                    _obj.GetComponent<SpriteRenderer>().color = color2;
                }else if (_anim == 4)
                {
                    // Destroy takes effect at the end of the frame, so the rest of this block
                    // still runs; ToArray loops over a copy, so itemupdate may change the list
                    // safely.
                    Destroy(this.gameObject);
                    Destroy(_obj);
                    foreach (itemdata itemdata in itemlist.item.ToArray())
                    {
                        if (itemdata.id == 10)
                        {
                            Inventory.itemupdate(itemdata,2, new int[] { 1 });
                        }
                    }
                    // In 跨ぎ mode the buggy's mode is set to 2; otherwise the player returns to 通常.
                    if(charamode == (int)MOVEMODE.跨ぎ)
                    {
                        buggyObj.GetComponent<buggy>().mode = 2;
                    }
                    else
                    {
                        move.movemode = (int)MOVEMODE.通常;
                    }
                    animflag = false;
                    haveflag = false;
                    _anim = 0;
                    SaveData.SetBool("noppo_" + SceneManager.GetActiveScene().name, true);
                    SaveData.Save();

                    // Runs only while the itaiGiveNoppo story key is unset: message list 20 if
                    // item ID 19 is in stock, otherwise 21, with Message.skey set before
                    // setMainStory.
                    if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiGiveNoppo),false))
                    {
                        bool isHaveAlarm = false;
                        foreach (itemdata itemdata in itemlist.item)
                        {
                            if (itemdata.id == 19&&itemdata.Istock > 0)
                            {
                                isHaveAlarm = true;
                                break;
                            }
                        }
                        GameObject messageCanvas = GameObject.Find("MessageCanvas");
                        string[] messageList = messageCanvas.GetComponent<MessageList>().getMessageList(20);
                        if (!isHaveAlarm)
                        {
                            messageList = messageCanvas.GetComponent<MessageList>().getMessageList(21);
                        }
                        Message.skey = STORYKEY.itaiGiveNoppo;
                        messageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.itaiGiveNoppo, messageList);
                    }
                }
            }
        }
    }
}
