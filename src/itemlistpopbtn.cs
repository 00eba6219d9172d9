/*
 * Drives the Use and Dump buttons of the item popup. mainnoset or othernoset must run first: each
 * stores an index into one inventory list, sets the other index to -1 and relabels the buttons.
 * tukau then branches on the selected item's kouka value. It either hands battery items to the
 * itemlistpopuseselect popup or applies the effect itself, consuming one unit through useItem and
 * writing the new state to SaveData. suteru discards a main-list item, directly when one is held
 * or through the itemlistpopsuteru quantity popup.
 */
using UnityEngine;
using System.Collections.Generic;          // for list
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class itemlistpopbtn : MonoBehaviour
{
	/// <summary>
	/// Exactly one of these is a valid index at a time; the other is -1 and tells tukau whether the
	/// item comes from Inventory.Invent or Inventory.other.
	/// </summary>
	int mainno;  int otherno;
	public GameObject suterupop;
	public GameObject selectpop;
	public GameObject dronepop;
	public Text   tukaubtntext;
	public GameObject suterubtn;
	public GameObject coldDrink;
	public GameObject hotDrink;
	
	public GameObject Wbtn1;
	public GameObject Wbtn2;
	public GameObject Wbtn3;
	public GameObject alertWindow;


	public void tukau(){

		// In the 停止 movement mode the button does nothing, not even its click sound.
		if(move.movemode==(int)MOVEMODE.停止){ return; }

		setSE.SE (0);
		// select becomes true in 跨ぎ mode or while buggy.batteryuseflag is set; it only survives
		// for main-list items with kouka 1 to 3.
		bool select=false;   // 移動用バッテリー自身かバギーか選択させる
		if (move.movemode == (int)MOVEMODE.跨ぎ) {  // 水中モードなら選択
			select=true;
		} else if (buggy.batteryuseflag) {   // バギーモードへのチェンジもしくはバギーモード
			select=true;
		}

		// 移動用バッテリーの使用は選択
		if (mainno != -1) {
			if(Inventory.Invent [mainno].kouka>=1 && Inventory.Invent [mainno].kouka<=3 ){
				// The choice popup takes over here: select stays true, so the direct-use block
				// below is skipped and itemlistpopuseselect applies and consumes the item. When
				// select is false, these items fall through to the direct refill instead.
				if(select){
					selectpop.SetActive (true);
					selectpop.GetComponent<itemlistpopuseselect> ().setDesc (Inventory.Invent [mainno]);
				}
			} else {
				select=false;
			}
		} else {
			select=false;
		}

		// Reached for other-list items, for main items outside kouka 1 to 3, and for battery items
		// when no choice is needed.
		if(!select) {   // バギー用アイテムの使用
			if (mainno == -1) {  // メイン持ち物にないアイテム

				// Each kouka value matches at most one of these checks; a value outside 1 to 7
				// does nothing.
				if (Inventory.other [otherno].kouka == 1) {
					GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().text (1);
				}
				if (Inventory.other [otherno].kouka == 2) {
					GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().text (3);
				}
				if (Inventory.other [otherno].kouka == 3) {

					Wbtn1.GetComponent<weaponbtn> ().weapon1 ();

				} else if (Inventory.other [otherno].kouka == 4) {

					Wbtn2.GetComponent<weaponbtn> ().weapon2 ();

				} else if (Inventory.other [otherno].kouka == 5) {
					Wbtn3.GetComponent<weaponbtn> ().weapon3 ();

				} 
				if (Inventory.other [otherno].kouka == 6) {   // ドローン
					dronepop.GetComponent<itemdrone> ().Initialize ();  // 状態を初期化してね、という意味です。
					dronepop.SetActive (true);
				}
				if (Inventory.other [otherno].kouka == 7) {   // たんまつ情報
					GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().self ();

				}
			} else {
				// Kouka 1, 2 and 3 refill the battery by 160, 80 and 40 through BatteryRC. At or
				// above maxbattery the item is kept and a localized full-battery alert is shown.
				// For example, kouka 2 with Battery below max plays SE 10, calls BatteryRC(80),
				// removes one unit and saves battery.Battery under the initBattery key.
				if (Inventory.Invent [mainno].kouka == 1) {
				
					if (battery.Battery >= battery.maxbattery) {
						if(SystemScript.language == LANGUAGE.jp){
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "バッテリーは満タンです。";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="はい";
						}else{
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "The battery is full";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="OK";
						}
						setSE.SE (3);
						alertWindow.SetActive (true);
					} else {
						setSE.SE (10);
						GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (160);
						useItem (Inventory.Invent [mainno].id);

						SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), battery.Battery);
						SaveData.Save();
					}
				} else if (Inventory.Invent [mainno].kouka == 2) {
					if (battery.Battery >= battery.maxbattery) {
						if(SystemScript.language == LANGUAGE.jp){
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "バッテリーは満タンです。";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="はい";
						}else{
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "The battery is full";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="OK";
						}
						setSE.SE (3);
						alertWindow.SetActive (true);
					} else {
						setSE.SE (10);
						GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (80);
						useItem (Inventory.Invent [mainno].id);

						SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), battery.Battery);
						SaveData.Save();
					}
				} else if (Inventory.Invent [mainno].kouka == 3) {
					if (battery.Battery >= battery.maxbattery) {
						if(SystemScript.language == LANGUAGE.jp){
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "バッテリーは満タンです。";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="はい";
						}else{
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "The battery is full";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="OK";
						}
						setSE.SE (3);
						alertWindow.SetActive (true);
					} else {
						setSE.SE (10);
						GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (40);
						useItem (Inventory.Invent [mainno].id);
						
						SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), battery.Battery);
						SaveData.Save();
					}
				} else if (Inventory.Invent [mainno].kouka == 4) { // かいふくのおくすり
					// Same pattern for life: refuses at maxHP, otherwise calls RC(60), consumes
					// one unit and saves HP.hp.
					if(HP.hp >= HP.maxHP){
						if(SystemScript.language == LANGUAGE.jp){
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "ライフは満タンです。";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="はい";
						}else{
							alertWindow.transform.Find("Text").GetComponent<Text>().text = "Life is full";
							alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="OK";
						}
						setSE.SE (3);
						alertWindow.SetActive(true);
					}else{
					
						setSE.SE (11);
						GameObject.FindGameObjectWithTag ("hp").GetComponent<HP> ().RC (60);
						useItem (Inventory.Invent [mainno].id);
					
						SaveData.SetInt (KeyHelper.getKey (KEY.initHp), HP.hp);
						SaveData.Save();
					}
				} else if (Inventory.Invent [mainno].kouka == 5) { // コールドドリンク
					// Kouka 5 and 6 set a 120 timer and its flag in SystemScript, show the
					// indicator object with its Image fill reset to 1, consume one unit and save
					// only the flag. Main-list kouka values above 6 do nothing.
					setSE.SE (32);
					SystemScript.koukaTime_hot = 120; 
					SystemScript.koukaFlag_hot = true;
					coldDrink.SetActive (true);
					coldDrink.GetComponent<Image> ().fillAmount = 1;
					
					useItem (Inventory.Invent [mainno].id);

					SaveData.SetBool (KeyHelper.getKey (KEY.initHotDrinkFlag), SystemScript.koukaFlag_hot);
					SaveData.Save();
				} else if (Inventory.Invent [mainno].kouka == 6) {
					setSE.SE (32);
					SystemScript.koukaTime_cold = 120; 
					SystemScript.koukaFlag_cold = true;
					hotDrink.SetActive (true);
					hotDrink.GetComponent<Image> ().fillAmount = 1;
					
					useItem (Inventory.Invent [mainno].id);

					SaveData.SetBool (KeyHelper.getKey (KEY.initColdDrinkFlag), SystemScript.koukaFlag_cold);
					SaveData.Save();
				}
			}
		}
	}

	/// <summary>
	/// Iterates over a copy of itemlist.item, so the loop is unaffected if itemupdate changes that
	/// list; every entry with the given id gets one update call with mode 2 and count 1.
	/// </summary>
	void useItem(int id){
		foreach(itemdata item in itemlist.item.ToArray()){
			if(item.id == id){
				Inventory.itemupdate (item, 2, new int[]{1});
			}
		}
	}

	/// <summary>
	/// Relies on mainno, since othernoset hides the Dump button. With a single unit held the item
	/// is removed at once; otherwise the quantity popup is opened.
	/// </summary>
	public void suteru(){
		setSE.SE (0);
		if (Inventory.Invent [mainno].Istock == 1) {
			Inventory.itemupdate (Inventory.Invent [mainno], 2, new int[]{1});
		} else {
			suterupop.SetActive (true);
			suterupop.GetComponent<itemlistpopsuteru> ().suteruset (Inventory.Invent [mainno]);
		}
	}



	public void mainnoset(int n){
		mainno = n;
		otherno = -1;
		if(SystemScript.language == LANGUAGE.jp){
			tukaubtntext.text="つかう";
			suterubtn.transform.Find ("Text").GetComponent<Text>().text="すてる";
		}else{
			tukaubtntext.text="Use";
			suterubtn.transform.Find ("Text").GetComponent<Text>().text="Dump";
		}
		suterubtn.SetActive (true);
	}
	/// <summary>
	/// Kouka 1, 2, 6 and 7 are labelled Use; every other value, including the weapon values 3 to 5,
	/// is labelled Equip.
	/// </summary>
	public void othernoset(int n){
		mainno = -1;
		otherno = n;
		if(Inventory.other[otherno].kouka==1 || Inventory.other[otherno].kouka==2 || Inventory.other[otherno].kouka==6 || Inventory.other[otherno].kouka==7){
			if(SystemScript.language == LANGUAGE.jp){
				tukaubtntext.text="つかう";
			}else{
				tukaubtntext.text="Use";
			}
		}
		else{
			if(SystemScript.language == LANGUAGE.jp){
				tukaubtntext.text="装備";
			}else{
				tukaubtntext.text="Equip";
			}
		}
		suterubtn.SetActive (false);
	}


	
	// Update is called once per frame
	void Update () {
	
	}
}
