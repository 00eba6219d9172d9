/*
 * Fills the status panel when enabled: battery, life and knife levels with gauge segments,
 * localized labels, death count and map completion percent. Update reformats mainstatus.time each
 * frame as hh:mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;

//メニュー画面ステータスパネルのスクリプト
public class menustatus : MonoBehaviour {

    //ゲージ
    public GameObject[] batteryGage;
    public GameObject[] lifeGage;
    public GameObject[] knifeGage;

    public Text batteryLvText;
    public Text lifeLvText;
    public Text knifeLvText;

    //プレイ時間
    public Text playtimeText;

    public Text deadcountText;

    //マップ完成率
    public Text mapcompText;

    public Text[] languageObjects;

    private void OnEnable()
    {
        //ゲージ表示
        if (mainstatus.MAXbattery == 12)
        {
            batteryLvText.text = "MAX";
        }
        else 
        {
            // Level is MAXbattery minus 5, so the base 6 shows LV1 and 12 shows MAX; 8 shows LV3.
            batteryLvText.text = "LV" + (mainstatus.MAXbattery - 5).ToString();
        }

        // Lights MAXbattery - 6 segments, e.g. two for 8; this code only activates segments.
        for (int i = 0; i < mainstatus.MAXbattery - 6; i++)
        {
            batteryGage[i].SetActive(true);
        }

        if (mainstatus.MAXHP == 12)
        {
            lifeLvText.text = "MAX";
        }
        else 
        {
            lifeLvText.text = "LV" + (mainstatus.MAXHP - 5).ToString();
        }

        for (int i = 0; i < mainstatus.MAXHP - 6; i++)
        {
            lifeGage[i].SetActive(true);
        }

        if(mainstatus.MAXKnife == 5)
        {
            knifeLvText.text = "MAX";
        }
        else
        {
            // Knife level is MAXKnife itself, with 5 shown as MAX.
            knifeLvText.text = "LV" + mainstatus.MAXKnife.ToString();
        }

        //ナイフは上限底打ち
        for (int i = 0; i != mainstatus.MAXKnife - 1; i++)
        {
            knifeGage[i].SetActive(true);
        }

        //言語
        if(SystemScript.language == LANGUAGE.jp)
        {
            languageObjects[0].text = "プレイ時間";
            languageObjects[1].text = "死んだ回数";
            deadcountText.text = mainstatus.Deadcount.ToString() + "回";
            languageObjects[2].text = "MAP完成率";
        }
        else
        {
            languageObjects[0].text = "Playing time";
            languageObjects[1].text = "Death Count";
            deadcountText.text = mainstatus.Deadcount.ToString();
            languageObjects[2].text = "MAP\ncompletion rate";
        }

        //マップ完成率
        mapcompText.text = map.mapcompletion().ToString() + "%";
    }

    void Start () {
		
	}
	
	//プレイ時間
	void Update () {
        // The cast yields whole seconds.
        ulong totalSeconds = (ulong)mainstatus.time;

        //時間
        int hour = (int)(totalSeconds / 3600);
        //分
        int min = (int)(totalSeconds % 3600) / 60;
        //秒
        int sec = (int)(totalSeconds % 60);

        string timeString = string.Empty;
        if (hour > 9)
        {
            timeString += (hour + ":");
        }
        else
        {
            timeString += ("0" + hour + ":");
        }
        if (min > 9)
        {
            timeString += (min + ":");
        }
        else
        {
            timeString += ("0" + min + ":");
        }
        if (sec > 9)
        {
            timeString += sec;
        }
        else
        {
            timeString += ("0" + sec);
        }
        playtimeText.text = timeString;
    }
}
