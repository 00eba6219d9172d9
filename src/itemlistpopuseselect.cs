/*
 * Asks whether a battery item from the main list goes to the player's own battery or to the buggy.
 * tukau opens this popup and calls setDesc; useMe or useBuggy then applies the charge, consumes
 * one unit, saves the new level and hides the popup. When the target is already full, an alert is
 * shown and the popup stays open with the item kept. A mouse release that doesn't hit
 * itemList_popup_base3 closes it after 0.1 s without a sound.
 */
using UnityEngine;
using System.Collections.Generic;          // for list
using UnityEngine.UI;       // for UI

public class itemlistpopuseselect : MonoBehaviour
{
	itemdata data;
	public Image itemImage;
	public Text itemName;
	public Text itemNum;
	public GameObject alertWindow;
	public Text[] languageObjects;

	void Start() {
		if (SystemScript.language == LANGUAGE.jp) { // 日本語
			languageObjects[0].text = "どちらに　使用しますか？";
			languageObjects[1].text = "自身のバッテリー";
			languageObjects[2].text = "バギーのバッテリー";
			languageObjects[3].text = "所持";
		} else { // その他の言語
			languageObjects[0].text = "Which do you use to?";
			languageObjects[1].text = "Own space suit";
			languageObjects[2].text = "Buggy";
			languageObjects[3].text = "Have";
		}		
	}

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			
			Ray ray = new Ray();
			RaycastHit hit = new RaycastHit();
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast( ray.origin, ray.direction, out hit,Mathf.Infinity)) {
				if(hit.collider.gameObject.name=="itemList_popup_base3" ){
					return;
				}
				
			}
			Invoke ("rug",0.1f);
		}
	}

	/// <summary>
	/// data must be set here before useMe or useBuggy, which read its kouka and id.
	/// </summary>
	public void setDesc(itemdata d){
		data = d;
		itemImage.sprite = Resources.Load<Sprite> (d.gazou);
		itemImage.GetComponent<Image> ().preserveAspect = true;
		itemNum.text = d.Istock.ToString();
		itemName.text = d.name;
	}

	public void useMe(){
		// Amounts match the direct refill in itemlistpopbtn: kouka 1 gives 160, 2 gives 80 and any
		// other value 40.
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
			if(data.kouka == 1){
				GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (160);
			}else if(data.kouka == 2){
				GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (80);
			}else{
				GameObject.FindGameObjectWithTag ("battery").GetComponent<battery> ().BatteryRC (40);
			}
			useItem (data.id);

			SaveData.SetInt (KeyHelper.getKey (KEY.initBattery), battery.Battery);
			SaveData.Save();
			gameObject.SetActive (false);

		}
	}
	public void useBuggy(){
		// The buggy charge counts as full at 1. Kouka 1, 2 and any other value add 1, 0.8 and 0.6
		// through buggy.BatteryRC, and the level is saved as a float under initBuggyBattery.
		if (buggy.buggybattery >= 1f) {
			if(SystemScript.language == LANGUAGE.jp){
				alertWindow.transform.Find("Text").GetComponent<Text>().text = "バギーの充電は満タンです。";
				alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="はい";
			}else{
				alertWindow.transform.Find("Text").GetComponent<Text>().text = "Charging of the buggy is full";
				alertWindow.transform.Find("okbtn").transform.Find("Text").GetComponent<Text>().text="OK";
			}
			setSE.SE (3);
			alertWindow.SetActive (true);
		} else {
			setSE.SE (10);
			if(data.kouka == 1){
				buggy.BatteryRC(1);
			}else if(data.kouka == 2){
				buggy.BatteryRC(0.8f);
			}else{
				buggy.BatteryRC(0.6f);
			}
			useItem (data.id);

			SaveData.SetFloat (KeyHelper.getKey(KEY.initBuggyBattery), buggy.buggybattery);
			SaveData.Save();
			gameObject.SetActive (false);

		}
	}


	/// <summary>
	/// Same as itemlistpopbtn.useItem: a snapshot of itemlist.item, with one mode-2 update of count
	/// 1 for every entry carrying the id.
	/// </summary>
	void useItem(int id){
		foreach(itemdata idata in itemlist.item.ToArray()){
			if(idata.id == id){
				Inventory.itemupdate (idata, 2, new int[]{1});
			}
		}
	}
	
	
	public void rug(){
		gameObject.SetActive (false);
	}
	
}
