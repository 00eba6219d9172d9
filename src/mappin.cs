/*
 * Drives the big map view from the camera this component sits on. Holding the left button over the
 * object named mapback, inside the mapwaku rectangle, while bigmapwin is open and map.mapmode is
 * 0, counts frames in cun. Frame 1 spawns a wait effect, and frame 30 opens one of four pop-up
 * panels chosen by screen quadrant, passing the click's world point and hit.textureCoord times 64
 * to mappop.act. Holding the right button pans the camera, which is kept inside the mapRect sprite
 * bounds while zoomed in. The warp button handlers set warpCanvas.warpScene and raise the warp
 * alert only when it names a scene other than the active one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mappin : MonoBehaviour {

    public GameObject Prefab;     //生成するプレハブ

    private Vector3 clickPosition;  // クリックした位置
    /// <summary>
    /// Only the z of screenPoint is used: it sets the depth of the cursor conversion during the
    /// right-drag pan.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// World offset from the cursor to the camera, taken on right-button press, so the drag keeps
    /// that distance instead of jumping the camera centre onto the cursor.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Fixed camera position used at full zoom-out and when the map cannot be clamped; mapui snaps
    /// to the same point at the same zoom threshold.
    /// </summary>
    private Vector3 initpos;

    private GameObject mapback;

    public Camera cam; //カメラ

    /// <summary>
    /// Frames the left button has been held on the map: 1 spawns the wait effect and 30 opens a
    /// pop-up.
    /// </summary>
    private int cun;
    /// <summary>
    /// Arms the hold. It is cleared after a pop-up opens or the hold leaves the map, and re-armed
    /// only by pressing or releasing the left button, so one hold opens at most one pop-up.
    /// </summary>
    private bool flag;

    public GameObject pop1;
    public GameObject pop2;
    public GameObject pop3;
    public GameObject pop4;
    public Slider slider;

    public GameObject ui1;
    public GameObject ui2;
    public GameObject ui3;

    public GameObject bigmapwin;

    public GameObject waitef;

    public GameObject warpWindow;

    public GameObject mapwaku;

    private float magnification;
    private int quadrant;
    /// <summary>
    /// Recomputed on each held frame; it is true only when this frame's raycast hits the object
    /// named mapback.
    /// </summary>
    private bool mapflag;

    // Use this for initialization
    void Start()
    {
        initpos = new Vector3(-6.85f, 22.4f, -5f);
        // Found once here, and the pan clamp reads its SpriteRenderer bounds, so an object named
        // mapRect must exist at start.
        mapback = GameObject.Find("mapRect");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) //タッチしたとき
        {
            // Pressing restarts the count and re-arms the hold.
            cun = 0;
            flag = true;
        }
        if (Input.GetMouseButtonDown(1))  // 右クリックしたなら
        {
            screenPoint = Camera.main.ScreenToWorldPoint(transform.position);
            offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
        if (Input.GetMouseButtonUp(0))//タッチを離したとき
        {
            // Releasing removes the wait effect, so an unfinished hold leaves nothing behind.
            cun = 0;
            Destroy(GameObject.Find("wait"));
            flag = true;
        }

        if (Input.GetMouseButton(0))  //もし左クリックしたなら
        {
            mapflag = false;

            Ray hray = this.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hitinfo = new RaycastHit();
            hray = gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(hray.origin, hray.direction, out hitinfo, float.PositiveInfinity))
            {
                if (hitinfo.collider.gameObject.name == "mapback")
                {//もし二つのオブジェクトの名前が等しければ
                    mapflag = true;
                }
            }

            if (mapflag)
            {
                // The hold counts only when all three are true: the window is open, the cursor is
                // inside mapwaku's rect as seen by Camera.main, and the hold is still armed.
                if (bigmapwin.activeSelf && RectTransformUtility.RectangleContainsScreenPoint(mapwaku.GetComponent<RectTransform>(), Input.mousePosition, Camera.main) && flag)
                {
                    if (map.mapmode == 0)
                    {
                        cun++;
                        if (cun == 1)
                        {
                            // Spawned once, on the first counted frame, at the cursor's world
                            // point through this camera; the name wait lets every reset path find
                            // and Destroy it through GameObject.Find.
                            GameObject flash = Instantiate(waitef, gameObject.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), waitef.transform.rotation);  //エフェクト生成
                            flash.transform.position += new Vector3(0, 0, 10f);
                            // The scale grows with the slider: at 10 it adds 0.5 to x and y, and
                            // at 0 it adds 0.5 - 0.8 = -0.3, so the effect shrinks.
                            flash.transform.localScale += new Vector3((0.5f + (slider.value - 10) * 0.08f), (0.5f + (slider.value - 10) * 0.08f), 1);
                            flash.name = "wait";
                        }

                        // The hold completes at 30 counted frames; the count is per frame, so the
                        // delay depends on frame rate.
                        if (cun == 30)
                        {
                            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                            RaycastHit hit;
                            //rayとして生成したXY平面に壁がぶつかっているかを確認
                            if (Physics.Raycast(ray, out hit, 100))
                            {
                            }
                            clickPosition = Input.mousePosition; //クリック位置からポップアップ位置を呼び出す
                            clickPosition.z = 10f;
                            // The quadrant comes from Input.mousePosition, whose y origin is the
                            // bottom: 1 is lower left, 2 lower right, 3 upper right and 4 upper
                            // left. On a 1920x1080 screen a click at (500, 800) has x below 960
                            // and y not below 540, which gives 4. Screen.width / 2 is integer
                            // division.
                            if (Screen.width / 2 > clickPosition.x)
                            {
                                if (Screen.height / 2 > clickPosition.y)
                                {
                                    quadrant = 1;
                                }
                                else
                                {
                                    quadrant = 4;
                                }
                            }
                            else
                            {
                                if (Screen.height / 2 > clickPosition.y)
                                {
                                    quadrant = 2;
                                }
                                else
                                {
                                    quadrant = 3;
                                }
                            }
                            // Each branch hides the other three pop-ups and ui1 to ui3, places its
                            // own pop-up at the click's world point plus a slider-dependent
                            // offset, shows it and then calls act. act may hide the pop-up again
                            // at once when the click removes an existing pin, so showing it must
                            // come first.
                            if (quadrant == 1)
                            {
                                pop2.SetActive(false);
                                pop3.SetActive(false);
                                pop4.SetActive(false);
                                pop1.transform.position = cam.ScreenToWorldPoint(clickPosition);
                                magnification = slider.value;
                                // With magnification 0 the offset is (0.26, 0.15); at 10 it is
                                // (1.43, 0.825).
                                pop1.transform.position += new Vector3(0.26f + 0.117f * magnification, 0.15f + 0.0675f * magnification, 0);
                                pop1.SetActive(true);
                                ui1.SetActive(false);
                                ui2.SetActive(false);
                                ui3.SetActive(false);
                                pop1.GetComponent<mappop>().act(cam.ScreenToWorldPoint(clickPosition), hit.textureCoord * 64);
                            }
                            if (quadrant == 2)
                            {
                                pop1.SetActive(false);
                                pop3.SetActive(false);
                                pop4.SetActive(false);
                                pop2.transform.position = cam.ScreenToWorldPoint(clickPosition);
                                magnification = slider.value;
                                // The x term mixes magnification with its distance from 10: at 10
                                // it gives -2.5 + 1.17 = -1.33, and at 0 it gives -2.5 + 0.117 *
                                // 19.2, about -0.25.
                                pop2.transform.position += new Vector3(-2.5f + 0.117f * (magnification + (10 - magnification) * 1.92f), 0.15f + 0.0675f * magnification, 0);
                                pop2.SetActive(true);
                                ui1.SetActive(false);
                                ui2.SetActive(false);
                                ui3.SetActive(false);
                                pop2.GetComponent<mappop>().act(cam.ScreenToWorldPoint(clickPosition), hit.textureCoord * 64);
                            }
                            if (quadrant == 3)
                            {
                                pop1.SetActive(false);
                                pop2.SetActive(false);
                                pop4.SetActive(false);
                                pop3.transform.position = cam.ScreenToWorldPoint(clickPosition);
                                magnification = slider.value;
                                pop3.transform.position += new Vector3(-2.5f + 0.117f * (magnification + (10 - magnification) * 1.93f), -1.6f + 0.0675f * (magnification + (10 - magnification) * 2.12f), 0);
                                pop3.SetActive(true);
                                ui1.SetActive(false);
                                ui2.SetActive(false);
                                ui3.SetActive(false);
                                pop3.GetComponent<mappop>().act(cam.ScreenToWorldPoint(clickPosition), hit.textureCoord * 64);
                            }
                            if (quadrant == 4)
                            {
                                pop1.SetActive(false);
                                pop2.SetActive(false);
                                pop3.SetActive(false);
                                pop4.transform.position = cam.ScreenToWorldPoint(clickPosition);
                                magnification = slider.value;
                                pop4.transform.position += new Vector3(0.23f + 0.117f * (magnification + (10 - magnification) * 0.02f), -1.6f + 0.0675f * (magnification + (10 - magnification) * 2.12f), 0);
                                pop4.SetActive(true);
                                ui1.SetActive(false);
                                ui2.SetActive(false);
                                ui3.SetActive(false);
                                pop4.GetComponent<mappop>().act(cam.ScreenToWorldPoint(clickPosition), hit.textureCoord * 64);
                            }
                            // The hold is spent: the effect is removed, the count is reset and
                            // flag stays cleared until the next press or release.
                            Destroy(GameObject.Find("wait"));
                            cun = 0;
                            flag = false;
                        }
                    }
                }
            }
            else
            {
                // Held but off mapback: the effect is removed and the hold disarmed, so sliding
                // back onto the map does not resume counting.
                Destroy(GameObject.Find("wait"));
                cun = 0;
                flag = false;
            }
        }
        else
        {
            // While the left button is up, any leftover wait effect is removed on each frame.
            Destroy(GameObject.Find("wait"));
        }

        if (Input.GetMouseButton(1) && bigmapwin.activeSelf) // 右クリック&ドロップ
        {
            // A right drag cancels any left hold in progress.
            Destroy(GameObject.Find("wait"));
            cun = 0;
            flag = false;
            // Below 6.44, the same orthographicSize threshold mapui uses to snap, the camera pans;
            // at or above it, the camera stays at initpos.
            if (GetComponent<Camera>().orthographicSize < 6.44f)
            {
                Vector3 cursorScreenPos
                    = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                Vector3 touchpos = Camera.main.ScreenToWorldPoint(cursorScreenPos) + offset;

                // Visible world width and height, taken from the screen corners converted through
                // this camera.
                float x = getScreenTopRight().x - getScreenBottomLeft().x;
                float y = getScreenTopRight().y - getScreenBottomLeft().y;

                // Rect of the mapRect sprite's world bounds, built from its centre minus half its
                // size.
                Rect r = new Rect((mapback.transform.position.x
                           - mapback.GetComponent<SpriteRenderer>().bounds.size.x / 2)
                          , (mapback.transform.position.y
                           - mapback.GetComponent<SpriteRenderer>().bounds.size.y / 2)
                          , mapback.GetComponent<SpriteRenderer>().bounds.size.x
                          , mapback.GetComponent<SpriteRenderer>().bounds.size.y);
                // The camera centre is kept a quarter of the visible width inside each sprite
                // edge. With view width 4, r.x 0 and r.width 10, x is held to 1..9. If both edges
                // are crossed at once, the whole position falls back to initpos, not only x.
                if (touchpos.x - x / 4f <= r.x && touchpos.x + x / 4f >= r.x + r.width)
                {
                    touchpos = initpos;
                }
                else
                {
                    if (touchpos.x - x / 4f <= r.x)
                    {
                        touchpos.x = r.x + x / 4f;
                    }
                    if (touchpos.x + x / 4f >= r.x + r.width)
                    {
                        touchpos.x = r.x + r.width - x / 4f;
                    }
                }
                // The same clamp is applied to y, using a quarter of the visible height; falling
                // back to initpos here also discards the x that was just clamped.
                if (touchpos.y + y / 4f >= r.y + r.height && touchpos.y - y / 4f <= r.y)
                {
                    touchpos = initpos;
                }
                else
                {
                    if (touchpos.y + y / 4f >= r.y + r.height)
                    {
                        touchpos.y = r.y + r.height - y / 4f;
                    }
                    if (touchpos.y - y / 4f <= r.y)
                    {
                        touchpos.y = r.y + y / 4f;
                    }
                }
                transform.position = touchpos;
            }
            else
            {
                transform.position = initpos;
            }
        }
    }



    /// <summary>
    /// World point of the screen's bottom-left corner through this camera, cast to Vector2 so z is
    /// dropped; getScreenTopRight does the same for the top-right corner.
    /// </summary>
    Vector2 getScreenBottomLeft()
    {
        Vector2 bottomLeft = (Vector2)GetComponent<Camera>().ScreenToWorldPoint(Vector2.zero);//画面左下のワールド座標を取得し、オフセット
        return bottomLeft;
    }
    Vector2 getScreenTopRight()
    {
        Vector2 rightTop = (Vector2)GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));//画面右上のワールド座標を取得し、オフセット
        return rightTop;
    }

    /// <summary>
    /// Called while the zoom slider is dragged, through mapsliderevent.OnMouseDrag, so a drag that
    /// began over the map does not complete a hold; flag is left unchanged.
    /// </summary>
    public void Slider()
    {
        Destroy(GameObject.Find("wait"));
        cun = 0;
    }

    /// <summary>
    /// Each warp handler writes the static warpCanvas.warpScene even when it equals the current
    /// scene; the alert on warpWindow is raised only for a different scene.
    /// </summary>
    public void warpKyotenBtn() {
        Debug.Log("拠点");
        warpCanvas.warpScene = "main2";
        if (SceneManager.GetActiveScene().name != warpCanvas.warpScene) {
            warpWindow.GetComponent<warpCanvas>().setAlert();
        }
    }

    public void warpApointBtn() {
        Debug.Log("Aポイント");
        warpCanvas.warpScene = "main_a2";
        if (SceneManager.GetActiveScene().name != warpCanvas.warpScene) {
            warpWindow.GetComponent<warpCanvas>().setAlert();
        }
    }

    public void warpBpointBtn() {
        Debug.Log("Bポイント");
        warpCanvas.warpScene = "main_b2";
        if (SceneManager.GetActiveScene().name != warpCanvas.warpScene) {
            warpWindow.GetComponent<warpCanvas>().setAlert();
        }
    }

    public void warpCpointBtn() {
        Debug.Log("Cポイント");
        warpCanvas.warpScene = "main_d2";
        if (SceneManager.GetActiveScene().name != warpCanvas.warpScene) {
            warpWindow.GetComponent<warpCanvas>().setAlert();
        }
    }
}
