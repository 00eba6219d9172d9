/*
 * Holds the game's item table as a static list and keeps it saved. On Start it loads the list from
 * SaveData. A saved list keeps its counts, and only its names and descriptions are rewritten for
 * the current language. An empty or missing list is replaced by a default table of 24 items in
 * that language. Either path saves the result. Other code, such as the drone screen, copies
 * itemlist.item, edits the copy and assigns it back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One entry of the item table, marked Serializable so SaveData can store the list. Because it is a
/// struct, reading it from a List gives a copy, so changes must be written back by index.
/// </summary>
[System.Serializable]
public struct itemdata
{
	public string name;
	/// <summary>
	/// setLanguage looks up this id and the drone screen matches on it; the default table gives ids
	/// 0 to 23 in list order.
	/// </summary>
	public int id;
	/// <summary>
	/// Per-unit weight, which the drone screen multiplies by Istock for the bag total.
	/// </summary>
	public int weight;
	/// <summary>
	/// The drone screen moves only entries whose cate equals CATE.stock.
	/// </summary>
	public int cate;//0 item //1 weapon //2 other

	/// <summary>
	/// Set per item, with values 0 to 8 in the defaults; it is not read in this file.
	/// </summary>
	public int kouka;
	public string exp;


	/// <summary>
	/// The drone screen treats this as the bag count and sums it for weight.
	/// </summary>
	public int Istock;
	/// <summary>
	/// The drone screen's sendStock raises this by the staged count.
	/// </summary>
	public int Sstock;
	/// <summary>
	/// A Resources path that the drone screen loads as a Sprite.
	/// </summary>
	public string gazou;
	/// <summary>
	/// The argument order is name, id, weight, cate, kouka, exp, Istock, Sstock, gazou, and the
	/// default table below follows it.
	/// </summary>
	public itemdata (string na, int i, int w, int ca, int k, string ex,int Is,int Ss, string g)
	{
		name = na;
		id = i;
		weight = w;
		cate = ca;
		kouka = k;
		exp = ex;
		Istock = Is;
		Sstock = Ss;
		gazou = g;
	}
}
/// <summary>
/// Does no per-frame work. Its only job runs once in Start, so item stays an empty list until this
/// component's Start has run.
/// </summary>
public class itemlist : MonoBehaviour
{
	/// <summary>
	/// Shared through the class name; Start replaces it with the loaded list.
	/// </summary>
	public static List<itemdata> item = new List<itemdata>();

	// Use this for initialization
	void Start ()
	{
		// The empty list passed in is the fallback returned when nothing is saved under this key.
		item = SaveData.GetList<itemdata> (KeyHelper.getKey (KEY.itemlist), new List<itemdata> ());
		// A saved list keeps its stocks, weights and categories, and only names and descriptions
		// follow the current language. Items added to the default table later therefore never
		// reach an existing save.
		if (item.Count > 0) {
			setLanguage ();
			return;
		}
		// Both branches list the same 24 items with identical numbers and paths; only the name and
		// description differ. Edits must be made in both branches and in setLanguage.
		if (SystemScript.language == LANGUAGE.jp) {
			// Example: id 0 has weight 3, category 0, kouka 1, Istock 0 and Sstock 5.
			item.Add (new itemdata ("バッテリーパック大", 0, 3, 0, 1, "バッテリーを大回復", 0, 5, "Item/batteryPackL"));
			item.Add (new itemdata ("バッテリーパック中", 1, 2, 0, 2, "バッテリーを中回復", 0, 0, "Item/batteryPackM"));
			item.Add (new itemdata ("バッテリーパック小", 2, 1, 0, 3, "バッテリーを小回復", 0, 0, "Item/batteryPackS"));
			item.Add (new itemdata ("エナジーストーン大", 3, 3, 0, 0, "電力のようなエネルギーを秘めた鉱石（大）", 0, 0, "Item/energyStoneL"));
			item.Add (new itemdata ("エナジーストーン中", 4, 2, 0, 0, "電力のようなエネルギーを秘めた鉱石（中）", 0, 0, "Item/energyStoneM"));
			item.Add (new itemdata ("エナジーストーン小", 5, 1, 0, 0, "電力のようなエネルギーを秘めた鉱石（小）", 0, 0, "Item/energyStoneS"));
			item.Add (new itemdata ("星草", 6, 1, 0, 0, "この星特有であろう植物", 0, 0, "Item/hoshikusa"));
			item.Add (new itemdata ("鉱石", 7, 1, 0, 0, "この星特有であろう鉱石", 0, 0, "Item/mine"));
			// id 8 starts with Istock 5 and Sstock 10. Ids 16, 21 and 23 start with Istock 1; the
			// rest start at zero except id 0's Sstock.
			item.Add (new itemdata ("宇宙食", 8, 1, 0, 4, "おいしい", 5, 10, "Item/utyuusyoku"));
			item.Add (new itemdata ("繊維", 9, 1, 0, 0, "星草からできた繊維", 0, 0, "Item/yarn"));
			item.Add (new itemdata ("遺体", 10, 5, 0, 0, "あなたの死は無駄にしない", 0, 0, "Item/itaiHukuro"));
			item.Add (new itemdata ("青のゼリー", 11, 1, 0, 0, "ひんやりしている。耐熱素材に使えそう", 0, 0, "Item/cold_Jelly"));
			item.Add (new itemdata ("赤のゼリー", 12, 1, 0, 0, "熱を帯びている。耐寒素材に使えそう", 0, 0, "Item/hot_Jelly"));
			item.Add (new itemdata ("青の液体", 13, 1, 0, 5, "暑い場所で飲むと効果的", 0, 0, "Item/cold_drink"));
			item.Add (new itemdata ("赤の液体", 14, 1, 0, 6, "寒い場所で飲むと効果的", 0, 0, "Item/hot_drink"));

			// Ids 15 to 17 use category 1 and ids 18 to 23 use category 2. All of them have weight
			// 0, so they add nothing to the bag weight.
			item.Add (new itemdata ("エネルギー銃", 15, 0, 1, 3, "バッテリーを消費して弾を発射する", 0, 0, "Item/gun"));
			item.Add (new itemdata ("ナイフ", 16, 0, 1, 4, "敵を攻撃することができるナイフ", 1, 0, "Item/knife"));
			item.Add (new itemdata ("石", 17, 0, 1, 5, "敵に投げることでダメージをあたえる", 0, 0, "Item/stone"));

			item.Add (new itemdata ("アイテムレーダー", 18, 0, 2, 8, "敵が落とすアイテムを見ることができる", 0, 0, "Item/itemRadar"));
			item.Add (new itemdata ("デニスの記録", 19, 0, 2, 1, "調査員デニスが残したメモ", 0, 0, "Item/tanmatsuMemoA"));
			item.Add (new itemdata ("キールの記録", 20, 0, 2, 2, "調査員キールが残したメモ", 0, 0, "Item/tanmatsuMemoB"));
			item.Add (new itemdata ("ピッケル", 21, 0, 2, 0, "鉱石を採掘するときに使う", 1, 0, "Item/pickel"));
			item.Add (new itemdata ("ドローン", 22, 0, 2, 6, "アイテムを倉庫に送ることができる", 0, 0, "Item/soukoInItem"));
			item.Add (new itemdata ("端末", 23, 0, 2, 7, "自分の端末", 1, 0, "Item/tanmatsu"));
		} else {
			// Same table as above, with id and list position both running from 0 to 23.
			item.Add (new itemdata ("Battery pack (L)", 0, 3, 0, 1, "It many recoveries the battery", 0, 5, "Item/batteryPackL"));
			item.Add (new itemdata ("Battery pack (M)", 1, 2, 0, 2, "It medium recoveries the battery", 0, 0, "Item/batteryPackM"));
			item.Add (new itemdata ("Battery pack (S)", 2, 1, 0, 3, "It a little recoveries the battery", 0, 0, "Item/batteryPackS"));
			item.Add (new itemdata ("Energy stone (L)", 3, 3, 0, 0, "Ore with energy similar power (large)", 0, 0, "Item/energyStoneL"));
			item.Add (new itemdata ("Energy stone (M)", 4, 2, 0, 0, "Ore with energy similar power (medium)", 0, 0, "Item/energyStoneM"));
			item.Add (new itemdata ("Energy stone (S)", 5, 1, 0, 0, "Ore with energy similar power (small)", 0, 0, "Item/energyStoneS"));
			item.Add (new itemdata ("Star leaf", 6, 1, 0, 0, "Unique plant on this planet", 0, 0, "Item/hoshikusa"));
			item.Add (new itemdata ("Ore", 7, 1, 0, 0, "Unique ore on this planet", 0, 0, "Item/mine"));
			item.Add (new itemdata ("Space food", 8, 1, 0, 4, "Delicious", 5, 10, "Item/utyuusyoku"));
			item.Add (new itemdata ("Fiber", 9, 1, 0, 0, "Fibers made from Star leaf", 0, 0, "Item/yarn"));
			item.Add (new itemdata ("Dead bodies", 10, 5, 0, 0, "No death is worthless.", 0, 0, "Item/itaiHukuro"));
			item.Add (new itemdata ("Blue Jelly", 11, 1, 0, 0, "Cold material, it has heat resistant", 0, 0, "Item/cold_Jelly"));
			item.Add (new itemdata ("Red jelly", 12, 1, 0, 0, "Heat material, it has cold resistant", 0, 0, "Item/hot_Jelly"));
			item.Add (new itemdata ("Blue Drink", 13, 1, 0, 5, "This drink can effective use in a heat place", 0, 0, "Item/cold_drink"));
			item.Add (new itemdata ("Red Drink", 14, 1, 0, 6, "This drink can effective use in a cold place", 0, 0, "Item/hot_drink"));

			item.Add (new itemdata ("Energy gun", 15, 0, 1, 3, "When fire a bullet, space suit battery decrease", 0, 0, "Item/gun"));
			item.Add (new itemdata ("Knife", 16, 0, 1, 4, "The Knife can damage the enemy", 1, 0, "Item/knife"));
			item.Add (new itemdata ("Stone", 17, 0, 1, 5, "Give the damage when throw it to the enemy", 0, 0, "Item/stone"));

			item.Add (new itemdata ("Items radar", 18, 0, 2, 8, "You can see the items that enemies drop", 0, 0, "Item/itemRadar"));
			item.Add (new itemdata ("Dennis's record", 19, 0, 2, 1, "Memo has written by investigators Denis", 0, 0, "Item/tanmatsuMemoA"));
			item.Add (new itemdata ("Kir's record", 20, 0, 2, 2, "Memo has written by investigators Kir", 0, 0, "Item/tanmatsuMemoB"));
			item.Add (new itemdata ("Pickax", 21, 0, 2, 0, "Use when mining the ore", 1, 0, "Item/pickel"));
			item.Add (new itemdata ("Drone", 22, 0, 2, 6, "It’s possible to send the item to the CHEST", 0, 0, "Item/soukoInItem"));
			item.Add (new itemdata ("Terminal", 23, 0, 2, 7, "Own data terminal", 1, 0, "Item/tanmatsu"));
		}


		// The freshly built table is saved at once, so the next Start takes the saved-list path.
		SaveData.SetList<itemdata> (KeyHelper.getKey (KEY.itemlist), item);
		SaveData.Save ();
	}

	/// <summary>
	/// Rewrites the name and exp of each entry by id for the current language, then saves. An id
	/// outside 0 to 23 keeps its saved text. These strings must match Start's defaults, because a
	/// list built in one language is relabelled here when loaded in the other.
	/// </summary>
	void setLanguage ()
	{
		// temp is the same list object as item, not a copy, so the loop updates item in place.
		List<itemdata> temp = item;
		for (int i = 0; i != temp.Count; i++) {
			// temp2 is a copy of the struct and is stored back at the end of each pass.
			itemdata temp2 = temp [i];
			if (SystemScript.language == LANGUAGE.jp) {
				// The chain keys on id rather than position, so a reordered save is still
				// relabelled correctly.
				if (temp2.id == 0) {
					temp2.name = "バッテリーパック大";
					temp2.exp = "バッテリーを大回復";
				} else if (temp2.id == 1) {
					temp2.name = "バッテリーパック中";
					temp2.exp = "バッテリーを中回復";
				} else if (temp2.id == 2) {
					temp2.name = "バッテリーパック小";
					temp2.exp = "バッテリーを小回復";
				} else if (temp2.id == 3) {
					temp2.name = "エナジーストーン大";
					temp2.exp = "電力のようなエネルギーを秘めた鉱石（大）";
				} else if (temp2.id == 4) {
					temp2.name = "エナジーストーン中";
					temp2.exp = "電力のようなエネルギーを秘めた鉱石（中）";
				} else if (temp2.id == 5) {
					temp2.name = "エナジーストーン小";
					temp2.exp = "電力のようなエネルギーを秘めた鉱石（小）";
				} else if (temp2.id == 6) {
					temp2.name = "星草";
					temp2.exp = "この星特有であろう植物";
				} else if (temp2.id == 7) {
					temp2.name = "鉱石";
					temp2.exp = "この星特有であろう鉱石";
				} else if (temp2.id == 8) {
					temp2.name = "宇宙食";
					temp2.exp = "おいしい";
				} else if (temp2.id == 9) {
					temp2.name = "繊維";
					temp2.exp = "星草からできた繊維";
				} else if (temp2.id == 10) {
					temp2.name = "遺体";
					temp2.exp = "あなたの死は無駄にしない";
				} else if (temp2.id == 11) {
					temp2.name = "青のゼリー";
					temp2.exp = "ひんやりしている。耐熱素材に使えそう";
				} else if (temp2.id == 12) {
					temp2.name = "赤のゼリー";
					temp2.exp = "熱を帯びている。耐寒素材に使えそう";
				} else if (temp2.id == 13) {
					temp2.name = "青の液体";
					temp2.exp = "暑い場所で飲むと効果的";
				} else if (temp2.id == 14) {
					temp2.name = "赤の液体";
					temp2.exp = "寒い場所で飲むと効果的";
				} else if (temp2.id == 15) {
					temp2.name = "エネルギー銃";
					temp2.exp = "バッテリーを消費して弾を発射する";
				} else if (temp2.id == 16) {
					temp2.name = "ナイフ";
					temp2.exp = "敵を攻撃することができるナイフ";
				} else if (temp2.id == 17) {
					temp2.name = "石";
					temp2.exp = "敵に投げることでダメージをあたえる";
				} else if (temp2.id == 18) {
					temp2.name = "アイテムレーダー";
					temp2.exp = "敵が落とすアイテムを見ることができる";
				} else if (temp2.id == 19) {
					temp2.name = "デニスの記録";
					temp2.exp = "調査員デニスが残したメモ";
				} else if (temp2.id == 20) {
					temp2.name = "キールの記録";
					temp2.exp = "調査員キールが残したメモ";
				} else if (temp2.id == 21) {
					temp2.name = "ピッケル";
					temp2.exp = "鉱石を採掘するときに使う";
				} else if (temp2.id == 22) {
					temp2.name = "ドローン";
					temp2.exp = "アイテムを倉庫に送ることができる";
				} else if (temp2.id == 23) {
					temp2.name = "端末";
					temp2.exp = "自分の端末";
				}
			} else {
				// English texts, in the same id order as the Japanese branch.
				if (temp2.id == 0) {
					temp2.name = "Battery pack (L)";
					temp2.exp = "It many recoveries the battery";
				} else if (temp2.id == 1) {
					temp2.name = "Battery pack (M)";
					temp2.exp = "It medium recoveries the battery";
				} else if (temp2.id == 2) {
					temp2.name = "Battery pack (S)";
					temp2.exp = "It a little recoveries the battery";
				} else if (temp2.id == 3) {
					temp2.name = "Energy stone (L)";
					temp2.exp = "Ore with energy similar power (large)";
				} else if (temp2.id == 4) {
					temp2.name = "Energy stone (M)";
					temp2.exp = "Ore with energy similar power (medium)";
				} else if (temp2.id == 5) {
					temp2.name = "Energy stone (S)";
					temp2.exp = "Ore with energy similar power (small)";
				} else if (temp2.id == 6) {
					temp2.name = "Star leaf";
					temp2.exp = "Unique plant on this planet";
				} else if (temp2.id == 7) {
					temp2.name = "Ore";
					temp2.exp = "Unique ore on this planet";
				} else if (temp2.id == 8) {
					temp2.name = "Space food";
					temp2.exp = "Delicious";
				} else if (temp2.id == 9) {
					temp2.name = "Fiber";
					temp2.exp = "Fibers made from Star leaf";
				} else if (temp2.id == 10) {
					temp2.name = "Dead bodies";
					temp2.exp = "No death is worthless.";
				} else if (temp2.id == 11) {
					temp2.name = "Blue Jelly";
					temp2.exp = "Cold material, it has heat resistant";
				} else if (temp2.id == 12) {
					temp2.name = "Red jelly";
					temp2.exp = "Heat material, it has cold resistant";
				} else if (temp2.id == 13) {
					temp2.name = "Blue Drink";
					temp2.exp = "This drink can effective use in a heat place";
				} else if (temp2.id == 14) {
					temp2.name = "Red Drink";
					temp2.exp = "This drink can effective use in a cold place";
				} else if (temp2.id == 15) {
					temp2.name = "Energy gun";
					temp2.exp = "When fire a bullet, space suit battery decrease";
				} else if (temp2.id == 16) {
					temp2.name = "Knife";
					temp2.exp = "The Knife can damage the enemy";
				} else if (temp2.id == 17) {
					temp2.name = "Stone";
					temp2.exp = "Give the damage when throw it to the enemy";
				} else if (temp2.id == 18) {
					temp2.name = "Items radar";
					temp2.exp = "You can see the items that enemies drop";
				} else if (temp2.id == 19) {
					temp2.name = "Dennis's record";
					temp2.exp = "Memo has written by investigators Denis";
				} else if (temp2.id == 20) {
					temp2.name = "Kir's record";
					temp2.exp = "Memo has written by investigators Kir";
				} else if (temp2.id == 21) {
					temp2.name = "Pickax";
					temp2.exp = "Use when mining the ore";
				} else if (temp2.id == 22) {
					temp2.name = "Drone";
					temp2.exp = "It’s possible to send the item to the CHEST";
				} else if (temp2.id == 23) {
					temp2.name = "Terminal";
					temp2.exp = "Own data terminal";
				}

			}
			// Without this write-back, the edits made to the copy would be lost.
			temp [i] = temp2;
		}
		item = temp;
		// The relabelled list replaces the saved one, so the stored texts follow the language of
		// the latest load.
		SaveData.SetList<itemdata> (KeyHelper.getKey (KEY.itemlist), temp);
		SaveData.Save ();
	}
}
