/*
 * Shows the warp confirmation dialog once `warpScene` has been set elsewhere. setAlert closes the
 * map window, writes the prompt in the current language, sizes the before and after battery gauges
 * to match the main battery, and decides `_moveflag` by comparing the battery with `useBattery`.
 * The buttons then either start the warp on the object named "warpPoint" or restore the layout
 * with Initialize and reopen the map. GameOverClose only hides and resets, without reopening the
 * map.
 */
using UnityEngine;
using UnityEngine.UI;

public class warpCanvas : MonoBehaviour
{
    /// <summary>
    /// Static warp cost, read both here and by warp.moveScene, which deducts it.
    /// </summary>
    public static float useBattery = 40.0f;
    public Text warpText;
    public GameObject batteryObj;
    public Slider slider_batteryObj;
    public Slider slider_before;
    public Slider slider_before_origin;
    public GameObject slider_before_waku;
    public GameObject battery_after;
    public Slider slider_after;
    public Slider slider_after_origin;
    public GameObject slider_after_waku;
    public GameObject errorText;
    public GameObject yesbtn;
    public GameObject nobtn;
    public GameObject mapWindow;
    public GameObject arrowObj;

    public GameObject[] areaText;

    /// <summary>
    /// The yes button's x before any centring, so Initialize can put it back.
    /// </summary>
    private float yesbtn_posX;

    private bool _moveflag;
    /// <summary>
    /// Static destination scene name, read by both setAlert and warp.moveScene.
    /// </summary>
    public static string warpScene; // {"main2","main_a2","main_b2","main_d2",}
    // 初期化処理
    void Start()
    {
        if (SystemScript.language == LANGUAGE.jp)
            errorText.GetComponent<Text>().text = "バッテリーが足りません";
        else
            errorText.GetComponent<Text>().text = "short of the battery to do";
    }

    // 更新処理
    void Update()
    {
    }

    public void setAlert(){
        setSE.SE(30);
        // ワープアラートのセット
        mapWindow.GetComponent<mapui>().close3();
        // Any other scene name leaves whatever text the prompt already held.
        if (warpScene == "main2"){//拠点
            if (SystemScript.language == LANGUAGE.jp)
                warpText.text = "拠点 へ ワープしますか？";
            else
                warpText.text = "Do you teleport to \"Spaceship\" ?";
        }else if (warpScene == "main_a2"){//エリアA
            if (SystemScript.language == LANGUAGE.jp)
                warpText.text = "Aポイント へ ワープしますか？";
            else
                warpText.text = "Do you teleport to \"Point A\" ?";
        }else if (warpScene == "main_b2"){//エリアB
            if (SystemScript.language == LANGUAGE.jp)
                warpText.text = "Bポイント へ ワープしますか？";
            else
                warpText.text = "Do you teleport to \"Point B\" ?";            
        }else if (warpScene == "main_d2"){//エリアC
            if (SystemScript.language == LANGUAGE.jp)
                warpText.text = "Cポイント へ ワープしますか？";
            else
                warpText.text = "Do you teleport to \"Point C\" ?";
        }
        if (SystemScript.language == LANGUAGE.jp){
            yesbtn.transform.Find("Text").GetComponent<Text>().text = "はい";
            nobtn.transform.Find("Text").GetComponent<Text>().text = "いいえ";
        }else{
            yesbtn.transform.Find("Text").GetComponent<Text>().text = "Yes";
            nobtn.transform.Find("Text").GetComponent<Text>().text = "No";
        }
        
        // The dialog is activated before its button position is recorded and the gauges are laid
        // out.
        this.gameObject.SetActive(true);
        yesbtn_posX = yesbtn.transform.position.x;
        
        RectTransform sldbef_trans = slider_before_waku.GetComponent<RectTransform>();
        RectTransform waku = batteryObj.GetComponent<RectTransform>();
        Vector2 wakusize = waku.sizeDelta;
        // Both gauge frames copy the size of the main battery frame, and all four sliders copy the
        // main slider's size, so the bars line up.
        slider_after_waku.GetComponent<RectTransform>().sizeDelta = wakusize;
        sldbef_trans.sizeDelta = wakusize;
        
        // スライダーのセット
        slider_before.GetComponent<RectTransform>().sizeDelta = slider_batteryObj.GetComponent<RectTransform>().sizeDelta;
        slider_before_origin.GetComponent<RectTransform>().sizeDelta = slider_batteryObj.GetComponent<RectTransform>().sizeDelta;
        slider_after.GetComponent<RectTransform>().sizeDelta = slider_batteryObj.GetComponent<RectTransform>().sizeDelta;
        slider_after_origin.GetComponent<RectTransform>().sizeDelta = slider_batteryObj.GetComponent<RectTransform>().sizeDelta;


        // Fill fraction of the current battery. For example, 100 of 200 gives 0.5, and after the
        // 40 cost the after bar shows (100−40)/200 = 0.3.
        float before_size = (float)battery.Battery / (float)battery.maxbattery;
        // The test is strict, so a battery of exactly 40 counts as not enough.
        if (battery.Battery - useBattery > 0){//使用できる時
            _moveflag = true;
            slider_before.value = before_size;
            slider_after_origin.value = before_size;
            slider_after.value = (battery.Battery - useBattery) / battery.maxbattery;
        }else{//使用できない時
            _moveflag = false;
            slider_before.value = before_size;
            // The origin bar instead shows the shortfall: a battery of 30 with max 200 gives
            // (40−30)/200 = 0.05.
            slider_before_origin.value = (useBattery - battery.Battery) / battery.maxbattery;
            battery_after.SetActive(false);
            errorText.SetActive(true);
            nobtn.SetActive(false);
            if (SystemScript.language == LANGUAGE.en)
                yesbtn.transform.Find("Text").GetComponent<Text>().text = "OK";
            arrowObj.SetActive(false);
            // Centres the lone yes button on the dialog's x; Initialize moves it back to
            // `yesbtn_posX`.
            yesbtn.transform.position = new Vector2(transform.position.x,yesbtn.transform.position.y);
        }
    }

    // 初期化
    private void Initialize(){
        // Undoes every layout change made by the not-enough-battery branch of setAlert.
        battery_after.SetActive(true);
        errorText.SetActive(false);
        nobtn.SetActive(true);
        arrowObj.SetActive(true);
        yesbtn.transform.position = new Vector2(yesbtn_posX,yesbtn.transform.position.y);
    }

    // 閉じるボタンを押したときの処理
    public void closebtnTap(){
        this.gameObject.SetActive(false);
        Initialize();
        mapWindow.GetComponent<mapui>().open();
        setSE.SE(2);
    }

    // GameOverで閉じるとき
    public void GameOverClose(){
        this.gameObject.SetActive(false);
        Initialize();
    }

    public void yesbtnTap(){
        setSE.SE(0);
        this.gameObject.SetActive(false);
        // `_moveflag` comes from the most recent setAlert, so that call must come first.
        if (_moveflag)// バッテリー足りてはいる時
            GameObject.Find("warpPoint").GetComponent<warp>().setwarp();
        else{// 足りてない時
            Initialize();
            mapWindow.GetComponent<mapui>().open();
        }
    }

    public void nobtnTap(){
        this.gameObject.SetActive(false);
        Initialize();
        mapWindow.GetComponent<mapui>().open();
        setSE.SE(2);
    }
}
