using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Processing screen: kakouitem picks the item to make (id), its material (sozaiID) and the
/// material needed for one (use); KAKOU makes num of them, paying as kyoka pays.
/// </summary>
public class kakou : MonoBehaviour {

	// 素材→加工後アイテムの矢印（選択されると "brite"）
	public GameObject yaji1;
	public GameObject yaji2;

	public Text itemName;		// 加工後のアイテム名
	public Text sozaiName;		// 素材名
	public Text sozai1;			// 素材の所持数
	public Text sozaiuse;		// 必要数
	public Text numText;		// 作成数
	public Text nosozai;		// 素材が足りない

	// id -1 means nothing is selected yet, so KAKOU does nothing.
	private int id = -1;
	private int sozaiID;
	private int use;
	private int num = 1;

	// Use this for initialization
	void Start () {
		if (SystemScript.language == LANGUAGE.jp) {
			nosozai.text = "素材が足りません";
		} else {
			nosozai.text = "Material shortage";
		}
		nosozai.gameObject.SetActive (false);
	}

	public void set (int _id, int _sozaiID, int _use) {
		setSE.SE (4);
		id = _id;
		sozaiID = _sozaiID;
		use = _use;
		num = 1;
		show ();
	}

	/// <summary>
	/// Shows names and counts; the count is Istock plus Sstock, as kyoka shows it, and a need above
	/// it is red.
	/// </summary>
	void show () {
		for (int i = 0; i < itemlist.item.Count; i++) {
			if (itemlist.item [i].id == id) {
				itemName.text = itemlist.item [i].name;
			}
			if (itemlist.item [i].id == sozaiID) {
				sozaiName.text = itemlist.item [i].name;
				sozai1.text = (itemlist.item [i].Istock + itemlist.item [i].Sstock).ToString ();
			}
		}
		numText.text = num.ToString ();
		sozaiuse.text = (use * num).ToString ();

		if (int.Parse (sozaiuse.text) <= int.Parse (sozai1.text)) {
			sozaiuse.color = new Color (0.6f, 0.57f, 0.67f);
			sozai1.color = new Color (0.6f, 0.57f, 0.67f);
			nosozai.gameObject.SetActive (false);
		} else {
			sozaiuse.color = new Color (1.0f, 0, 0);
			sozai1.color = new Color (1.0f, 0, 0);
			nosozai.gameObject.SetActive (true);
		}
	}

	// ＋ボタン
	public void plus () {
		setSE.SE (4);
		if (id < 0) {
			return;
		}
		num++;
		show ();
	}

	// −ボタン
	public void minus () {
		setSE.SE (4);
		if (id < 0 || num <= 1) {
			return;
		}
		num--;
		show ();
	}

	/// <summary>
	/// Makes num of the selected item into the chest. The material is checked against the shown
	/// total and spent from Istock first, then Sstock.
	/// </summary>
	public void KAKOU () {
		if (id < 0) {
			return;
		}
		if (use * num > int.Parse (sozai1.text)) {
			return;
		}

		List<itemdata> items = itemlist.item;
		for (int i = 0; i < items.Count; i++) {
			if (items [i].id == sozaiID) {
				itemdata item = items [i];
				if (use * num > items [i].Istock) {
					int used = use * num - items [i].Istock;
					item.Istock = 0;
					item.Sstock -= used;
				} else {
					item.Istock -= use * num;
				}
				items [i] = item;
				itemlist.item = items;
			}
			if (items [i].id == id) {
				itemdata item = items [i];
				item.Sstock += num;
				items [i] = item;
				itemlist.item = items;
			}
		}
		setSE.SE (5);

		SaveData.SetList<itemdata> (KeyHelper.getKey (KEY.itemlist), items);
		SaveData.Save ();

		// ゴール：加工した種類を記録し、6種類目で達成
		List<int> createItems = SaveData.GetList<int> (GoalKeyHelper.getKey (GOALKEY.createItemNum), new List<int> ());
		if (!createItems.Contains (id)) {
			createItems.Add (id);
			SaveData.SetList<int> (GoalKeyHelper.getKey (GOALKEY.createItemNum), createItems);
			SaveData.Save ();
			if (createItems.Count == 6) {
				tanmatu tmw = GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ();
				tmw.setGoalClearedList (15);
			}
		}

		num = 1;
		show ();
	}
}
