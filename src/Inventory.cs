  /*
   * Keeps the player's carried items in three static lists and draws them as buttons plus a weight
   * slider. Start sets the inventory cap from saved bag flags and resets the drone entry. Then
   * itemload splits itemlist.item into two lists: Invent holds stock-category items, which count
   * toward weight, and other holds the rest. The static itemupdate changes counts, adjusts weight,
   * keeps both lists in step and saves. It and updateitem only raise updateflag, and the next
   * Update redraws everything and clears the flag.
   */
  using UnityEngine.UI;
  using UnityEngine;

  using System.Collections.Generic;
  public class Inventory : MonoBehaviour
  {
  	public	Slider slider;

  	/// <summary>
  	/// Points at itemlist.item. itemupdate indexes it by item id, so each entry's position must
  	/// equal its id.
  	/// </summary>
  	public static List<itemdata> item;//持ち物インスタンス
  	public static List<itemdata> Invent;
  	public static List<itemdata> other;
  	public GameObject[] mainbtn;
  	public GameObject[] otherbtn;

  	public GameObject fill;//スライダーのバー
  	public Sprite S1;
  	public Sprite S2;
  	int maincun=0;
  	int othercun=0;

  	itemdata data;
  	/// <summary>
  	/// Set to 1 to request one redraw in Update, which puts it back to 0.
  	/// </summary>
  	public  static int updateflag;
  	/// <summary>
  	/// Sum of unit weight times Istock over stock-category items only.
  	/// </summary>
  	public static int weight=0;
  	// Use this for initialization
  	void Start () {

  		// Delayed by 0.1 seconds, so the two lists created below already exist when itemload adds
  		// to them.
  		Invoke ("itemload",0.1f);

  		Invent = new List<itemdata>();
  		other = new List<itemdata>();


        // Saved cap, default 6. One bag raises it to 9 and both bags to 12; the two checks below
        // reach the same result in either order.
        mainstatus.MAXInventory = SaveData.GetInt(KeyHelper.getKey(KEY.Maxinventory), 6);


        bool bag1 = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Bag1));
        bool bag2 = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Bag2));
  		if(bag1 == true)
  		{
  			if (bag2 == true) {
  				mainstatus.MAXInventory = 12;				
  			}
  			else
  			{
  				mainstatus.MAXInventory = 9;
  			}
  		}
  		if(bag2 == true)
  		{
  			if (bag1 == true) {
  				mainstatus.MAXInventory = 12;
  			}
  			else
  			{
  				mainstatus.MAXInventory = 9;
  			}
  		}
  		for(int i=0;i<other.Count;i++)
  		{
  			if(other[i].cate==(int)CATE.weapon)
  			{

  			}
  		}

        bool drone = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Drone));
        if (drone == true)
        {
            // Drone id 22 gets its stock reset to 1 and saved.
            foreach (itemdata data in itemlist.item.ToArray())
            {
                if (data.id == 22)
                {
                    List<itemdata> items = itemlist.item;
                    for (int i = 0; i != items.Count; i++)
                    {
                        if (items[i].id == 22)
                        {
                            itemdata droneItem = items[i];
                            droneItem.Istock = 1;
                            items[i] = droneItem;
                            break;
                        }
                    }
                    itemlist.item = items;
                    SaveData.SetList<itemdata>(KeyHelper.getKey(KEY.itemlist), items);
                    SaveData.Save();
                }
            }
        }
//↑無くしてはいけないデータの戻す処置
  	}

  	// Update is called once per frame
  	void Update () {
  		if(updateflag==1)
  		{
  			slider.maxValue=mainstatus.MAXWeight;
  			slider.value=weight;
  			// Switches the bar sprite above 80 percent: weight 41 of 50 gives 82 and picks S1,
  			// while 40 gives exactly 80 and keeps S2.
  			if(weight*100/mainstatus.MAXWeight>80)
  			{
  				fill.GetComponent<Image> ().sprite = S1;
  			}
  			else
  			{
  				fill.GetComponent<Image> ().sprite = S2;
  			}
//全部いったん消す
  			mainbtn[0].GetComponent<mainitembtn>().namedel();//Invent管理変数との互換性を保つために呼ばなむと処理おかしくなる・・・
  			// Clears 12 slots in each array, so both arrays need at least 12 entries; the fills
  			// below put list entry i in slot i.
  			for (int i = 0; i < 12; i++) {
  				mainbtn [i].GetComponent<mainitembtn> ().btndel ();
  				otherbtn [i].GetComponent<otheritembtn> ().btndel ();
  			}
//壊した後ボタンをセットする
  			for(int i=0;i<Invent.Count;i++)
  			{
  				mainbtn[i].GetComponent<mainitembtn>().btnset(Invent[i]);
  			}
  			for(int i=0;i<other.Count;i++)
  			{
  				otherbtn[i].GetComponent<otheritembtn>().btnset(other[i]);
  				if (other[i].id == 17) {
  					Text st = GameObject.Find ("stonetext").GetComponent<Text> ();
  					itemdata data = other [i];
  					st.text = data.Istock.ToString ();
  				}
  			}
  			updateflag=0;
  		}   
  	}

    //バックの中身を取得
  	public void itemload()
  	{
  		item=itemlist.item;
  		// Weight is rebuilt from zero, and only items with Istock above 0 are listed. The lists
  		// are not cleared here, so this runs once after Start creates them.
  		weight = 0;

  		for (int i = 0; i < item.Count; i++) {
  			if (item [i].Istock > 0) {
  				if (item [i].cate == (int)CATE.stock) {
  					weight += (item[i].weight *item [i].Istock);
  					Invent.Add(item[i]);
  				}
  				else{
  					other.Add(item[i]);
  				}
  			}
  		}

  		GameObject.Find ("weapon1").GetComponent<weaponbtn>().setweapon();
  		GameObject.Find("itemRadarM").GetComponent<itemRadar>().setradar();

  		updateflag = 1;

  	}
  	//アイテム数変更時に呼出
  	public void updateitem()
  	{
  		updateflag = 1;
  	}


  	//アイテムを引数に元にリストを編集・保存する
  	//引数の内容　d 更新したいデータのキー(idをそのままぶち込めばok),mode 0=追加 1=削除 2=減少,cun 変更する個数
  	public static void itemupdate(itemdata d,int mode,int[] cun){

  		// Only cun[0] is read, and the entry is found as item[d.id].
  		item = itemlist.item;

  		if (mode == 0) {//アイテムを取得したとき
  			// Weight is added here for cate 0, as modes 1 and 2 subtract it.
  			itemdata test=item[d.id];

  			// A first pickup (Istock 0) appends to Invent. A repeat pickup raises the count and
  			// replaces the matching Invent entry.
  			if (test.cate == (int)CATE.stock) {//戦闘系アイテム
  				weight += test.weight * cun[0];
  				if (test.Istock == 0) {
  					test.Istock += cun[0];
  					item [d.id] = test;
  					Invent.Add (test);
  				} else {
  					test.Istock += cun [0];
  					item [d.id] = test;
  					for (int i = 0; i < Invent.Count; i++) {
  						if (Invent [i].id == test.id) {
  							Invent[i]=test;
  						}
  					}
  				}
  			} else {// 強化系アイテムなど　その他アイテム　消費する系のアイテム
  				if (test.Istock == 0) {
  					test.Istock += cun [0];
  					item [d.id] = test;
  					other.Add (test);
  				} else if(test.id!=22){//再取得ドローン以外のみ
  					test.Istock += cun [0];
  					item [d.id] = test;
  					for (int i = 0; i < other.Count; i++) {
  						if (other[i].id == test.id) {
  							other[i]=test;
  						}
  					}
  				}

  				if (test.kouka == 1) {
  					GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().text (1);
  				}
  				if (test.kouka == 2) {
  					GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().text (3);
  				}
  				if (test.kouka == 8) {
  					GameObject.Find ("itemRadarM").GetComponent<itemRadar> ().setradar ();
  				}
  				if (test.kouka == 3||test.kouka==5) {
					if (GameObject.Find ("weapon1")) {
						GameObject.Find ("weapon1").GetComponent<weaponbtn> ().setweapon ();
					}
  				}
  			}




  		}
  		else if (mode == 1) {//アイテムを消費するとき
  			itemdata test=item[d.id];
  			if (test.cate == (int)CATE.stock) {
  				// Takes off the weight of the whole remaining stack, whatever cun holds.
  				weight -= (test.weight *test.Istock);
  				test.Istock = 0;
  				item [d.id] = test;
  				if (test.Istock == 0) {
  					for (int i = 0; i < Invent.Count; i++) {
  						if (Invent[i].id == test.id) {
  							Invent.RemoveAt (i);
  						}
  					}
  				}
  			}
  			else{
  				test.Istock = 0;
  				item [d.id] = test;

  				if (test.Istock == 0) {
  					for (int i = 0; i < other.Count; i++) {
  						if (other[i].id == test.id) {
  							other.RemoveAt(i);
  						}
  					}
  				}
  			}
  		}
  		else if (mode == 2) {//アイテムの数が変わるとき
  			itemdata test=item[d.id];
  			// Weight drops by cun[0] units first. For example, with Istock 3, cun 3 and unit
  			// weight 2, this takes 6 off and leaves 0; the mode 1 call then subtracts 2 times 0.
  			test.Istock-= cun[0];
  			weight -= (test.weight * cun [0]);
  			item[d.id]=test;

  			if(test.cate==(int)CATE.stock)
  			{
  				if (test.Istock <= 0) {
  					itemupdate (test, 1, cun);
  				} else {
  					for (int i = 0; i < Invent.Count; i++) {
  						if (Invent [i].id == test.id) {
  							Invent[i]=test;
  						}
  					}
  				}
  			}
  			else{
  				if (test.Istock<=0) {//在庫０になったのでアイテム削除
  					itemupdate (test, 1, cun);
  				} else {
  					for (int i = 0; i < other.Count; i++) {
  						if (other [i].id == test.id) {
  							other[i]=test;
  						}
  					}
  				}
  			}
  		}
  		itemlist.item = item;
  		updateflag = 1;

        // Every mode ends by writing back, requesting a redraw and saving; a nested mode 1 call
        // saves once more.
        SaveData.SetList<itemdata>(KeyHelper.getKey(KEY.itemlist), item);
        SaveData.Save();

  	}
  }
