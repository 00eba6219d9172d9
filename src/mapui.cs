/*
 * Button handlers for the big map window. The three close variants hide the window, the slider,
 * the zoom buttons, the warp objects and all four pop-ups, zero each pop-up's flag, and return the
 * camera to its small view: a position from map.X and map.Y, orthographicSize 0.5, slider 0 and
 * the minimap render texture. close also plays a sound and restores the move mode, and close2
 * differs by putting the camera in a small corner viewport instead of the full rect. The zoom
 * handlers set orthographicSize from the slider and pin the camera at a fixed point once it
 * reaches 6.44, the same threshold and point mappin uses.
 */
using UnityEngine;

public class mapui : MonoBehaviour {
    public GameObject btn;
    public UnityEngine.UI.Slider slider;
    public GameObject slider2;
    public GameObject mapwin;
    public GameObject tasu;
    public GameObject hiku;
    public GameObject cam;
    private GameObject buggy;
    public GameObject pop1;
    public GameObject pop2;
    public GameObject pop3;
    public GameObject pop4;
    public GameObject[] warpObjects;
    // Use this for initialization
    void Awake() {
        // Looked up once; close reads its buggy component, so an object named buggy must exist by
        // the time close is used.
        buggy = GameObject.Find("buggy");
    }

    void Start() {
        
    }

    void Update() {

    }

    public void close() {
        setSE.SE(2);
        // In 跨ぎ mode the buggy's mode is set to 2 and movemode is left alone; 停止 is kept as it is;
        // any other mode returns to 通常.
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            buggy.GetComponent<buggy>().mode = 2;
        }
        else if (move.movemode != (int)MOVEMODE.停止)
        {
            move.movemode = (int)MOVEMODE.通常;
        }
        btn.SetActive(false);
        mapwin.SetActive(false);
        slider2.SetActive(false);
        tasu.SetActive(false);
        hiku.SetActive(false);
        foreach (GameObject g in warpObjects)
        {
            g.SetActive(false);
        }
        pop1.SetActive(false);
        pop1.GetComponent<mappop>().flag = 0;
        pop2.SetActive(false);
        pop2.GetComponent<mappop>().flag = 0;
        pop3.SetActive(false);
        pop3.GetComponent<mappop>().flag = 0;
        pop4.SetActive(false);
        pop4.GetComponent<mappop>().flag = 0;
        // Camera x moves 0.0859375 per unit of map.X and y moves 0.0921875 per unit of map.Y;
        // map.X 128 with map.Y 0 gives (-1.35, 16.5, -5).
        cam.transform.position = new Vector3(-1.35f - 0.0859375f * (128 - map.X), 16.5f + 0.0921875f * (map.Y + 0), -5);
        cam.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        cam.GetComponent<Camera>().orthographicSize = 0.5f;
        slider.value = 0;
        cam.GetComponent<Camera>().targetTexture = Resources.Load<RenderTexture>("UI/Materials/minimap");
    }

    public void close2()
    {
        btn.SetActive(false);
        mapwin.SetActive(false);
        slider2.SetActive(false);
        tasu.SetActive(false);
        hiku.SetActive(false);
        foreach (GameObject g in warpObjects)
        {
            g.SetActive(false);
        }
        pop1.SetActive(false);
        pop1.GetComponent<mappop>().flag = 0;
        pop2.SetActive(false);
        pop2.GetComponent<mappop>().flag = 0;
        pop3.SetActive(false);
        pop3.GetComponent<mappop>().flag = 0;
        pop4.SetActive(false);
        pop4.GetComponent<mappop>().flag = 0;
        cam.transform.position = new Vector3(-1.35f - 0.0859375f * (128 - map.X), 16.5f + 0.0921875f * (map.Y + 0), -5);
        // Normalized viewport of about 16% of the width and height, ending near x 0.92 and y 0.94,
        // so the view sits toward the top-right.
        cam.GetComponent<Camera>().rect = new Rect(0.7556f, 0.77115f, 0.164f, 0.164f);
        cam.GetComponent<Camera>().orthographicSize = 0.5f;
        slider.value = 0;
        cam.GetComponent<Camera>().targetTexture = Resources.Load<RenderTexture>("UI/Materials/minimap");
    }

    public void close3()
    {
        btn.SetActive(false);
        mapwin.SetActive(false);
        slider2.SetActive(false);
        tasu.SetActive(false);
        hiku.SetActive(false);
        foreach (GameObject g in warpObjects)
        {
            g.SetActive(false);
        }
        pop1.SetActive(false);
        pop1.GetComponent<mappop>().flag = 0;
        pop2.SetActive(false);
        pop2.GetComponent<mappop>().flag = 0;
        pop3.SetActive(false);
        pop3.GetComponent<mappop>().flag = 0;
        pop4.SetActive(false);
        pop4.GetComponent<mappop>().flag = 0;
        cam.transform.position = new Vector3(-1.35f - 0.0859375f * (128 - map.X), 16.5f + 0.0921875f * (map.Y + 0), -5);
        cam.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        cam.GetComponent<Camera>().orthographicSize = 0.5f;
        slider.value = 0;
        cam.GetComponent<Camera>().targetTexture = Resources.Load<RenderTexture>("UI/Materials/minimap");
    }

    public void open() {
        cam.transform.parent.GetComponent<map>().activeMap();
    }

    public void mapzoom()
    {
        // Size grows by 0.22 per slider step from 0.5: slider 10 gives 2.7, and slider 30 gives
        // 7.1, which is past 6.44 and snaps the camera to (-6.85, 22.4, -5).
        cam.GetComponent<Camera>().orthographicSize = 0.5f + 0.22f * slider.value;
        if (cam.GetComponent<Camera>().orthographicSize >= 6.44f)
        {
            cam.transform.position = new Vector3(-6.85f, 22.4f, -5);
        }
    }

    public void maptasu()
    {
        setSE.SE(4);
        // Slider clamps its value to its own range, so at either end the step has no effect and
        // the size is recomputed unchanged.
        slider.value += 1;
        cam.GetComponent<Camera>().orthographicSize = 0.5f + 0.22f * slider.value;
        if (cam.GetComponent<Camera>().orthographicSize >= 6.44f)
        {
            cam.transform.position = new Vector3(-6.85f, 22.4f, -5);
        }
    }

    public void maphiku()
    {
        setSE.SE(4);
        slider.value -= 1;
        cam.GetComponent<Camera>().orthographicSize = 0.5f + 0.22f * slider.value;
        if (cam.GetComponent<Camera>().orthographicSize >= 6.44f)
        {
            cam.transform.position = new Vector3(-6.85f, 22.4f, -5);
        }
    }

}
