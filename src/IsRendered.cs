/*
 * Starts a one-time story message the first time the main camera is about to render this object,
 * and the object's name selects the message. On that first main-camera render, OnWillRenderObject
 * sets _isRendered. Unless the matching story key is already saved as true, it then loads a
 * message list from MessageCanvas and passes it to SetStory. For two of the names, the list
 * depends on whether a given item is held in the current run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IsRendered : MonoBehaviour {

    private const string MAIN_CAMERA_TAG_NAME = "MainCamera";
    private bool _isRendered;
    void Start () {
        _isRendered = false;
    }

    void Update()
    {

    }

    void OnWillRenderObject()
    {
        // Unity calls this for each camera that renders the object, and only the camera tagged
        // MainCamera counts. The latch is set even when no story starts, so later renders never
        // check again.
        if (Camera.current.tag == MAIN_CAMERA_TAG_NAME && !_isRendered)
        {
            _isRendered = true;
            if(name == "background_front")
            {
                // background_front uses message list 13 while the firstIsekiArea key is not saved
                // as true.
                if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstIsekiArea), false))
                {
                    //初めて遺跡エリアに入った時
                    GameObject messagecanvas = GameObject.Find("MessageCanvas");
                    string[] msg = messagecanvas.GetComponent<MessageList>().getMessageList(13);
                    Message.skey = STORYKEY.firstIsekiArea;
                    messagecanvas.GetComponent<SetStory>().setMainStory(STORYKEY.firstIsekiArea, msg);
                }
            } else if (name == "iBMcol")
            {
                if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstLookiBM), false))
                {
                    // Holding item 20 with a positive in-run count switches the message from list
                    // 14 to list 15.
                    bool hasItem = false;
                    foreach (itemdata item in itemlist.item)
                    {
                        if (item.id == 20 && item.Istock > 0)
                        {
                            hasItem = true;
                            break;
                        }
                    }
                    GameObject messagecanvas = GameObject.Find("MessageCanvas");
                    string[] msg = messagecanvas.GetComponent<MessageList>().getMessageList(14);
                    if (hasItem)
                    {
                        msg = messagecanvas.GetComponent<MessageList>().getMessageList(15);
                    }
                    // Message.skey is set before setMainStory, so both hold the same story key
                    // when the story starts.
                    Message.skey = STORYKEY.firstLookiBM;
                    messagecanvas.GetComponent<SetStory>().setMainStory(STORYKEY.firstLookiBM, msg);
                }
            } else if (name == "noppo")
            {
                if (!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.firstNoppoDamage), false))
                {
                    // noppo repeats this with item 19, choosing list 17 over list 16.
                    bool hasItem = false;
                    foreach (itemdata item in itemlist.item)
                    {
                        if (item.id == 19 && item.Istock > 0)
                        {
                            hasItem = true;
                            break;
                        }
                    }
                    GameObject messagecanvas = GameObject.Find("MessageCanvas");
                    string[] msg = messagecanvas.GetComponent<MessageList>().getMessageList(16);
                    if (hasItem)
                    {
                        msg = messagecanvas.GetComponent<MessageList>().getMessageList(17);
                    }
                    Message.skey = STORYKEY.firstNoppoDamage;
                    messagecanvas.GetComponent<SetStory>().setMainStory(STORYKEY.firstNoppoDamage, msg);
                }
            }
        }
    }
}
