/*
 * Pop-up panel that places or removes map pins. The static lists pin and pinpos are shared by
 * every instance and kept index-aligned, so entry i of each is the same pin. act either deletes
 * the first pin within range of the clicked map position, or refreshes the counter label and
 * remembers the click, arming the panel after one second. pin1 to pin3 then add a pin of the
 * matching prefab while fewer than maxpin non-pin4 pins exist; otherwise they show the limit
 * message in t2 for one second. Every change ends in Save, which writes names, world positions and
 * map positions in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class mappop : MonoBehaviour {
    //ピンの場所を各フィールド単位で保管するリスト
    public static List<GameObject> pin =  new List<GameObject>();
    //ピンの場所を保管するリスト
    public static List<Vector2> pinpos = new List<Vector2> ();
    public GameObject ui1;
    public GameObject ui2;
    public GameObject ui3;
    /// <summary>
    /// flag 0 means idle. set moves it to 1, after which the next left-button release closes the
    /// panel and restores ui1 to ui3.
    /// </summary>
    [System.NonSerialized]
    public int flag;
    private Vector3 pos1;
    private Vector3 pos2;
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public Text t1;
    public GameObject t2;

    //配置可能数
    private int maxpin = 10;

    //配置位置の判定距離
    public float range = 0.5f;

    // Use this for initialization
    void Start() {
        if(SystemScript.language == LANGUAGE.jp) {
            t2.GetComponent<Text>().text = "ピンの上限を超えています";
        } else {
            t2.GetComponent<Text>().text = "It exceeds the upper limit of the pin";
        }
    }

    // Update is called once per frame
    void Update() {
        if (flag == 1)
        {
            if (Input.GetMouseButtonUp(0))
            {
                this.gameObject.SetActive(false);
                ui1.SetActive(true);
                ui2.SetActive(true);
                ui3.SetActive(true);
                flag = 0;
            }
        }
    }

    public void act(Vector3 worldpos,Vector2 mappos)
    {
        // The match test is a square of half-width range around mappos with strict bounds. With
        // range 0.5 and mappos (10, 10), a pin at (10.4, 9.7) is removed but one at (10.5, 10) is
        // not. Only the first match is removed, and returning right after RemoveAt means no later
        // index is visited.
        for (int i = 0; i < pinpos.Count; i++)
        {
            if (mappos.x + range > pinpos[i].x) {
                if (mappos.x - range  < pinpos[i].x) {
                    if (mappos.y + range > pinpos[i].y) {
                        if (mappos.y - range < pinpos[i].y) {
                            Destroy(pin[i]);
                            pin.RemoveAt(i);
                            pinpos.RemoveAt(i);
                            ui1.SetActive(true);
                            ui2.SetActive(true);
                            ui3.SetActive(true);
                            this.gameObject.SetActive(false);
                            Save();
                            return;
                        }
                    }
                }
            }
        }

        // The counter label leaves out pin4 entries, and shows "Pin 00" with none.
        // Values under 10 are zero-padded, so 3 shows "Pin 03/ 10".
        {
            string t1str = string.Empty;
            int t1pinnum = pin.Count;
            foreach (GameObject p in pin) {
                if(p.gameObject.name == "pin4") {
                    t1pinnum--;
                }
            }
            if(t1pinnum < 10) {
                t1str = "0" + t1pinnum.ToString();
            } else {
                t1str = t1pinnum.ToString();
            }
            t1.text = "Pin " + t1str + "/ " + maxpin.ToString();
        }
        // The pin will be spawned one unit lower in z than the clicked world point.
        worldpos -= new Vector3(0, 0, 1);
        // flag is cleared now and set to 1 only by the invoke one second later, so a release
        // within that second, such as the end of the hold that opened the panel, does not close
        // it.
        flag = 0;
        pos1 = worldpos;
        pos2 = mappos;
        Invoke("set", 1);
    }

    void set()
    {
        flag = 1;
    }

    public void pin1()
    {
        setSE.SE(30);
        // pin4 entries are not counted toward maxpin: with 12 pins, 3 of them pin4, the count is 9
        // < 10, so a pin is added.
        int pinnum = pin.Count;
        foreach(GameObject p in pin) {
            if(p.gameObject.name == "pin4") {
                pinnum--;
            }
        }
        if (pinnum < maxpin) {
            GameObject obj = Instantiate(p1, pos1, Quaternion.identity);
            obj.name = p1.gameObject.name;
            this.gameObject.SetActive(false);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            // The pin is added to both lists together so their indices stay aligned.
            pin.Add(obj);
            pinpos.Add(pos2);
            Save();
        } else {
            this.gameObject.SetActive(false);
            t2.SetActive(true);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            // delt2 hides the limit message one second later.
            Invoke("delt2", 1);
        }
    }

    public void pin2()
    {
        setSE.SE(30);
        int pinnum = pin.Count;
        foreach (GameObject p in pin) {
            if (p.gameObject.name == "pin4") {
                pinnum--;
            }
        }
        if (pinnum < maxpin) {
            GameObject obj = Instantiate(p2, pos1, Quaternion.identity);
            obj.name = p2.gameObject.name;
            this.gameObject.SetActive(false);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            pin.Add(obj);
            pinpos.Add(pos2);
            Save();
        } else {
            t2.SetActive(true);
            this.gameObject.SetActive(false);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            Invoke("delt2", 1);
        }
    }

    public void pin3()
    {
        setSE.SE(30);
        int pinnum = pin.Count;
        foreach (GameObject p in pin) {
            if (p.gameObject.name == "pin4") {
                pinnum--;
            }
        }
        if (pinnum < maxpin) {
            GameObject obj = Instantiate(p3, pos1, Quaternion.identity);
            obj.name = p3.gameObject.name;
            this.gameObject.SetActive(false);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            pin.Add(obj);
            pinpos.Add(pos2);
            Save();
        } else {
            this.gameObject.SetActive(false);
            t2.SetActive(true);
            ui1.SetActive(true);
            ui2.SetActive(true);
            ui3.SetActive(true);
            flag = 0;
            Invoke("delt2", 1);
        }
    }

    /// <summary>
    /// Adds a pin without the maxpin check and without closing the panel, and stores pp2 halved in
    /// pinpos, the list that act compares clicks against.
    /// </summary>
    public void pin4(Vector3 pp1, Vector2 pp2)
    {
        GameObject obj = Instantiate(p4, pp1, Quaternion.identity);
        obj.name = p4.gameObject.name;
        pin.Add(obj);
        pinpos.Add(pp2 / 2);
        Save();
    }

    void delt2()
    {
        t2.SetActive(false);
    }

    //ピン配置情報の保存
    public void Save()
    {
        //pinの名前を保管するリスト
        List<string> pin2 = new List<string>();
        //pinのワールド座標を保管するリスト
        List<Vector2> pinpos2 = new List<Vector2>();
        foreach (GameObject n in pin) {
            pin2.Add(n.gameObject.name);
            // transform.position is converted to Vector2 here, which drops z.
            pinpos2.Add(n.transform.position);
        }
        //ピンの名前をセーブデータとして保管
        SaveData.SetList(KeyHelper.getKey(KEY.mappinname), pin2);
        //各ピンのワールド座標をセーブデータとして保管
        SaveData.SetList(KeyHelper.getKey(KEY.mappinpos), pinpos2);
        //各ピンのマップ上座標をセーブデータとして保管
        SaveData.SetList(KeyHelper.getKey(KEY.mappinpos2), pinpos);

        SaveData.Save();
    }
}
