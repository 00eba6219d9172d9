/*
 * Slides a tab panel in and out. tab, tabclose or the mouse leaving the tab set a movement flag,
 * and Update moves the panel a fixed distance over six frames. The mode string moves from 隠す
 * through 動く to 出る and back; while it is 動く no new slide can start. Opening is blocked while any
 * of the nine listed windows is active.
 */
using UnityEngine;

public class weapontab : MonoBehaviour
{
    private bool tabflag1;
    private bool tabflag2;
    /// <summary>
    /// Frame counter shared by both slide directions; a finished slide resets it to 0.
    /// </summary>
    private int cun;
    private bool slide;
    private bool timeflag;
    public GameObject window1;
    public GameObject window2;
    public GameObject window3;
    public GameObject window4;
    public GameObject window6;
    public GameObject window7;
    public GameObject window8;
    public GameObject window9;
    public GameObject window10;
    /// <summary>
    /// 隠す and 出る are the rest states; 動く marks a slide in progress.
    /// </summary>
    private string mode = "隠す";

    // 初期化処理
    void Start()
    {

    }

    /// <summary>
    /// Starts the slide in whichever direction the resting state calls for; it does nothing
    /// mid-slide or while a window is open.
    /// </summary>
    public void tab(){
        if (!window1.activeSelf && !window2.activeSelf && !window3.activeSelf && !window4.activeSelf && !window6.activeSelf && !window7.activeSelf && !window8.activeSelf && !window9.activeSelf && !window10.activeSelf){
            if (mode == "隠す"){
                tabflag1 = true;
                mode = "動く";
            }
            if (mode == "出る"){
                tabflag2 = true;
                mode = "動く";
            }
        }
    }

    /// <summary>
    /// Only closes, and unlike tab it ignores whether windows are open.
    /// </summary>
    public void tabclose(){
        if (mode == "出る"){
            tabflag2 = true;
            mode = "動く";
        }
    }
    // 更新処理
    void Update()
    {
        if (tabflag1){
            // With `cun` at 0–4 each frame moves 0.4 (2.0 in total), then at 5 a final 0.3 makes
            // 2.3 in all. The opening slide plays sound 12 and the closing slide mirrors it
            // silently.
            if(cun == 5){
                setSE.SE(12);
                RectTransform myr = this.gameObject.GetComponent<RectTransform>();
                myr.position += new Vector3(0.3f,0,0);
                tabflag1 = false;
                cun = 0;
                mode = "出る";
            }else{
                RectTransform myr = this.gameObject.GetComponent<RectTransform>();
                myr.position += new Vector3(0.4f,0,0);
                cun ++;
            }
        }
        if (tabflag2){
            if(cun == 5){
                RectTransform myr = this.gameObject.GetComponent<RectTransform>();
                myr.position -= new Vector3(0.3f,0,0);
                tabflag2 = false;
                cun = 0;
                mode = "隠す";
            }else{
                RectTransform myr = this.gameObject.GetComponent<RectTransform>();
                myr.position -= new Vector3(0.4f,0,0);
                cun ++;
            }
        }
    }
    
    // ポインターが乗った時
    void OnMouseEnter(){
        // Hovering arms a mouse-out toggle that `cancel` disarms after 0.5 s.
        slide = true;
        Invoke("cancel",0.5f);
    }

    // ポインターから外れた時
    void OnMouseExit(){
        // Toggles only if the pointer left within 0.5 s of entering, and no more than once every
        // 0.5 s through `timeflag`.
        if (!window1.activeSelf && !window2.activeSelf && !window3.activeSelf && !window4.activeSelf && !window6.activeSelf && !window7.activeSelf && !window8.activeSelf && !window9.activeSelf && !window10.activeSelf && slide && !timeflag){
            timeflag = true;
            Invoke("time",0.5f);
            if (mode == "隠す"){
                tabflag1 = true;
                mode = "動く";
            }
            if (mode == "出る"){
                tabflag2 = true;
                mode = "動く";
            }
        }
    }

    private void cancel(){
        slide = false;
    }

    private void time(){
        timeflag = false;
    }
}
