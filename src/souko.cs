/*
 * Runs a storage screen that moves items of the stock category between a chest and the player's
 * bag, stored as two counts on each entry of the shared itemlist.item list: Sstock for the chest
 * and Istock for the bag. set() rebuilds the chest and bag lists from that shared list, fills the
 * button arrays, updates the weight slider and restores any focused selection. detail() records
 * the chosen item and direction (mode 1 chest to bag, mode 2 bag to chest) and works out the limit
 * MAX. The plus, minus and MAX buttons edit the amount in the input field within that limit.
 * SOUKO() and ALLC() change the counts, save the list through SaveData and call set() again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class souko : MonoBehaviour
{
    // ボタンのオブジェクトの配列
    public GameObject[] chestbtn;
    /// <summary>
    /// set() fills these buttons by index, so chestbtn needs at least as many entries as there are
    /// chest items, and bagbtn at least as many as there are bag items.
    /// </summary>
    public GameObject[] bagbtn;

    // アイテムリストから持ってきたデータを格納
    private itemdata data;

    //取り出すか入れるかモードを呼び出す変数
    [System.NonSerialized]public int selectIndex = -1;
    /// <summary>
    /// Mode 0 means nothing is selected, 1 means chest to bag, and 2 means bag to chest; plus,
    /// minus and all return early while it is 0.
    /// </summary>
    private int mode;

    // 複数の配列に表示するアイテムを分けて記録しておく
    // 最初は空
    private List<itemdata> chest = new List<itemdata>();//その名の通りchest箱に入ってるアイテムののリスト
    private List<itemdata> bag = new List<itemdata>();//主人公の持ち物欄に入っているアイテムのリスト

    // 選択中の商品のテクスチャ
    public GameObject itemThumbnail;

    // テキスト
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t4;
    
    // 入力フィールド
    public InputField inp;

    // ウエイトスライダー
    public Slider slider;
    public GameObject fill;
    /// <summary>
    /// This is the total weight carried in the bag, the sum of Istock times weight over the bag
    /// items, and set() recomputes it on every call.
    /// </summary>
    int weight;
    public Sprite S1;
    public Sprite S2;

    // UI
    public GameObject alertWindow;
    public GameObject storeWindow;

    //言語切り替え
    public Text[] languageObjects;

    /// <summary>
    /// This is the largest amount the current selection may move; 0 blocks the plus and MAX
    /// buttons.
    /// </summary>
    int MAX;

    // Use this for initialization
    void Start()
    {
        if (SystemScript.language == LANGUAGE.jp)//言語が日本語だったら
        {
            languageObjects[0].text = "倉庫";
            languageObjects[1].text = "全てを\nCHESTに追加";
            languageObjects[2].text = "重さ";
            languageObjects[4].text = "はい";
            languageObjects[5].text = "強化";
            languageObjects[6].text = "加工";
            t4.text = "BAGに追加";
        }
        else//言語が英語だったら
        {
            languageObjects[0].text = "CHEST";
            languageObjects[1].text = "Add all bag item in the CHEST";
            languageObjects[2].text = "Weight";
            languageObjects[4].text = "OK";
            languageObjects[5].text = "Upgrade";
            languageObjects[5].GetComponent<LetterSpacing>().spacing = 0;
            languageObjects[6].text = "Processing";
            languageObjects[6].GetComponent<LetterSpacing>().spacing = 0;
            t4.text = "Add to BAG";
        }
        // Clearing the selection before the first set() keeps it from refocusing a button.
        selectIndex = -1;
        mode = 0;
        set();
    }

    public void set()//箱のアイテムを読み込むスクリプト
    {
        //これらのスクリプトは商売画面の再ロードの際にすでに入っているもの削除したりしてスクリプトを再度すみずみまで読ませている
        weight = 0;
        // New lists and cleared texts on each call keep a reload from adding the same items twice
        // or showing the previous item's details.
        chest = new List<itemdata>();
        bag = new List<itemdata>();
        t1.text = string.Empty;
        t2.text = string.Empty;
        t3.text = string.Empty;
        inp.text = string.Empty;
        data = new itemdata();
        itemThumbnail.GetComponent<Image>().enabled = false;

        for (int i = 0; i < itemlist.item.Count; i++)
        {
            // An item with both counts above zero appears in both lists; only bag stock adds
            // weight, for example Istock 3 at weight 2 adds 6.
            if (itemlist.item[i].Istock > 0)
            {
                if (itemlist.item[i].cate == (int)CATE.stock)
                {
                    bag.Add(itemlist.item[i]);
                    weight += itemlist.item[i].Istock * itemlist.item[i].weight;
                }
            }
            if (itemlist.item[i].Sstock > 0)
            {
                if (itemlist.item[i].cate == (int)CATE.stock)
                {
                    chest.Add(itemlist.item[i]);
                }
            }
        }

        //リセット
        for (int i = 0; i < chestbtn.Length; ++i)
        {
            // Every button is reset first, so buttons past the new list lengths do not keep items
            // from the last load.
            chestbtn[i].GetComponent<chestbtn>().reset();
        }

        for (int i = 0; i < bagbtn.Length; ++i)
        {
            bagbtn[i].GetComponent<bagbtn>().reset();
        }

        //アイテムリストをロード
        for (int i = 0; i < bag.Count; ++i)
        {
            bagbtn[i].GetComponent<bagbtn>().btnset(bag[i]);
        }

        for (int i = 0; i < chest.Count; ++i)
        {
            chestbtn[i].GetComponent<chestbtn>().btnset(chest[i]);
        }

        //重さのスライダーを更新する
        slider.maxValue = mainstatus.MAXWeight;
        slider.value = weight;
        // This is an integer percentage, so weight 161 with MAXWeight 200 gives 80 and keeps S1,
        // while 162 gives 81 and switches to S2.
        if (weight * 100 / mainstatus.MAXWeight > 80)
        {
            fill.GetComponent<Image>().sprite = S2;
        }
        else
        {
            fill.GetComponent<Image>().sprite = S1;
        }

        //選択中のアイテムを再表示
        if (selectIndex >= 0)
        {
            if (mode == 1)
            {
                if (this.chestbtn[this.selectIndex] != null)
                {
                    chestbtn cb = this.chestbtn[this.selectIndex].GetComponent<chestbtn>();
                    // A button left empty by the reset has no name, because its list became
                    // shorter, so focus and details are skipped for it.
                    if (cb.data.name != null)
                    {
                        cb.setForcus();
                        detail(cb.data,mode);
                    }
                }
            }
            else if (mode == 2)
            {
                if (this.bagbtn[this.selectIndex] != null)
                {
                    bagbtn bb = this.bagbtn[this.selectIndex].GetComponent<bagbtn>();
                    if (bb.data.name != null)
                    {
                        bb.setForcus();
                        detail(bb.data,mode);
                    }
                }
            }
        }
    }

    public void detail(itemdata d, int m)
    {
        itemThumbnail.GetComponent<Image>().enabled = true;
        itemThumbnail.GetComponent<Image>().sprite = Resources.Load<Sprite>(d.gazou);
        itemThumbnail.GetComponent<Image>().SetNativeSize();
        t1.text = d.name;
        t2.text = d.exp;
        t3.text = d.weight.ToString();
        // Each new selection starts at an amount of 1, unless the weight check below empties the
        // field.
        inp.text = "1";
        data = d;

        if (m == 1)
        {
            mode = 1;

            // A bag without room for one of the item leaves the field empty, so a move cannot start.
            if (mainstatus.MAXWeight - weight < d.weight)
            {
                MAX = 0;
                inp.text = string.Empty;
            }
            else
            {
                // Free weight divided by item weight, capped by chest stock: MAXWeight 100, weight
                // 70 and item weight 4 give 30 / 4 = 7, and Sstock 5 lowers that to 5.
                MAX = (mainstatus.MAXWeight - weight) / d.weight;
                if (MAX > d.Sstock)
                {
                    MAX = d.Sstock;
                }
            }

            if (SystemScript.language == LANGUAGE.jp)
            {
                t4.text = "BAGに追加";
            }
            else
            {
                t4.text = "Add to BAG";
            }
        }
        else if (m == 2)
        {
            mode = 2;

            // A move into the chest has no weight check, so the limit is the whole bag stock.
            MAX = d.Istock;

            if (SystemScript.language == LANGUAGE.jp)
            {
                t4.text = "倉庫に追加";
            }
            else
            {
                t4.text = "Add to CHEST";
            }
        }
    }

    // ＋ボタン
    public void plus()
    {
        setSE.SE(4);
        if (mode == 0)
        {
            return;
        }

        if (MAX == 0)
        {

            if (SystemScript.language == LANGUAGE.jp)
            {
                alertWindow.transform.Find("Text").GetComponent<Text>().text = "これ以上移動するアイテムを増やせません";
            }
            else
            {
                alertWindow.transform.Find("Text").GetComponent<Text>().text = "You can't add more items to move.";
            }
            setSE.SE(3);
            alertWindow.SetActive(true);

            return;
        }

        // An empty field goes to 1; any other value rises by one only while it is below MAX, and
        // at MAX the alert shows instead.
        if (inp.text == string.Empty)
        {
            inp.text = "1";
        }
        else
        {
            if (int.Parse(inp.text) < MAX)
            {
                int n = int.Parse(inp.text);
                n++;
                inp.text = n.ToString();
            }
            else
            {

                if (SystemScript.language == LANGUAGE.jp)
                {
                    alertWindow.transform.Find("Text").GetComponent<Text>().text = "これ以上移動するアイテムを増やせません";
                }
                else
                {
                    alertWindow.transform.Find("Text").GetComponent<Text>().text = "You can't add more items to move.";
                }
                setSE.SE(3);
                alertWindow.SetActive(true);
            }
        }
    }

    // −ボタン
    public void minus()
    {
        setSE.SE(4);
        if (mode == 0)
        {
            return;
        }

        if (inp.text == string.Empty)
        {
        }
        else if (inp.text == "1")
        {
            inp.text = string.Empty;
        }
        else
        {
            int n = int.Parse(inp.text);
            n--;
            inp.text = n.ToString();
        }
    }

    // MAXボタン
    public void all()
    {
        setSE.SE(4);
        if (mode == 0)
        {
            return;
        }

        if (MAX == 0)
        {
            return;
        }

        inp.text = MAX.ToString();
    }

    //1つのアイテムを入れたり出したりするスクリプト
    public void SOUKO()
    {
        // An empty field means no amount was chosen, so nothing changes and no sound plays.
        if (inp.text == string.Empty)
        {
            return;
        }
        // A typed amount above MAX moves MAX, as the MAX button would.
        if (int.Parse(inp.text) > MAX) inp.text = MAX.ToString();
        setSE.SE(12);

        List<itemdata> itms = itemlist.item;
        if (mode == 1)
        {
            // The item is already in the bag when any bag entry has its id; a new kind of item
            // needs a free slot, because MAXInventory is compared with the number of distinct bag
            // items.
            bool inBag = false;
            for (int i = 0; i < bag.Count; ++i)
            {
                if (bag[i].id == data.id)
                {
                    inBag = true;
                }
            }

            for (int i = 0; i < itms.Count; ++i)
            {
                if (!inBag)
                {
                    // The check runs on the first pass, so a full bag returns before any count
                    // changes.
                    if (mainstatus.MAXInventory <= bag.Count && inBag == false)
                    {
                        if (SystemScript.language == LANGUAGE.jp)
                        {
                            alertWindow.transform.Find("Text").GetComponent<Text>().text = "BAGのアイテム枠がいっぱいです";

                        }
                        else
                        {
                            alertWindow.transform.Find("Text").GetComponent<Text>().text = "Item type of bag is full";
                        }
                        setSE.SE(3);
                        alertWindow.SetActive(true);

                        return;
                    }
                }

                if (data.id == itms[i].id)
                {
                    itemdata itm = itms[i];
                    // The chest loses the amount and the bag gains it; the list is written back
                    // and saved before the screen is rebuilt.
                    itm.Sstock -= int.Parse(inp.text);
                    itm.Istock += int.Parse(inp.text);
                    itms[i] = itm;
                    itemlist.item = itms;
                    SaveData.SetList(KeyHelper.getKey(KEY.itemlist), itms);
                    SaveData.Save();
                    // With the chest stock used up, the item has no chest button after set(), so
                    // the focus marker is destroyed and the selection cleared; otherwise detail()
                    // reselects the updated item, which recomputes MAX from the new weight.
                    if(itm.Sstock <= 0)
                    {
                        if (GameObject.Find("souko_0003_itemForcus(Clone)"))
                        {
                            Destroy(GameObject.Find("souko_0003_itemForcus(Clone)"));
                        }
                        selectIndex = -1;
                        set();
                    }
                    else
                    {
                        set();
                        detail(itm,1);
                    }
                    // The loop stops at the first entry whose id matches.
                    break;
                }
            }
        }
        else if (mode == 2)
        {
            for (int i = 0; i < itms.Count; ++i)
            {
                if (data.id == itms[i].id)
                {
                    itemdata itm = itms[i];
                    // This mirrors mode 1: the bag loses the amount and the chest gains it.
                    itm.Sstock += int.Parse(inp.text);
                    itm.Istock -= int.Parse(inp.text);
                    itms[i] = itm;
                    itemlist.item = itms;
                    SaveData.SetList(KeyHelper.getKey(KEY.itemlist), itms);
                    SaveData.Save();
                    // When the bag stock reaches zero, the item leaves the bag list, so the focus
                    // and the selection are cleared just as in mode 1.
                    if(itm.Istock <= 0)
                    {
                        if (GameObject.Find("souko_0003_itemForcus(Clone)"))
                        {
                            Destroy(GameObject.Find("souko_0003_itemForcus(Clone)"));
                        }
                        selectIndex = -1;
                        set();
                    }
                    else
                    {
                        set();
                        detail(itm,2);
                    }
                    break;
                }
            }

        }
    }

    //My bagに入ったままになってる道具や武器を、
    //全て倉庫に押し戻すスクリプト
    public void ALLC()
    {
        // Every stock item's bag count moves into its chest count at once, with no limit; the list
        // is saved, and then focus and selection are cleared before the rebuild, which leaves the
        // bag empty and its weight at 0.
        setSE.SE(12);
        List<itemdata> itms = itemlist.item;
        for (int i = 0; i < itemlist.item.Count; i++)
        {
            if (itemlist.item[i].cate == (int)CATE.stock)
            {
                itemdata itm = itms[i];
                itm.Sstock += itm.Istock;
                itm.Istock = 0;
                itms[i] = itm;
            }

        }
        itemlist.item = itms;
        SaveData.SetList(KeyHelper.getKey(KEY.itemlist), itms);
        SaveData.Save();
        if (GameObject.Find("souko_0003_itemForcus(Clone)")){
            Destroy(GameObject.Find("souko_0003_itemForcus(Clone)"));
        }
        selectIndex = -1;
        set();
    }

    //警告用ウィンドウを閉じるスクリプト
    public void AlertCloseBtn()
    {
        // This hides the alert that plus(), minus() and SOUKO() show when a move is refused.
        alertWindow.SetActive(false);
    }

    //開発中用のウィンドウを閉じるスクリプト
    public void storeWindowCloseBtn()
    {
        storeWindow.SetActive(false);
    }
}
