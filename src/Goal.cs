/*
 * Shows a goal-cleared banner that slides down into view and back up, and opens the goal terminal
 * on request. visibleAlert fills the banner from tanmatu.goalList and starts the slide. Update
 * moves the banner each frame according to _alertmode, and a timer starts the slide back.
 * visibleGoalList closes other windows and pulls the banner away before opening the terminal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour
{

    public GameObject alert;
    public GameObject window_tutorial;
    public GameObject window_tanmatu;
    public GameObject window_warpdialog;
    public GameObject window_message;
    public GameObject window_buggyalert;
    public GameObject window_drone;
    public GameObject window_reward;

    /// <summary>
    /// Banner state: 0 parked above, 1 sliding down, 2 resting until hideAlert, 3 sliding back up.
    /// </summary>
    int _alertmode = 0;
    /// <summary>
    /// Set when the terminal is opened, which makes a pending hideAlert do nothing.
    /// </summary>
    bool _alertBackFlag = false;
    /// <summary>
    /// Local y positions: the banner travels from 440 (hidden) down to 284 (shown).
    /// </summary>
    float _alertStartPos = 440;
    float _alertEndPos = 284;

    // Use this for initialization
    void Start()
    {
        if (SystemScript.language == LANGUAGE.jp)
        {
            alert.transform.Find("Text").GetComponent<Text>().text = "目標クリア！";
        }
        else
        {
            alert.transform.Find("Text").GetComponent<Text>().text = "Clear!";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_alertmode == 1)
        {
            Vector3 pos = alert.GetComponent<RectTransform>().localPosition;


            // The banner slows near its stop: 10 units per frame above 354, 8 between 304 and 354,
            // and 6 below 304. For example, from y 300 the next frame places it at 294.
            if (pos.y < _alertEndPos + 20f)
            {
                pos.y = pos.y - 6;
            }
            else if (pos.y < _alertEndPos + 70f)
            {
                pos.y = pos.y - 8;
            }
            else
            {
                pos.y = pos.y - 10;
            }


            // Overshoot is clamped to 284, and the 4 s hide timer is scheduled only on this
            // arrival frame.
            if (pos.y < _alertEndPos)
            {
                pos.y = _alertEndPos;
                _alertmode = 2;
                Invoke("hideAlert", 4f);
            }

            alert.GetComponent<RectTransform>().localPosition = pos;
        }
        else if (_alertmode == 3)
        {
            Vector3 pos = alert.GetComponent<RectTransform>().localPosition;


            // Sliding back uses the same thresholds with smaller steps of 4, 5 and 7, and stops at
            // 440.
            if (pos.y < _alertEndPos + 20f)
            {
                pos.y = pos.y + 4;
            }
            else if (pos.y < _alertEndPos + 70f)
            {
                pos.y = pos.y + 5;
            }
            else
            {
                pos.y = pos.y + 7;
            }


            if (pos.y > _alertStartPos)
            {
                pos.y = _alertStartPos;
                _alertmode = 0;
            }

            alert.GetComponent<RectTransform>().localPosition = pos;
        }
    }

    void hideAlert()
    {
        if (!_alertBackFlag)
        {
            _alertmode = 3;
        }
    }

    public void visibleAlert(int id)
    {
        setSE.SE(29);
        Text titletext = alert.transform.Find("title").GetComponent<Text>();
        Text titlehosoku = alert.transform.Find("hosoku").GetComponent<Text>();
        foreach (goaldata goal in tanmatu.goalList)
        {
            if (goal.id == id)
            {
                titletext.text = goal.title;
                string str = goal.hosoku;
                // Copies the hint up to the first '|' character, so "abc|def" gives "abc". With no
                // '|' the whole hint is used, and an empty hint leaves null. If several goals
                // share the id, the last one wins. If none matches, both texts keep their old
                // values but the banner still slides in.
                string hosokustr = null;
                for (int i = 0; i != str.Length; i++)
                {
                    string letter = str.Substring(i, 1);
                    if (letter.Contains("|"))
                    {
                        break;
                    }
                    else
                    {
                        hosokustr = hosokustr + letter;
                    }
                }
                titlehosoku.text = hosokustr;
            }
        }
        // Resetting the back flag lets this banner hide itself after its 4 s rest.
        _alertmode = 1;
        _alertBackFlag = false;
    }

    public void visibleGoalList()
    {
        // Outside the characterset scene, every open window is closed before the terminal opens.
        if (SceneManager.GetActiveScene().name != "characterset")
        {
            //開いたものをすべて閉じる。
            if (window_tutorial.activeSelf)
            {
                Debug.Log("閉じる：チュートリアル");
                window_tutorial.SetActive(false);
            }
            if (window_tanmatu.activeSelf)
            {
                Debug.Log("閉じる：端末");
                GameObject.Find("tanmatuWindow").GetComponent<tanmatu>().GameOverClose();
            }
            if (window_warpdialog.activeSelf)
            {
                Debug.Log("閉じる：ワープダイアログ");
                window_warpdialog.GetComponent<warpCanvas>().GameOverClose();
            }
            if (window_buggyalert.activeSelf)
            {
                Debug.Log("閉じる：バギーアラート");
                window_buggyalert.SetActive(false);
            }
            if (window_drone.activeSelf)
            {
                Debug.Log("閉じる：ドローン");
                window_drone.GetComponent<itemdrone>().closebtn();
            }
            if (window_reward.activeSelf)
            {
                Debug.Log("閉じる：報酬取得");
                window_reward.SetActive(false);
            }
            // The weapon tab is closed every time, so a weapontab object must exist in the scene.
            GameObject.Find("weapontab").GetComponent<weapontab>().tabclose();
            //ストーリーメッセージが表示されていない場合に端末を開く。
            if (!window_message.activeSelf)
            {
                // While a story message is showing, no terminal opens and the banner is left as it
                // is.
                _alertBackFlag = true;
                _alertmode = 3;
                tanmatu tanmatu = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
                tanmatu.rewardwindowflag = true;
                tanmatu.self();
            }
        }
        else
        {
            // In the characterset scene no windows are closed: the banner is pulled back and the
            // terminal opens directly.
            _alertBackFlag = true;
            _alertmode = 3;
            tanmatu tanmatu = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
            tanmatu.rewardwindowflag = true;
            tanmatu.self();
        }
    }
}
