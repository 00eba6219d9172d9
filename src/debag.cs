/*
 * Runs an in-game debug panel that edits save data and static game state, and often reloads a
 * scene so the changes take effect. OpenBtn changes the movement or buggy mode and then calls
 * show. show fills the dropdowns and level fields from SaveData and switches each map toggle on
 * only when all of its route points are already saved. CloseBtn and the scene buttons put the mode
 * back. The point_ arrays are shared by show, mapcompletion (which turns switched-on routes into
 * the percentage that Update displays) and MapPointSetBtn (which paints those points and merges
 * them into the saved list). Handlers that write keys and then load a scene call SaveData.Save
 * before the load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// State shared across calls lives in mapcomp, itemIDList and the point_ arrays, and show fills all
/// of them. ItemAddBtn, mapcompletion and MapPointSetBtn read that state, so show must have run
/// before they are called. OpenBtn ensures this by calling show whenever it opens the window.
/// </summary>
public class debag : MonoBehaviour {

    int text;
    /// <summary>
    /// Holds the percentage that Update shows. show copies it from mainstatus.mapcomp. MapToggle
    /// and MapPointResetBtn overwrite it with the estimate that mapcompletion derives from the
    /// toggles. That estimate only changes the label and is not written back to mainstatus.
    /// </summary>
    int mapcomp;
    /// <summary>
    /// Each point_ array lists one route's map cells as "x,y" strings. show compares them as whole
    /// strings, and MapPointSetBtn splits them on the comma and parses both halves as ints. They
    /// are assigned in show, so they stay null until the panel first opens. Neighbouring routes
    /// share cells: point_a1 ends with "70,68", which point_a2 begins with, and point_a7 starts at
    /// "69,67", which is inside point_a1. So one cell can belong to several toggles.
    /// </summary>
    private string[] point_a1;
    private string[] point_a2;
    private string[] point_a3;
    private string[] point_a4;
    private string[] point_a5;
    private string[] point_a6;
    private string[] point_a7;
    private string[] point_a8;
    private string[] point_a9;
    private string[] point_a_cave;
    private string[] point_b1;
    private string[] point_b2;
    private string[] point_b3;
    private string[] point_b4;
    private string[] point_b5;
    private string[] point_b6;
    private string[] point_b7;
    private string[] point_c1;
    private string[] point_c2;
    private string[] point_c3;
    private string[] point_c4;
    private string[] point_c5;
    private string[] point_c6;
    private string[] point_d1;
    private string[] point_d2;
    private string[] point_d3;
    private string[] point_d4;
    private string[] point_d5;
    private string[] point_d6;
    private string[] point_d7;
    private string[] point_d8;
    private string[] point_d9;
    private string[] point_d10;
    private string[] point_d_cave;

    //---------Debug制御-------------
    [SerializeField]
    public GameObject DebugWindow;
    /// <summary>
    /// Debug1 and Debug2 are the two pages that nextPageBtn switches between. DebugWindow is the
    /// whole panel, shown by OpenBtn and hidden by CloseBtn.
    /// </summary>
    [SerializeField]
    public GameObject Debug1;
    [SerializeField]
    public GameObject Debug2;
    //---------------------

    //----------アイテム---------------

    [SerializeField]
    public Dropdown drop_itemlist;
    /// <summary>
    /// Parallel to drop_itemlist's options: the option at index k has item ID itemIDList[k]. The
    /// IDs are not the indices; for example, index 16 holds ID 17 and index 18 holds ID 20. Any
    /// reordering of options must move both Add calls together.
    /// </summary>
    private List<int> itemIDList;
    [SerializeField]
    public InputField field_itemnum;
    //----------TransPos----------
    [SerializeField]
    public Dropdown drop_scenelist;
    /// <summary>
    /// OnValueChanged makes these two buttons interactable or not for the selected scene.
    /// SceneSetLeftBtn and SceneSetRightBtn do the actual loading.
    /// </summary>
    [SerializeField]
    public Button sceneLeftBtn;
    [SerializeField]
    public Button sceneRightBtn;

    //----------Parameter----------
    [SerializeField]
    public InputField field_batterylevel;
    /// <summary>
    /// Shows the life level minus 5, the same offset as field_batterylevel. field_knifelevel shows
    /// its level with no offset.
    /// </summary>
    [SerializeField]
    public InputField field_lifelevel;
    [SerializeField]
    public InputField field_knifelevel;

    //----------Map----------
    [SerializeField]
    public Text mapcompText;
    /// <summary>
    /// Toggles are matched to routes by GameObject name: "a1" to "a9", "acave", "b1" to "b7", "c1"
    /// to "c6", "d1" to "d10" and "dcave". A toggle whose name matches none of these is switched on
    /// by show and ignored by mapcompletion and MapPointSetBtn.
    /// </summary>
    [SerializeField]
    public Toggle[] mapToggles;


    /// <summary>
    /// Holds the same scene names as drop_scenelist, minus title and opening. BuggyPosSetBtn stores
    /// the text of the chosen option.
    /// </summary>
    [SerializeField]
    public Dropdown drop_buggyscenelist;
    //-----------------------------

    GameObject _buggy;

    /// <summary>
    /// Looks up the buggy object once, by name. OpenBtn, CloseBtn and the scene and reset buttons
    /// call GetComponent&lt;buggy&gt;() on it. GameObject.Find skips inactive objects and returns
    /// null when nothing matches, so an active object named buggy with that component must exist
    /// when Awake runs.
    /// </summary>
    void Awake()
    {
        _buggy = GameObject.Find("buggy");
    }
    /// <summary>
    /// Rebuilds the whole panel from current data on each open: the item, scene and buggy
    /// dropdowns, the three level fields and the map toggles. It also assigns the point_ arrays
    /// that mapcompletion and MapPointSetBtn rely on. Each dropdown is cleared before options are
    /// added, so repeated calls do not pile up entries, and each selection goes back to index 0.
    /// </summary>
    public void show()
    {
        //現在の踏破率
        mapcomp = mainstatus.mapcomp;

        //所持アイテムリスト
        drop_itemlist.ClearOptions();
        // itemIDList is recreated together with the option names, so the two lists stay
        // index-aligned for ItemAddBtn, which reads itemIDList[drop_itemlist.value].
        itemIDList = new List<int>();
        List<string> options = new List<string>();
        itemIDList.Add(0);
        options.Add("バッテリーパック大");
        itemIDList.Add(1);
        options.Add("バッテリーパック中");
        itemIDList.Add(2);
        options.Add("バッテリーパック小");
        itemIDList.Add(3);
        options.Add("エナジーストーン大");
        itemIDList.Add(4);
        options.Add("エナジーストーン中");
        itemIDList.Add(5);
        options.Add("エナジーストーン小");
        itemIDList.Add(6);
        options.Add("星草");
        itemIDList.Add(7);
        options.Add("鉱石");
        itemIDList.Add(8);
        options.Add("宇宙食");
        itemIDList.Add(9);
        options.Add("繊維");
        itemIDList.Add(10);
        options.Add("遺体");
        itemIDList.Add(11);
        options.Add("青のゼリー");
        itemIDList.Add(12);
        options.Add("赤のゼリー");
        itemIDList.Add(13);
        options.Add("青の液体");
        itemIDList.Add(14);
        options.Add("赤の液体");
        itemIDList.Add(15);
        options.Add("エネルギー銃");
        itemIDList.Add(17);
        options.Add("石");
        itemIDList.Add(18);
        options.Add("アイテムレーダー");
        // ID 20 is added before ID 19, and IDs 16 and 21 are absent. The dropdown index therefore
        // cannot stand in for an item ID.
        itemIDList.Add(20);
        options.Add("キールの記録");
        itemIDList.Add(19);
        options.Add("デニスの記録");
        itemIDList.Add(22);
        options.Add("ドローン");


        drop_itemlist.AddOptions(options);
        // The selection and quantity go back to the first item and 1 each time the panel opens.
        drop_itemlist.value = 0;
        field_itemnum.text = "1";

        //シーン移動
        drop_scenelist.ClearOptions();
        // Each option's text is the exact name passed to SceneManager.LoadScene and compared in
        // OnValueChanged and the SceneSet buttons. It must match a scene name that can be loaded.
        List<string> scene_options = new List<string>();
        scene_options.Add("title");
        scene_options.Add("opening");
        scene_options.Add("main2");
        scene_options.Add("main_a1");
        scene_options.Add("main_a2");
        scene_options.Add("main_a3");
        scene_options.Add("main_a4");
        scene_options.Add("main_a5");
        scene_options.Add("main_a6");
        scene_options.Add("main_a7");
        scene_options.Add("main_a8");
        scene_options.Add("main_a9");
        scene_options.Add("main_a_cave");
        scene_options.Add("main_b1");
        scene_options.Add("main_b2");
        scene_options.Add("main_b3");
        scene_options.Add("main_b4");
        scene_options.Add("main_b5");
        scene_options.Add("main_b6");
        scene_options.Add("main_b7");
        scene_options.Add("main_c1");
        scene_options.Add("main_c2");
        scene_options.Add("main_c3");
        scene_options.Add("main_c4");
        scene_options.Add("main_c5");
        scene_options.Add("main_c6");
        scene_options.Add("main_d1");
        scene_options.Add("main_d2");
        scene_options.Add("main_d3");
        scene_options.Add("main_d4");
        scene_options.Add("main_d5");
        scene_options.Add("main_d6");
        scene_options.Add("main_d7");
        scene_options.Add("main_d8");
        scene_options.Add("main_d9");
        scene_options.Add("main_d10");
        scene_options.Add("main_d_cave");
        drop_scenelist.AddOptions(scene_options);
        drop_scenelist.value = 0;

        //バギー
        drop_buggyscenelist.ClearOptions();
        // Same order as scene_options without title and opening, so the two dropdowns' indices are
        // not interchangeable.
        List<string> buggy_options = new List<string>();
        buggy_options.Add("main2");
        buggy_options.Add("main_a1");
        buggy_options.Add("main_a2");
        buggy_options.Add("main_a3");
        buggy_options.Add("main_a4");
        buggy_options.Add("main_a5");
        buggy_options.Add("main_a6");
        buggy_options.Add("main_a7");
        buggy_options.Add("main_a8");
        buggy_options.Add("main_a9");
        buggy_options.Add("main_a_cave");
        buggy_options.Add("main_b1");
        buggy_options.Add("main_b2");
        buggy_options.Add("main_b3");
        buggy_options.Add("main_b4");
        buggy_options.Add("main_b5");
        buggy_options.Add("main_b6");
        buggy_options.Add("main_b7");
        buggy_options.Add("main_c1");
        buggy_options.Add("main_c2");
        buggy_options.Add("main_c3");
        buggy_options.Add("main_c4");
        buggy_options.Add("main_c5");
        buggy_options.Add("main_c6");
        buggy_options.Add("main_d1");
        buggy_options.Add("main_d2");
        buggy_options.Add("main_d3");
        buggy_options.Add("main_d4");
        buggy_options.Add("main_d5");
        buggy_options.Add("main_d6");
        buggy_options.Add("main_d7");
        buggy_options.Add("main_d8");
        buggy_options.Add("main_d9");
        buggy_options.Add("main_d10");
        buggy_options.Add("main_d_cave");
        drop_buggyscenelist.AddOptions(buggy_options);
        drop_buggyscenelist.value = 0;

        //パラメーターレベル
        int level_batterylevel = SaveData.GetInt(KeyHelper.getKey(KEY.batteryLevel), 6);
        field_batterylevel.text = (level_batterylevel - 5).ToString();
        int level_life = SaveData.GetInt(KeyHelper.getKey(KEY.hpLevel), 6);
        field_lifelevel.text = (level_life - 5).ToString();
        // The knife level is stored and shown as the same number, with a default of 1 when nothing
        // is saved.
        int level_knife = SaveData.GetInt(KeyHelper.getKey(KEY.initKnifeLevel), 1);
        field_knifelevel.text = level_knife.ToString();

        //踏破ポイント
        point_a1 = new string[] { "64,64", "65,64", "66,64", "67,65", "68,66", "69,67", "70,68" };
        point_a2 = new string[] { "70,68", "71,69", "72,70", "73,71", "74,71", "75,71", "76,71" };
        point_a3 = new string[] { "76,71", "77,71", "78,71", "79,72", "80,73", "81,74", "82,74" };
        point_a4 = new string[] { "82,74", "83,74", "84,75", "85,76", "86,77", "87,78", "88,79" };
        point_a5 = new string[] { "75,71", "75,70", "75,69", "75,68", "76,68", "77,68", "78,68" };
        point_a6 = new string[] { "78,68", "79,67", "80,66", "81,66", "82,66", "83,66", "84,66" };
        point_a7 = new string[] { "69,67", "69,68", "69,69", "69,70", "70,71", "71,72", "72,73" };
        point_a8 = new string[] { "72,73", "73,74", "73,75", "73,76", "74,77", "75,78", "76,79" };
        point_a9 = new string[] { "76,79", "77,80", "78,81", "79,82", "80,83", "81,84", "82,85", "83,86" };
        point_a_cave = new string[] { "63,78", "65,78", "67,78", "69,78", "71,78", "73,78", "75,78" };
        point_b1 = new string[] { "64,64", "65,63", "66,62", "67,61", "68,60", "69,59", "70,58", "71,57" };
        point_b2 = new string[] { "71,57", "72,57", "73,57", "74,57", "75,57", "76,57", "77,57", "78,56", "79,55", "80,54" };
        point_b3 = new string[] { "80,54", "81,53", "81,52", "82,51", "82,50", "83,49", "83,48" };
        point_b4 = new string[] { "79,55", "79,54", "79,53", "79,52", "79,51", "79,50", "79,49", "79,48", "79,47" };
        point_b5 = new string[] { "73,49", "74,49", "75,49", "76,50", "77,50", "78,51", "79,51" };
        point_b6 = new string[] { "64,54", "65,55", "66,56", "67,56", "68,57", "69,57", "70,58" };
        point_b7 = new string[] { "66,56", "66,55", "67,54", "67,53", "68,52", "68,51", "69,50" };
        point_c1 = new string[] { "58,58", "59,59", "60,60", "61,61", "62,62", "63,63", "64,64" };
        point_c2 = new string[] { "52,52", "53,53", "54,54", "55,55", "56,56", "57,57", "58,58" };
        point_c3 = new string[] { "46,49", "47,50", "48,51", "49,52", "50,53", "51,53", "52,52", "46,48", "45,47", "45,46" };
        point_c4 = new string[] { "51,46", "51,47", "52,48", "52,49", "53,50", "53,51", "52,52" };
        point_c5 = new string[] { "58,53", "58,54", "58,55", "59,56", "59,57", "59,58", "59,59" };
        point_c6 = new string[] { "54,47", "55,48", "56,49", "57,50", "57,51", "58,52", "58,53" };
        point_d1 = new string[] { "58,69", "59,68", "60,67", "61,66", "62,65", "63,64", "64,64" };
        point_d2 = new string[] { "54,75", "55,74", "55,73", "56,72", "56,71", "57,70", "58,69" };
        point_d3 = new string[] { "50,81", "51,80", "52,79", "53,78", "53,77", "54,76", "54,75" };
        point_d4 = new string[] { "44,84", "45,83", "46,83", "47,82", "48,82", "49,81", "50,81" };
        point_d5 = new string[] { "57,64", "58,64", "59,64", "60,64", "61,64", "62,64", "63,64", "56,64", "55,64" };
        point_d6 = new string[] { "49,63", "50,63", "51,63", "52,64", "53,64", "54,64", "55,64", "48,62", "47,62", "46,62", "45,61" };
        point_d7 = new string[] { "50,58", "51,59", "52,60", "53,61", "54,62", "55,63", "56,64" };
        point_d8 = new string[] { "44,54", "45,54", "46,55", "47,55", "48,56", "49,57", "50,58" };
        point_d9 = new string[] { "50,67", "51,68", "52,68", "53,69", "54,69", "55,70", "56,71" };
        point_d10 = new string[] { "44,67", "45,67", "46,67", "47,67", "48,67", "49,67", "50,67" };
        point_d_cave = new string[] { "53,78", "55,78", "57,78", "59,78", "61,78", "63,78" };

        // The saved list is read once before the loop. With the empty default, every toggle whose
        // name matches a route starts off, since each route array is non-empty.
        List<string> mappoint = SaveData.GetList<string>(KeyHelper.getKey(KEY.initMap), new List<string>());
        // Each toggle is first forced on, then switched off if any of its route's points is
        // missing from the saved list.
        for (int i = 0; i != mapToggles.Length; i++)
        {
            mapToggles[i].isOn = true;
            string name = mapToggles[i].gameObject.name;
            if (name == "a1")
            {
                // count rises by one for every saved string equal to one of the route's points.
                // MapPointSetBtn never adds a point that is already saved, so each point matches
                // at most once. count therefore equals Length only when every point of the route
                // is saved. Example: with six of a1's seven cells saved, count is 6, 6 != 7, and
                // the toggle goes off.
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a1.Length; j++)
                    {
                        if (point == point_a1[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a1.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a2")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a2.Length; j++)
                    {
                        if (point == point_a2[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a2.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a3")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a3.Length; j++)
                    {
                        if (point == point_a3[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a3.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a4")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a4.Length; j++)
                    {
                        if (point == point_a4[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a4.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a5")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a5.Length; j++)
                    {
                        if (point == point_a5[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a5.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a6")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a6.Length; j++)
                    {
                        if (point == point_a6[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a6.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a7")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a7.Length; j++)
                    {
                        if (point == point_a7[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a7.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a8")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a8.Length; j++)
                    {
                        if (point == point_a8[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a8.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "a9")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a9.Length; j++)
                    {
                        if (point == point_a9[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a9.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "acave")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_a_cave.Length; j++)
                    {
                        if (point == point_a_cave[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_a_cave.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b1")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b1.Length; j++)
                    {
                        if (point == point_b1[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b1.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b2")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b2.Length; j++)
                    {
                        if (point == point_b2[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b2.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b3")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b3.Length; j++)
                    {
                        if (point == point_b3[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b3.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b4")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b4.Length; j++)
                    {
                        if (point == point_b4[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b4.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b5")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b5.Length; j++)
                    {
                        if (point == point_b5[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b5.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b6")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b6.Length; j++)
                    {
                        if (point == point_b6[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b6.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "b7")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_b7.Length; j++)
                    {
                        if (point == point_b7[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_b7.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c1")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c1.Length; j++)
                    {
                        if (point == point_c1[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c1.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c2")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c2.Length; j++)
                    {
                        if (point == point_c2[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c2.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c3")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c3.Length; j++)
                    {
                        if (point == point_c3[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c3.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c4")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c4.Length; j++)
                    {
                        if (point == point_c4[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c4.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c5")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c5.Length; j++)
                    {
                        if (point == point_c5[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c5.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "c6")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_c6.Length; j++)
                    {
                        if (point == point_c6[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_c6.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d1")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d1.Length; j++)
                    {
                        if (point == point_d1[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d1.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d2")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d2.Length; j++)
                    {
                        if (point == point_d2[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d2.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d3")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d3.Length; j++)
                    {
                        if (point == point_d3[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d3.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d4")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d4.Length; j++)
                    {
                        if (point == point_d4[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d4.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d5")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d5.Length; j++)
                    {
                        if (point == point_d5[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d5.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d6")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d6.Length; j++)
                    {
                        if (point == point_d6[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d6.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d7")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d7.Length; j++)
                    {
                        if (point == point_d7[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d7.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d8")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d8.Length; j++)
                    {
                        if (point == point_d8[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d8.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d9")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d9.Length; j++)
                    {
                        if (point == point_d9[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d9.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "d10")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d10.Length; j++)
                    {
                        if (point == point_d10[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d10.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
            else if (name == "dcave")
            {
                int count = 0;
                foreach (string point in mappoint)
                {
                    for (int j = 0; j != point_d_cave.Length; j++)
                    {
                        if (point == point_d_cave[j])
                        {
                            count++;
                        }
                    }
                }
                if (count != point_d_cave.Length)
                {
                    mapToggles[i].isOn = false;
                }
            }
        }
    }
    /// <summary>
    /// Rewrites the label every frame from mapcomp. Changes made by MapToggle or MapPointResetBtn
    /// therefore appear on the next frame with no extra call. mapcomp is an int, so no rounding
    /// happens here.
    /// </summary>
    void Update()
    {
        mapcompText.text = "踏破率：" + mapcomp + "%";
    }

    //--------Debug制御-----------
    public void OpenBtn()
    {
        // The panel opens only when the buggy's mode is neither 精算待ち nor 居ない. Otherwise the button
        // does nothing at all, and show does not run.
        if (_buggy.GetComponent<buggy>().mode != (int)BUGGYMODE.精算待ち && _buggy.GetComponent<buggy>().mode != (int)BUGGYMODE.居ない)
        {
            DebugWindow.SetActive(true);
            // Which state changes depends on movemode. In 跨ぎ, the buggy's mode becomes 居ない and
            // movemode is left alone; otherwise movemode becomes 画面遷移. CloseBtn and the scene
            // buttons apply the matching opposite step.
            if (move.movemode == (int)MOVEMODE.跨ぎ)
            {
                _buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
            }
            else
            {
                move.movemode = (int)MOVEMODE.画面遷移;
            }
            // show runs after the window is activated and the mode is changed. It must run before
            // any handler that reads the point_ arrays or itemIDList.
            show();
        }
    }
    public void CloseBtn()
    {
        // Only hides the window. Values typed into the fields are not stored unless the matching
        // Set button was pressed.
        DebugWindow.SetActive(false);

        // Mirrors OpenBtn's branch. In 跨ぎ the buggy mode is set to the raw value 2; otherwise
        // movemode goes back to 通常. The same pair of steps opens SceneSetLeftBtn,
        // SceneSetRightBtn, SceneResetBtn and AllResetBtn.
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            _buggy.GetComponent<buggy>().mode = 2;
        }
        else
        {
            move.movemode = (int)MOVEMODE.通常;
        }
    }
    //-------アイテム-------------
    //個数down
    public void ItemMinusBtn()
    {
        // int.Parse throws a FormatException if the field does not hold a valid integer, so the
        // field must keep numeric text. This button never takes the quantity below 1, but typing
        // in the field can still set any value.
        int num = int.Parse(field_itemnum.text);
        if (num > 1)
        {
            num--;
            field_itemnum.text = num.ToString();
        }
    }
    //個数up
    public void ItemPlusBtn()
    {
        int num = int.Parse(field_itemnum.text);
        // The upper bound is 99: at 99 the button leaves the field unchanged.
        if (num < 99)
        {
            num++;
            field_itemnum.text = num.ToString();
        }
    }
    /// <summary>
    /// Finds the item whose id equals the ID mapped from the selected dropdown index. It then
    /// passes that item to Inventory.itemupdate with a second argument of 0 and a one-element array
    /// holding the typed quantity. Example: choosing the option at index 16 looks up ID 17, and
    /// with "3" in the field it passes {3}. If no entry in itemlist.item has that id, nothing
    /// happens.
    /// </summary>
    public void ItemAddBtn()
    {
        // The loop runs over ToArray, a snapshot, so any change itemupdate makes to itemlist.item
        // cannot invalidate the enumeration.
        foreach (itemdata i in itemlist.item.ToArray())
        {
            if (i.id == itemIDList[drop_itemlist.value])
            {
                int[] count = { int.Parse(field_itemnum.text) };
                Inventory.itemupdate(i, 0, count);
                drop_itemlist.value = 0;
                field_itemnum.text = "1";
            }
        }
    }
    
    /// <summary>
    /// Removes only the saved item list and saves. The in-memory itemlist.item is not touched here.
    /// </summary>
    public void ItemResetBtn()
    {
        SaveData.Remove(KeyHelper.getKey(KEY.itemlist));
        SaveData.Save();
    }

    //-------シーン移動-------------
    public void OnValueChanged(int value)
    {
        // Both arrow buttons are enabled first, then at most one is disabled for the selected
        // scene. Left is turned off for the scenes in the first list and Right for the scenes in
        // the second. No scene appears in both lists. The selection is read from
        // drop_scenelist.value.
        sceneLeftBtn.interactable = true;
        sceneRightBtn.interactable = true;
        string scenename = drop_scenelist.options[drop_scenelist.value].text;
        if (scenename == "main_b6" || scenename == "main_c3" || scenename == "main_c4" || scenename == "main_c6" || scenename == "main_d4" || scenename == "main_d6" || scenename == "main_d8" || scenename == "main_d10")
        {
            sceneLeftBtn.interactable = false;
        }
        else if (scenename == "main_a4" || scenename == "main_a6" || scenename == "main_a9" || scenename == "main_b3" || scenename == "main_b4")
        {
            sceneRightBtn.interactable = false;
        }
    }

    /// <summary>
    /// Stores a start position, a facing and three camera or background vectors for the chosen
    /// scene, then loads that scene. Every value starts from the defaults below, and each branch
    /// overrides only what differs. For example, main_b4 keeps the default position (-6.27, -3) and
    /// facing but gets its own three vectors.
    /// </summary>
    public void SceneSetLeftBtn()
    {
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            _buggy.GetComponent<buggy>().mode = 2;
        }
        else
        {
            move.movemode = (int)MOVEMODE.通常;
        }
        string scenename = drop_scenelist.options[drop_scenelist.value].text;
        //デフォルトで再設定
        Vector2 initpos_v2 = new Vector2(-6.27f, -3);
        // No branch below changes initmuki, so every scene entered through this handler gets "右".
        string initmuki = "右";
        Vector2 initback_v2 = new Vector2(0, 0f);
        Vector2 initcame_v2 = new Vector2(17.63f, -2.62f);
        Vector2 initfront_v2 = new Vector2(17.52f, -14.42f);

        if (scenename == "main_a3")
        {
            initpos_v2 = new Vector2(-6.35f, -3);
        }
        else if (scenename == "main_a_cave")
        {
            initpos_v2 = new Vector2(-6.27f, -2.5f);
            initback_v2 = new Vector2(-0.200035f, 0f);
            initcame_v2 = new Vector2(2.510035f, -2.62f);
            initfront_v2 = new Vector2(11.31999f, -14.42f);
        }
        else if (scenename == "main_b4")
        {
            initback_v2 = new Vector2(0.900002f, 0f);
            initcame_v2 = new Vector2(14.07003f, -2.62f);
            initfront_v2 = new Vector2(21.07974f, -14.42f);
        }
        else if (scenename == "main_b5")
        {
            initback_v2 = new Vector2(-0.8000101f, 0f);
            initcame_v2 = new Vector2(2.310037f, -2.62f);
            initfront_v2 = new Vector2(32.83968f, -14.42f);
        }
        else if (scenename == "main_b7")
        {
            // main_b7 raises the position to y 4.46 and the KEY.initCamera vector to y 6.96.
            // initcame_v2 is set again to its default value, and initfront_v2 keeps its default.
            initpos_v2 = new Vector2(-6.27f, 4.46f);
            initback_v2 = new Vector2(0, 6.96f);
            initcame_v2 = new Vector2(17.63f, -2.62f);
        }
        else if (scenename == "main_c1" || scenename == "main_d9")
        {
            // main_c1 and main_d9 share one set of values, including the shifted position x of
            // -9.267219.
            initpos_v2 = new Vector2(-9.267219f, -3);
            initback_v2 = new Vector2(-2.00001f, 0f);
            initcame_v2 = new Vector2(1.830037f, -2.62f);
            initfront_v2 = new Vector2(33.31969f, -14.42f);
        }
        else if (scenename == "main_c2")
        {
            initpos_v2 = new Vector2(-13.26723f, -3);
            initback_v2 = new Vector2(-8.00001f, 0f);
            initcame_v2 = new Vector2(-0.5699646f, -2.62f);
            initfront_v2 = new Vector2(35.71974f, -14.42f);
        }
        else if (scenename == "main_c5")
        {
            initback_v2 = new Vector2(-1.30001f, 0f);
            initcame_v2 = new Vector2(2.110037f, -2.62f);
            initfront_v2 = new Vector2(33.03969f, -14.42f);
        }
        else if (scenename == "main_d1")
        {
            initback_v2 = new Vector2(-1.999908f, 0f);
            initcame_v2 = new Vector2(1.830001f, -2.62f);
            initfront_v2 = new Vector2(33.31978f, -14.42f);
        }
        else if (scenename == "main_d2")
        {
            initback_v2 = new Vector2(-1.10001f, 0f);
            initcame_v2 = new Vector2(2.190037f, -2.62f);
            initfront_v2 = new Vector2(32.95968f, -14.42f);
        }
        else if (scenename == "main_d3")
        {
            initback_v2 = new Vector2(-1.30001f, 0f);
            initcame_v2 = new Vector2(2.110037f, -2.62f);
            initfront_v2 = new Vector2(31.85965f, -14.42f);
        }
        else if (scenename == "main_d5")
        {
            initpos_v2 = new Vector2(-21.02f, -3);
            initback_v2 = new Vector2(-15.99996f, 0f);
            initcame_v2 = new Vector2(-3.769965f, -2.62f);
            initfront_v2 = new Vector2(38.91982f, -14.42f);
        }
        else if (scenename == "main_d7")
        {
            initback_v2 = new Vector2(-1.30001f, 0f);
            initcame_v2 = new Vector2(2.110037f, -2.62f);
            initfront_v2 = new Vector2(33.03968f, -14.42f);
        }
        else if (scenename == "main_d_cave")
        {
            // main_d_cave is the only scene in this handler whose position has a positive x
            // (35.61).
            initpos_v2 = new Vector2(35.61f, -2.5f);
            initback_v2 = new Vector2(29.70001f, 0f);
            initcame_v2 = new Vector2(28.94972f, -2.62f);
            initfront_v2 = new Vector2(6.200047f, -14.42f);
        }

        // initback_v2 is written under KEY.initCamera and initcame_v2 under KEY.initBack. Any
        // reader of these keys receives the vectors in that pairing.
        SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), initpos_v2);
        SaveData.SetString(KeyHelper.getKey(KEY.initMuki), initmuki);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), initback_v2);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), initcame_v2);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), initfront_v2);
        // For title and opening, the five keys are still written but KEY.initScene keeps its old
        // value. For main2, the scene name is stored and the five keys just written are removed
        // again, so main2 starts with no stored position, facing or vectors.
        if (scenename != "title" && scenename != "opening")
        {
            SaveData.SetString(KeyHelper.getKey(KEY.initScene), scenename);
            //シティだけ再設定
            if (scenename == "main2")
            {
                SaveData.Remove(KeyHelper.getKey(KEY.initPos));
                SaveData.Remove(KeyHelper.getKey(KEY.initMuki));
                SaveData.Remove(KeyHelper.getKey(KEY.initCamera));
                SaveData.Remove(KeyHelper.getKey(KEY.initBack));
                SaveData.Remove(KeyHelper.getKey(KEY.initFront));
            }
        }
        // Save comes before LoadScene, so the stored values are written before the new scene
        // starts. The name loaded is the same option text read into scenename.
        SaveData.Save();
        SceneManager.LoadScene(drop_scenelist.options[drop_scenelist.value].text);
    }

    /// <summary>
    /// Same flow as SceneSetLeftBtn, but with right-side defaults: facing "左" and position
    /// (41.63272, -3). Branches again override only some values. For example, main_a2 and main_a7
    /// change only the KEY.initCamera vector to (35.00008, 0).
    /// </summary>
    public void SceneSetRightBtn()
    {
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            _buggy.GetComponent<buggy>().mode = 2;
        }
        else
        {
            move.movemode = (int)MOVEMODE.通常;
        }
        string scenename = drop_scenelist.options[drop_scenelist.value].text;
        //デフォルトで再設定
        Vector2 initpos_v2 = new Vector2(41.63272f, -3f);
        string initmuki = "左";
        Vector2 initback_v2 = new Vector2(36.80009f, 0f);
        Vector2 initcame_v2 = new Vector2(31.62965f, -2.62f);
        Vector2 initfront_v2 = new Vector2(3.52005f, -14.42f);

        if (scenename == "main_a2" || scenename == "main_a7")
        {
            initback_v2 = new Vector2(35.00008f, 0f);
        }
        else if (scenename == "main_a3")
        {
            initback_v2 = new Vector2(37.00009f, 0f);
            initcame_v2 = new Vector2(32.42972f, -2.62f);
            initfront_v2 = new Vector2(2.720012f, -14.42f);
        }
        else if (scenename == "main_a5")
        {
            initback_v2 = new Vector2(36.90013f, 0f);
            initcame_v2 = new Vector2(32.38965f, -2.62f);
            initfront_v2 = new Vector2(2.760051f, -14.42f);
        }
        else if (scenename == "main_a8")
        {
            initback_v2 = new Vector2(35.00008f, 0f);
            initcame_v2 = new Vector2(31.62971f, -2.62f);
            initfront_v2 = new Vector2(3.520014f, -14.42f);
        }
        else if (scenename == "main_a_cave")
        {
            initpos_v2 = new Vector2(41.63272f, -2.5f);
            initback_v2 = new Vector2(37.60007f, 0f);
            initcame_v2 = new Vector2(17.63f, -2.62f);
            initfront_v2 = new Vector2(-3.8f, -14.42f);
        }
        else if (scenename == "main_b1")
        {
            initpos_v2 = new Vector2(50.05f, -3);
            initback_v2 = new Vector2(43.50028f, 0f);
            initcame_v2 = new Vector2(35.02971f, -2.62f);
            initfront_v2 = new Vector2(0.1200498f, -14.42f);
        }
        else if (scenename == "main_b2")
        {
            initpos_v2 = new Vector2(68.38f, -3);
            initback_v2 = new Vector2(62.30071f, 0f);
            initcame_v2 = new Vector2(42.54988f, -2.62f);
            initfront_v2 = new Vector2(-7.399947f, -14.42f);
        }
        else if (scenename == "main_b5")
        {
            initback_v2 = new Vector2(35.80009f, 0f);
            initcame_v2 = new Vector2(16.95f, -2.62f);
            initfront_v2 = new Vector2(18.2f, -14.42f);
        }
        else if (scenename == "main_b6")
        {
            initback_v2 = new Vector2(37.49001f, 0f);
            initcame_v2 = new Vector2(17.63f, -2.62f);
            initfront_v2 = new Vector2(17.52f, -14.42f);
        }
        else if (scenename == "main_b7")
        {
            initback_v2 = new Vector2(35.50011f, 0f);
            initcame_v2 = new Vector2(31.82968f, -2.62f);
            initfront_v2 = new Vector2(3.32005f, -14.42f);
        }
        else if (scenename == "main_c1" || scenename == "main_c2" || scenename == "main_c3" || scenename == "main_c4" || scenename == "main_c5" || scenename == "main_c6" || scenename == "main_d1" || scenename == "main_d2" || scenename == "main_d3" || scenename == "main_d4" || scenename == "main_d5" || scenename == "main_d6" || scenename == "main_d7" || scenename == "main_d8" || scenename == "main_d9" || scenename == "main_d10")
        {
            // Every c and d route scene except main_d_cave shares these three vectors and keeps
            // the default position.
            initback_v2 = new Vector2(37.5001f, 0f);
            initcame_v2 = new Vector2(17.63f, -2.62f);
            initfront_v2 = new Vector2(17.52f, -14.42f);
        }
        else if (scenename == "main_d_cave")
        {
            // main_d_cave gets exactly the vectors and position it gets in SceneSetLeftBtn. Only
            // the facing differs: "左" here and "右" there.
            initpos_v2 = new Vector2(35.61f, -2.5f);
            initback_v2 = new Vector2(29.70001f, 0f);
            initcame_v2 = new Vector2(28.94972f, -2.62f);
            initfront_v2 = new Vector2(6.200047f, -14.42f);
        }

        // Written with the same key pairing as in SceneSetLeftBtn. The title, opening and main2
        // rules below also match that handler.
        SaveData.SetVector2(KeyHelper.getKey(KEY.initPos), initpos_v2);
        SaveData.SetString(KeyHelper.getKey(KEY.initMuki), initmuki);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), initback_v2);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), initcame_v2);
        SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), initfront_v2);
        if (scenename != "title" && scenename != "opening")
        {
            SaveData.SetString(KeyHelper.getKey(KEY.initScene), scenename);
            //シティだけ再設定
            if (scenename == "main2")
            {
                SaveData.Remove(KeyHelper.getKey(KEY.initPos));
                SaveData.Remove(KeyHelper.getKey(KEY.initMuki));
                SaveData.Remove(KeyHelper.getKey(KEY.initCamera));
                SaveData.Remove(KeyHelper.getKey(KEY.initBack));
                SaveData.Remove(KeyHelper.getKey(KEY.initFront));
            }
        }
        SaveData.Save();
        SceneManager.LoadScene(drop_scenelist.options[drop_scenelist.value].text);
    }
    /// <summary>
    /// Restores the mode the same way CloseBtn does, then reloads the currently active scene by
    /// name. It writes no SaveData itself. KakinResetBtn and BuggyPosSetBtn call it after saving
    /// their own changes.
    /// </summary>
    public void SceneResetBtn()
    {
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            _buggy.GetComponent<buggy>().mode = 2;
        }
        else
        {
            move.movemode = (int)MOVEMODE.通常;
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //-------パラメーター-------------
    //バッテリーレベル
    public void BatteryLevelMinusBtn()
    {
        // The field shows the level minus 5. The lowest value reachable with this button is 1,
        // which is a stored level of 6.
        int num = int.Parse(field_batterylevel.text);
        if (num > 1)
        {
            num -= 1;
            field_batterylevel.text = num.ToString();
        }
    }
    public void BatteryLevelPlusBtn()
    {
        int num = int.Parse(field_batterylevel.text);
        // num + 5 < 12 lets the shown value rise to 7 at most. From 6, 6 + 5 = 11 passes and the
        // field becomes 7. From 7, 7 + 5 = 12 fails and nothing changes. Through the buttons, the
        // stored level therefore stays between 6 and 12.
        if (num + 5 < 12)
        {
            num += 1;
            field_batterylevel.text = num.ToString();
        }
    }
    /// <summary>
    /// Adds the offset back before storing. A shown 3 sets mainstatus.MAXbattery to 8 and saves 8
    /// under KEY.batteryLevel, the key show reads. A typed value outside 1 to 7 is stored as it is,
    /// because only the buttons apply the bounds.
    /// </summary>
    public void BatteryLevelSetBtn()
    {
        int num = int.Parse(field_batterylevel.text);
        mainstatus.MAXbattery = num + 5;
        SaveData.SetInt(KeyHelper.getKey(KEY.batteryLevel), mainstatus.MAXbattery);
        SaveData.Save();
    }
    //ライフレベル
    public void LifeLevelMinusBtn()
    {
        int num = int.Parse(field_lifelevel.text);
        if (num > 1)
        {
            num -= 1;
            field_lifelevel.text = num.ToString();
        }
    }
    public void LifeLevelPlusBtn()
    {
        int num = int.Parse(field_lifelevel.text);
        // Same bounds and offset as the battery buttons: shown 1 to 7, stored 6 to 12.
        if (num + 5 < 12)
        {
            num += 1;
            field_lifelevel.text = num.ToString();
        }
    }
    /// <summary>
    /// Example: a shown 7 stores 12 in mainstatus.MAXHP and under KEY.hpLevel.
    /// </summary>
    public void LifeLevelSetBtn()
    {
        int num = int.Parse(field_lifelevel.text);
        mainstatus.MAXHP = num + 5;
        SaveData.SetInt(KeyHelper.getKey(KEY.hpLevel), mainstatus.MAXHP);
        SaveData.Save();
    }
    //コンバットナイフレベル
    public void KnifeLevelMinusBtn()
    {
        int num = int.Parse(field_knifelevel.text);
        if (num > 1)
        {
            num -= 1;
            field_knifelevel.text = num.ToString();
        }
    }
    /// <summary>
    /// The knife level has no offset, and these buttons keep it between 1 and 5.
    /// </summary>
    public void KnfeLevelPlusBtn()
    {
        int num = int.Parse(field_knifelevel.text);
        if (num < 5)
        {
            num += 1;
            field_knifelevel.text = num.ToString();
        }
    }
    /// <summary>
    /// Stores the shown number directly in mainstatus.MAXKnife and under KEY.initKnifeLevel, which
    /// show reads with a default of 1.
    /// </summary>
    public void KnfeLevelSetBtn()
    {
        int num = int.Parse(field_knifelevel.text);
        mainstatus.MAXKnife = num;
        SaveData.SetInt(KeyHelper.getKey(KEY.initKnifeLevel), num);
        SaveData.Save();
    }

    //-------踏破-------------
    public void MapResetBtn()
    {
        //踏破データ
        SaveData.Remove(KeyHelper.getKey(KEY.initMap));
        // Only the saved points are removed. This method does not change the toggles, mapcomp or
        // the map texture.
        SaveData.Save();
    }
    public void MapPinResetBtn()
    {
        // The pin name list and both pin position keys are removed together, then saved once.
        SaveData.Remove(KeyHelper.getKey(KEY.mappinname));
        SaveData.Remove(KeyHelper.getKey(KEY.mappinpos));
        SaveData.Remove(KeyHelper.getKey(KEY.mappinpos2));
        SaveData.Save();
    }
    //--------踏破ポイントセット------------
    private int mapcompletion()
    {
        // Sums the point counts of every switched-on route, then scales by 100/219 in integer
        // arithmetic, so the result truncates. Example: with only a1 on, 7 * 100 / 219 = 700 / 219
        // = 3. With a1 and b2 on, 17 * 100 / 219 = 1700 / 219 = 7. A cell shared by two routes is
        // counted once for each switched-on route. It reads the point_ arrays, so show must have
        // run first.
        int mapcount = 0;
        for (int i = 0; i != mapToggles.Length; i++)
        {
            if (mapToggles[i].isOn)
            {
                // These are separate ifs, not else-ifs, but the names compared are all different
                // strings, so at most one can match a given toggle.
                if (mapToggles[i].gameObject.name == "a1")
                {
                    mapcount += point_a1.Length;
                }
                if (mapToggles[i].gameObject.name == "a2")
                {
                    mapcount += point_a2.Length;
                }
                if (mapToggles[i].gameObject.name == "a3")
                {
                    mapcount += point_a3.Length;
                }
                if (mapToggles[i].gameObject.name == "a4")
                {
                    mapcount += point_a4.Length;
                }
                if (mapToggles[i].gameObject.name == "a5")
                {
                    mapcount += point_a5.Length;
                }
                if (mapToggles[i].gameObject.name == "a6")
                {
                    mapcount += point_a6.Length;
                }
                if (mapToggles[i].gameObject.name == "a7")
                {
                    mapcount += point_a7.Length;
                }
                if (mapToggles[i].gameObject.name == "a8")
                {
                    mapcount += point_a8.Length;
                }
                if (mapToggles[i].gameObject.name == "a9")
                {
                    mapcount += point_a9.Length;
                }
                if (mapToggles[i].gameObject.name == "acave")
                {
                    mapcount += point_a_cave.Length;
                }
                if (mapToggles[i].gameObject.name == "b1")
                {
                    mapcount += point_b1.Length;
                }
                if (mapToggles[i].gameObject.name == "b2")
                {
                    mapcount += point_b2.Length;
                }
                if (mapToggles[i].gameObject.name == "b3")
                {
                    mapcount += point_b3.Length;
                }
                if (mapToggles[i].gameObject.name == "b4")
                {
                    mapcount += point_b4.Length;
                }
                if (mapToggles[i].gameObject.name == "b5")
                {
                    mapcount += point_b5.Length;
                }
                if (mapToggles[i].gameObject.name == "b6")
                {
                    mapcount += point_b6.Length;
                }
                if (mapToggles[i].gameObject.name == "b7")
                {
                    mapcount += point_b7.Length;
                }
                if (mapToggles[i].gameObject.name == "c1")
                {
                    mapcount += point_c1.Length;
                }
                if (mapToggles[i].gameObject.name == "c2")
                {
                    mapcount += point_c2.Length;
                }
                if (mapToggles[i].gameObject.name == "c3")
                {
                    mapcount += point_c3.Length;
                }
                if (mapToggles[i].gameObject.name == "c4")
                {
                    mapcount += point_c4.Length;
                }
                if (mapToggles[i].gameObject.name == "c5")
                {
                    mapcount += point_c5.Length;
                }
                if (mapToggles[i].gameObject.name == "c6")
                {
                    mapcount += point_c6.Length;
                }
                if (mapToggles[i].gameObject.name == "d1")
                {
                    mapcount += point_d1.Length;
                }
                if (mapToggles[i].gameObject.name == "d2")
                {
                    mapcount += point_d2.Length;
                }
                if (mapToggles[i].gameObject.name == "d3")
                {
                    mapcount += point_d3.Length;
                }
                if (mapToggles[i].gameObject.name == "d4")
                {
                    mapcount += point_d4.Length;
                }
                if (mapToggles[i].gameObject.name == "d5")
                {
                    mapcount += point_d5.Length;
                }
                if (mapToggles[i].gameObject.name == "d6")
                {
                    mapcount += point_d6.Length;
                }
                if (mapToggles[i].gameObject.name == "d7")
                {
                    mapcount += point_d7.Length;
                }
                if (mapToggles[i].gameObject.name == "d8")
                {
                    mapcount += point_d8.Length;
                }
                if (mapToggles[i].gameObject.name == "d9")
                {
                    mapcount += point_d9.Length;
                }
                if (mapToggles[i].gameObject.name == "d10")
                {
                    mapcount += point_d10.Length;
                }
                if (mapToggles[i].gameObject.name == "dcave")
                {
                    mapcount += point_d_cave.Length;
                }
            }
        }
        // Multiplying before dividing keeps small totals from collapsing to 0. In integer
        // arithmetic, 7 / 219 * 100 would be 0.
        return mapcount * 100 / 219;
    }
    public void MapToggle(GameObject toggle)
    {
        // Recomputes mapcomp from every toggle, not only the one that changed.
        mapcomp = mapcompletion();
    }
    public void MapPointSetBtn()
    {
        // For each switched-on route, every cell is marked in map.sel, painted on map.texture and
        // collected as an "x,y" string. The strings are then merged into the saved KEY.initMap
        // list without duplicates, saved, and the texture is applied. Switched-off routes are left
        // alone: nothing is removed from map.sel, the texture or the saved list. It reads the
        // point_ arrays, so show must have run first.
        List<string> mappoint = new List<string>();
        for (int i = 0; i != mapToggles.Length; i++)
        {
            if (mapToggles[i].isOn)
            {
                if (mapToggles[i].gameObject.name == "a1")
                {
                    foreach (string point in point_a1)
                    {
                        // ","[0] is the char ',', so Split turns "64,64" into "64" and "64",
                        // giving x = 64 and y = 64. The collected string is rebuilt from the
                        // parsed ints, which for these arrays reproduces the original text.
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        // map.sel and SetPixel use the same x and y. The color's channels are
                        // 100/255, 200/255 and 200/255, about (0.39, 0.78, 0.78), and the
                        // three-argument Color constructor sets alpha to 1.
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a2")
                {
                    foreach (string point in point_a2)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a3")
                {
                    foreach (string point in point_a3)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a4")
                {
                    foreach (string point in point_a4)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a5")
                {
                    foreach (string point in point_a5)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a6")
                {
                    foreach (string point in point_a6)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a7")
                {
                    foreach (string point in point_a7)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a8")
                {
                    foreach (string point in point_a8)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "a9")
                {
                    foreach (string point in point_a9)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "acave")
                {
                    foreach (string point in point_a_cave)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b1")
                {
                    foreach (string point in point_b1)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b2")
                {
                    foreach (string point in point_b2)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b3")
                {
                    foreach (string point in point_b3)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b4")
                {
                    foreach (string point in point_b4)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b5")
                {
                    foreach (string point in point_b5)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b6")
                {
                    foreach (string point in point_b6)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "b7")
                {
                    foreach (string point in point_b7)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c1")
                {
                    foreach (string point in point_c1)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c2")
                {
                    foreach (string point in point_c2)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c3")
                {
                    foreach (string point in point_c3)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c4")
                {
                    foreach (string point in point_c4)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c5")
                {
                    foreach (string point in point_c5)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "c6")
                {
                    foreach (string point in point_c6)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d1")
                {
                    foreach (string point in point_d1)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d2")
                {
                    foreach (string point in point_d2)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d3")
                {
                    foreach (string point in point_d3)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d4")
                {
                    foreach (string point in point_d4)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d5")
                {
                    foreach (string point in point_d5)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d6")
                {
                    foreach (string point in point_d6)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d7")
                {
                    foreach (string point in point_d7)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d8")
                {
                    foreach (string point in point_d8)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d9")
                {
                    foreach (string point in point_d9)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                if (mapToggles[i].gameObject.name == "d10")
                {
                    foreach (string point in point_d10)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }
                // point_d_cave's cells, like point_a_cave's, step by 2 in x along one row.
                if (mapToggles[i].gameObject.name == "dcave")
                {
                    foreach (string point in point_d_cave)
                    {
                        int x = int.Parse(point.Split(","[0])[0]);
                        int y = int.Parse(point.Split(","[0])[1]);
                        map.sel[x, y] = 1;
                        Color _color = new Color(100.0f / 255.0f, 200.0f / 255, 200.0f / 255);
                        map.texture.SetPixel(x, y, _color);
                        mappoint.Add(x + "," + y);
                    }
                }

            }
        }
        //セーブデータと結合
        List<string> mappoint_save = SaveData.GetList<string>(KeyHelper.getKey(KEY.initMap), new List<string>());
        // A collected point is added only if no equal string is already in mappoint_save. Added
        // points go into mappoint_save itself, so a cell found in two routes (such as "70,68" from
        // a1 and a2) is added once. Each check is a linear scan, so the work grows with the
        // product of the two list sizes.
        foreach (string point in mappoint)
        {
            bool flag = true;
            foreach (string point2 in mappoint_save)
            {
                if (point2 == point)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                mappoint_save.Add(point);
            }
        }
        // The merged list is written and saved before texture.Apply. For a Texture2D, SetPixel
        // changes become visible only after Apply, which pushes all the cells painted above in one
        // step.
        SaveData.SetList<string>(KeyHelper.getKey(KEY.initMap), mappoint_save);
        SaveData.Save();
        map.texture.Apply();
    }
    //切り替えでセットOff
    public void MapPointResetBtn()
    {
        // Flips all toggles as a group. If any toggle is off, all are turned on; only when every
        // toggle is already on are all turned off. With an empty mapToggles array, check stays
        // true and neither loop does anything. Nothing is saved here; MapPointSetBtn stores the
        // result.
        bool check = true;
        foreach (Toggle t in mapToggles)
        {
            if (!t.isOn)
            {
                check = false;
                break;
            }
        }
        if (!check)
        {
            foreach (Toggle t in mapToggles)
            {
                t.isOn = true;
            }
        }
        else
        {
            foreach (Toggle t in mapToggles)
            {
                t.isOn = false;
            }
        }
        mapcomp = mapcompletion();
    }

    //-------Tutorial-------------
    public void TutorialResetBtn()
    {
        // Removing KEY.tutorialVisible and saving is the whole reset; no in-memory state changes
        // here.
        SaveData.Remove(KeyHelper.getKey(KEY.tutorialVisible));
        SaveData.Save();
    }
    //-------EventQuest-------------
    public void EventQuestResetBtn()
    {
        // StoryKeyHelper.keyInitialize runs first, then the three kiroku keys are removed, and
        // everything is saved once at the end.
        StoryKeyHelper.keyInitialize();
        SaveData.Remove(KeyHelper.getKey(KEY.kirokulist));
        SaveData.Remove(KeyHelper.getKey(KEY.kirokuTimeList));
        SaveData.Remove(KeyHelper.getKey(KEY.kirokuTimeListEn));
        SaveData.Save();
    }
    //-------課金-------------
    public void KakouItemAddBtn()
    {
        // items refers to the same List object as itemlist.item, so the stock changes apply in
        // memory as well as to the saved copy. Only entries with ids 3, 4, 5, 6, 11 and 12 gain 4
        // Sstock each; the others are written back unchanged.
        List<itemdata> items = itemlist.item;
        List<string> strList = new List<string>();

        for (int i = 0; i != items.Count; i++)
        {
            itemdata item = items[i];
            //追加分加算
            if (item.id == 3 || item.id == 4 || item.id == 5 || item.id == 6 || item.id == 11 || item.id == 12)
            {
                item.Sstock += 4;
            }
            // Assigning item back to items[i] keeps the change whether itemdata is a struct, where
            // item is a copy, or a class.
            items[i] = item;
        }

        // The whole list replaces the value under KEY.itemlist, not just the entries that changed.
        SaveData.SetList(KeyHelper.getKey(KEY.itemlist), items);
        SaveData.Save();
    }
    public void KakinResetBtn()
    {
        // Removes the four store keys and the saved inventory size, then sets
        // mainstatus.MAXInventory to 6 in memory and saves. Next it passes every item with id 22
        // to Inventory.itemupdate with a second argument of 1 and a count of {0}. Last, it reloads
        // the active scene through SceneResetBtn, which also restores the movement or buggy mode.
        SaveData.Remove(KeyHelper.getKey(KEY.Store_Bag1));
        SaveData.Remove(KeyHelper.getKey(KEY.Store_Bag2));
        SaveData.Remove(KeyHelper.getKey(KEY.Store_Douga));
        SaveData.Remove(KeyHelper.getKey(KEY.Store_Drone));
        SaveData.Remove(KeyHelper.getKey(KEY.Maxinventory));
        mainstatus.MAXInventory = 6;
        SaveData.Save();
        // The snapshot from ToArray keeps the loop valid if itemupdate changes itemlist.item.
        foreach (itemdata item in itemlist.item.ToArray())
        {
            if (item.id == 22)
            {
                int[] count = { 0 };
                Inventory.itemupdate(item, 1, count);
            }
        }
        SceneResetBtn();
    }
    //-------バギー-------------
    public void BuggyPosSetBtn()
    {
        // Does nothing while movemode is 跨ぎ. Otherwise it stores the chosen scene name under
        // KEY.initBuggyScene and removes the stored buggy position and facing, so no values from
        // the previous scene stay paired with the new one. It then saves and reloads the active
        // scene.
        if (move.movemode != (int)MOVEMODE.跨ぎ)
        {
            string scenename = drop_buggyscenelist.options[drop_buggyscenelist.value].text;
            SaveData.SetString(KeyHelper.getKey(KEY.initBuggyScene), scenename);
            SaveData.Remove(KeyHelper.getKey(KEY.initBuggyPos));
            SaveData.Remove(KeyHelper.getKey(KEY.initBuggyMuki));
            SaveData.Save();
            SceneResetBtn();
        }
    }
    public void AllResetBtn()
    {
        // Resets in three layers. First, named SaveData keys and the three key helpers, which are
        // then saved. Second, static fields on other classes, which survive scene loads and so are
        // set here one by one. Third, every PlayerPrefs entry. main2 is then loaded by name.
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            _buggy.GetComponent<buggy>().mode = 2;
        }
        else
        {
            move.movemode = (int)MOVEMODE.通常;
        }
        //ワープポイント解放
        SaveData.Remove("warp_1");
        SaveData.Remove("warp_2");
        SaveData.Remove("warp_3");
        SaveData.Remove("warp_4");

        //ヌッポ解放
        SaveData.Remove("noppo_main_b6");
        SaveData.Remove("noppo_main_d8");
        KeyHelper.keyInitialize();
        StoryKeyHelper.keyInitialize();
        GoalKeyHelper.keyInitialize();
        SaveData.Save();

        map.X = 0; map.Y = 0;
        // MapPointSetBtn indexes map.sel and would throw on null, so it depends on map.sel being
        // assigned again before it runs.
        map.sel = null;

        //ウェポン
        weaponbtn.gun = false;
        weaponbtn.knife = false;
        weaponbtn.stone = false;

        //パラメーター
        mainstatus.MAXHP = 6;
        mainstatus.MAXbattery = 6;
        mainstatus.time = 0;
        mainstatus.MAXInventory = 6;
        HP.hp = -1;
        battery.Battery = -1;
        buggy.buggybattery = 0f;
        // movemode is forced to 通常 here whichever branch ran at the start, so it ends as 通常 even
        // after the 跨ぎ branch.
        move.movemode = (int)MOVEMODE.通常;

        //レーダー
        itemRadar.rader = false;
        // The hot and cold timers go back to 120 with their flags off.
        SystemScript.koukaTime_hot = 120;
        SystemScript.koukaFlag_hot = false;
        SystemScript.koukaTime_cold = 120;
        SystemScript.koukaFlag_cold = false;

        mainstatus.Deadcount = 0;
        // PlayerPrefs.DeleteAll runs after SaveData.Save and just before the scene load, so any
        // values SaveData keeps in PlayerPrefs are removed as well.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("main2");
    }
    public void moveEndingBtn(int no)
    {
        // The ending number comes from the button's argument. It is stored under KEY.endingKind
        // and saved before the ending scene is loaded by name.
        SaveData.SetInt(KeyHelper.getKey(KEY.endingKind), no);
        SaveData.Save();
        SceneManager.LoadScene("ending");
    }
    public void nextPageBtn()
    {
        // Switches between the two pages. If Debug1 is showing, Debug2 replaces it. In every other
        // case, including both pages hidden, Debug1 is shown and Debug2 is hidden.
        if (Debug1.activeSelf)
        {
            Debug1.SetActive(false);
            Debug2.SetActive(true);
        }
        else
        {
            Debug1.SetActive(true);
            Debug2.SetActive(false);
        }
    }
}
