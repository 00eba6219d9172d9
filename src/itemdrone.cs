/*
 * Lets the player move stock-category items between the bag count (Istock) and a drone staging
 * count, then add the drone counts to Sstock and save. Initialize copies itemlist.item into list
 * and builds dronelist at the same indexes with zero stock. Every move edits both lists through
 * that shared index, and set rebuilds the buttons, bag weight and slider from them. detailBag and
 * detailDrone set mode and the limit MAX, which plus, minus, all and AddSendBtn use. Nothing
 * reaches itemlist.item until sendStock copies list back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
/// <summary>
/// Same fields as itemdata, but with a single stock: the count currently loaded on the drone.
/// </summary>
public struct itemdronedata
{
	public string name;
	public int id;
	public int weight;
	public int cate;

	public int kouka;
	public string exp;
	public int stock;
	public string gazou;
	public itemdronedata (string na, int i, int w, int ca, int k, string ex, int s, string g)
	{
		name = na;
		id = i;
		weight = w;
		cate = ca;
		kouka = k;
		exp = ex;
		stock = s;
		gazou = g;
	}
}
public class itemdrone : MonoBehaviour
{
	/// <summary>
	/// drone and bag are views rebuilt by set. They hold entries with stock above zero in the stock
	/// category, in list order, so position k matches button k.
	/// </summary>
	List<itemdronedata>		drone = new List<itemdronedata> ();
	List<itemdata>			bag = new List<itemdata> ();
	/// <summary>
	/// Working copy of itemlist.item. Because itemdata is a struct, edits here do not reach the
	/// static list until sendStock.
	/// </summary>
	List<itemdata>			list = new List<itemdata>();

	/// <summary>
	/// Parallel to list: index i in both lists describes the same item, and AddSendBtn, ALLC and
	/// sendStock rely on that.
	/// </summary>
	List<itemdronedata> dronelist;

	/// <summary>
	/// Position of the selected button within dronebtn or bagbtn, or -1 for none. set uses it
	/// together with mode to restore focus after a rebuild.
	/// </summary>
	[NonSerialized]
	public int selectIndex = -1;

	public GameObject[] dronebtn,bagbtn;
	itemdata data;
	itemdronedata dronedata;
	/// <summary>
	/// 0 means nothing is selected, 1 a drone item held in dronedata, 2 a bag item held in data.
	/// </summary>
	int mode;

	/// <summary>
	/// Total weight of the stock-category items in the bag, summed by set.
	/// </summary>
	int weight;

	public GameObject itemThumbnail;
	public Text itemName,itemWeightNum;
	public InputField itemNum;

	public Slider sliderWeight;
	public GameObject fill;
	public Sprite s1, s2;

	public Text btnText;

	public Text[] languageObjects;
	// Use this for initialization
	void Start ()
	{
		Initialize ();
	}

	public void Initialize ()
	{
		if (SystemScript.language == LANGUAGE.jp) {
			languageObjects [0].text = "倉庫に送るアイテムを選んでください";
			languageObjects [1].text = "全てをDRONEに追加";
			languageObjects [2].text = "倉庫に送る";

			btnText.text = "DRONEに追加";
		} else {
			languageObjects [0].text = "Please select the items to send to the Chest";
			languageObjects [1].text = "Add all to DRONE";
			languageObjects [2].text = "Send to CHEST";

			btnText.text = "Add to DRONE";
		}

		// Drone stock starts at zero for every item, so any staging that was not sent is dropped
		// on each call.
		list = new List<itemdata> (itemlist.item);
		dronelist = new List<itemdronedata> ();
		foreach (itemdata i in list) {
			dronelist.Add (new itemdronedata (i.name, i.id, i.weight, i.cate, i.kouka, i.exp, 0, i.gazou));
		}
		selectIndex = -1;
		mode = 0;
		set ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Rebuilds everything shown from list and dronelist, so call it after any change to them. It
	/// clears the detail panel and the selected data but keeps mode and selectIndex, which it uses
	/// at the end to re-select.
	/// </summary>
	void set ()
	{
		weight = 0;
		drone = new List<itemdronedata> ();
		bag = new List<itemdata> ();

		itemName.text = string.Empty;
		itemWeightNum.text = string.Empty;
		itemNum.text = string.Empty;

		data = new itemdata ();
		dronedata = new itemdronedata ();
		itemThumbnail.GetComponent<Image> ().enabled = false;

		// Example: 3 items of weight 2 and 1 item of weight 5 give a weight of 11.
		for (int i = 0; i < list.Count; i++) {
			if (list [i].Istock > 0) {
				if (list [i].cate == (int)CATE.stock) {
					bag.Add (list [i]);
					weight += list [i].Istock * list [i].weight;
				}
			}
		}

		for (int i = 0; i < dronelist.Count; i++) {
			if (dronelist [i].stock > 0) {
				if (dronelist [i].cate == (int)CATE.stock) {
					drone.Add (dronelist [i]);
				}
			}
		}
		for (int i = 0; i < dronebtn.Length; i++) {
			dronebtn [i].GetComponent<dronebtn> ().reset ();
		}
		for (int i = 0; i < bagbtn.Length; i++) {
			bagbtn [i].GetComponent<bagbtn> ().reset ();
		}
		// Buttons are filled in order, so bagbtn and dronebtn need at least as many entries as bag
		// and drone. The resets above clear slots left over from a longer earlier list.
		for (int i = 0; i < bag.Count; i++) {
			bagbtn [i].GetComponent<bagbtn> ().btnset (bag [i]);
		}
		for (int i = 0; i < drone.Count; i++) {
			dronebtn [i].GetComponent<dronebtn> ().btnset (drone [i]);
		}

		sliderWeight.maxValue = mainstatus.MAXWeight;
		sliderWeight.value = weight;
		// This is an integer percentage. With MAXWeight 50, weight 41 gives 82 and switches the
		// fill to s2, while 40 gives exactly 80 and keeps s1.
		if ((weight * 100) / mainstatus.MAXWeight > 80) {
			fill.GetComponent<Image> ().sprite = s2;
		} else {
			fill.GetComponent<Image> ().sprite = s1;
		}
		// A selection is restored only if the button at selectIndex holds data with a non-null
		// name.
		if (selectIndex >= 0) {
			if (mode == 1) {
				if(dronebtn[selectIndex]!=null){
					dronebtn w = dronebtn [selectIndex].GetComponent<dronebtn> ();
					if (w.data.name != null) {
						w.setForcus ();
						detailDrone (w.data);
					}
				}
			} else if (mode == 2) {
				if (bagbtn [selectIndex] != null) {
					bagbtn w = bagbtn [selectIndex].GetComponent<bagbtn> ();
					if (w.data.name != null) {
						w.setForcus ();
						detailBag (w.data);
					}
				}


			}
		}
	}

	public void detailBag (itemdata d)
	{
		itemThumbnail.GetComponent<Image> ().enabled = true;
		itemThumbnail.GetComponent<Image> ().sprite = Resources.Load<Sprite> (d.gazou);
		itemThumbnail.GetComponent<Image> ().SetNativeSize ();
		itemName.text = d.name;
		if (SystemScript.language == LANGUAGE.jp) {
			itemWeightNum.text = "重さ　" + d.weight.ToString ();
		} else {
			itemWeightNum.text = "Weight " + d.weight.ToString ();
		}
		itemNum.text = "1";
		data = d;
		mode = 2;
		// Moving items out of the bag only lowers the weight, so the limit is simply the bag
		// count.
		MAX = d.Istock;

		if (SystemScript.language == LANGUAGE.jp) {
			btnText.text = "DRONEに追加";
		} else {
			btnText.text = "Add to DRONE";
		}
	}

	public void detailDrone (itemdronedata d)
	{
		itemThumbnail.GetComponent<Image> ().enabled = true;
		itemThumbnail.GetComponent<Image> ().sprite = Resources.Load<Sprite> (d.gazou);
		itemThumbnail.GetComponent<Image> ().SetNativeSize ();
		itemName.text = d.name;
		if (SystemScript.language == LANGUAGE.jp) {
			itemWeightNum.text = "重さ　" + d.weight.ToString ();
		} else {
			itemWeightNum.text = "Weight " + d.weight.ToString ();
		}
		itemNum.text = "1";
		dronedata = d;
		mode = 1;
		// The limit is the number of whole units that fit in the remaining weight, capped by the
		// drone stock. With MAXWeight 50 and weight 44, an item of weight 3 gives 6 / 3 = 2,
		// reduced to 1 if only one is loaded.
		if (mainstatus.MAXWeight - weight <= 0) {
			MAX = 0;
			itemNum.text = string.Empty;
		} else {
			MAX = (mainstatus.MAXWeight - weight) / d.weight;
			if(MAX>d.stock){
				MAX = d.stock;
			}

		}

		if (SystemScript.language == LANGUAGE.jp) {
			btnText.text = "BAGに戻す";
		} else {
			btnText.text = "Add to BAG";
		}
	}

	/// <summary>
	/// Upper bound for the count in itemNum, set by detailBag or detailDrone.
	/// </summary>
	int MAX;
	/// <summary>
	/// An empty count means none, so the first press gives 1; later presses stop at MAX.
	/// </summary>
	public void plus ()
	{
		setSE.SE (4);
		if (mode == 0) {
			return;
		}
		if (MAX == 0) {
			return;
		}
		if (itemNum.text == string.Empty) {
			itemNum.text = "1";
		} else {
			if (int.Parse (itemNum.text) < MAX) {
				int a = int.Parse (itemNum.text);
				a++;
				itemNum.text = a.ToString ();
			}
		}
	}

	/// <summary>
	/// Going below 1 empties the field instead of showing 0, and an empty field makes AddSendBtn do
	/// nothing.
	/// </summary>
	public void minus ()
	{
		setSE.SE (4);
		if (mode == 0) {
			return;
		}
		if (itemNum.text == string.Empty) {

		} else {
			if (itemNum.text == "1") {
				itemNum.text = string.Empty;
			} else {
				int a = int.Parse (itemNum.text);
				a--;
				itemNum.text = a.ToString ();
			}
		}
	}

	/// <summary>
	/// Fills the count with the current MAX, unless nothing is selected or MAX is zero.
	/// </summary>
	public void all ()
	{
		setSE.SE (4);
		if (mode == 0) {
			return;
		}
		if (MAX == 0) {
			return;
		}
		itemNum.text = MAX.ToString ();
	}

	/// <summary>
	/// Moves the typed count of the selected item: mode 1 moves it from the drone to the bag, mode
	/// 2 from the bag to the drone. The index matched in list is used for dronelist too.
	/// </summary>
	public void AddSendBtn(){
		if (itemNum.text == string.Empty) {
			return;
		}
		setSE.SE (12);
		List<itemdronedata> tempDrone = dronelist;

		if (mode == 1) {
			// A drone item can return to the bag if it already has a bag entry, or if the bag
			// holds fewer than MAXInventory entries; otherwise nothing moves.
			bool back = false;
			for (int a = 0; a < bag.Count; a++) {
				if (bag [a].id == dronedata.id) {
					back = true;
				}
			}
				
			for (int i = 0; i < list.Count; i++) {
				if (!back && mainstatus.MAXInventory <= bag.Count) {
					return;
				}
				if (dronedata.id == list [i].id) {
					itemdata item = list [i];
					itemdronedata droneItem = tempDrone [i];

					droneItem.stock -= int.Parse (itemNum.text);
					item.Istock += int.Parse (itemNum.text);

					// list[i] and tempDrone[i] return struct copies, so the changed copies must be
					// written back.
					list [i] = item;
					tempDrone [i] = droneItem;
					dronelist = tempDrone;

					// When the entry empties, its button leaves the view, so the focus marker is
					// destroyed. Otherwise the detail panel is redrawn so that MAX reflects the
					// new weight and stock.
					if (droneItem.stock <= 0) {
						if (GameObject.Find ("souko_0003_itemForcus(Clone)")) {
							Destroy (GameObject.Find ("souko_0003_itemForcus(Clone)"));
						}
						set ();
					} else {
						set ();
						detailDrone (droneItem);
					}
					
					break;
				}
			}
		} else if (mode==2){
			// No inventory or weight check is made in this direction.
			for (int i = 0; i < list.Count; i++) {
				if (data.id == list [i].id) {
					itemdata item = list [i];
					itemdronedata droneItem = tempDrone [i];

					droneItem.stock += int.Parse (itemNum.text);
					item.Istock -= int.Parse (itemNum.text);

					list [i] = item;
					dronelist [i] = droneItem;

					if (item.Istock <= 0) {
						if (GameObject.Find ("souko_0003_itemForcus(Clone)")) {
							Destroy (GameObject.Find ("souko_0003_itemForcus(Clone)"));
						}
						set ();
					} else {
						set ();
						detailBag (item);
					}

					break;
				}
			}
		}
	}
	/// <summary>
	/// Stages the full bag count of every stock-category item on the drone and clears the
	/// selection. set then recomputes the weight, which drops to zero.
	/// </summary>
	public void ALLC ()
	{
		setSE.SE (12);
		for (int i = 0; i < list.Count; i++) {
			if (list [i].cate == (int)CATE.stock) {
				itemdata item = list [i];
				itemdronedata droneItem = dronelist [i];
				droneItem.stock += item.Istock;
				item.Istock = 0;
				list [i] = item;
				dronelist [i] = droneItem;
			}
		}

		if (GameObject.Find ("souko_0003_itemForcus(Clone)")) {
			Destroy (GameObject.Find ("souko_0003_itemForcus(Clone)"));
		}
		selectIndex = -1;
		set ();

	}

	/// <summary>
	/// Hides the window without writing back, so the staged counts exist only in list and
	/// dronelist.
	/// </summary>
	public void closebtn(){
		setSE.SE (2);
		if (GameObject.Find ("souko_0003_itemForcus(Clone)")) {
			Destroy (GameObject.Find ("souko_0003_itemForcus(Clone)"));
		}
		selectIndex = -1;
		gameObject.SetActive (false);
	}


	/// <summary>
	/// Does nothing beyond playing the sound unless some drone entry has stock above zero.
	/// </summary>
	public void sendStock(){
		setSE.SE (1);

		bool send = false;
		foreach(itemdronedata i in dronelist){
			if (i.stock > 0) {
				send = true;
				break;
			}
		}
		if (send) {
			// Every index is passed to Inventory.itemupdate, including items with zero drone
			// stock, with 2 as the second argument and the count in a one-element array.
			for (int i = 0; i < list.Count; i++) {
				itemdata item = list [i];
				itemdronedata droneItem = dronelist [i];
				item.Sstock += droneItem.stock;

				list [i] = item;
				dronelist [i] = droneItem;

				Inventory.itemupdate (item, 2, new int[1]{ droneItem.stock});
			}

			// Copying list back also commits the Istock reductions made while staging; the save
			// then stores it under the item-list key.
			itemlist.item = new List<itemdata> (list);

			SaveData.SetList<itemdata> (KeyHelper.getKey (KEY.itemlist), itemlist.item);
			SaveData.Save ();

			selectIndex = -1;
			gameObject.SetActive (false);
		}
	}
}
