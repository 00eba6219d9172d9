/*
 * Quantity popup for discarding part of a stack. suteruset loads the item and starts the count t1
 * at 1, with t2 showing what remains. plus, minus and max adjust both, and steru removes t1 units
 * through Inventory.itemupdate with mode 2 and then closes. A mouse release that doesn't hit
 * itemList_popup_base2 closes the popup after 0.1 s unless a button has called rug2 first.
 */
using UnityEngine;
using UnityEngine.UI;       // for UI
using System.Collections.Generic;          // for list

public class itemlistpopsuteru : MonoBehaviour
{
	int maxitem;
	itemdata data;
	public Text t1;
	public Image i1;
	public Text t2;
	public Text t3;
	public Text[] languageObjects;

	void Start() {
		if (SystemScript.language == LANGUAGE.jp) { // 日本語
			languageObjects[0].text = "いくつ　捨てますか？";
			languageObjects[1].text = "やめる";
			languageObjects[2].text = "すてる";
			languageObjects[3].text = "所持";
		} else { // その他の言語
			languageObjects[0].text = "How many it discard?";
			languageObjects[1].text = "Quit";
			languageObjects[2].text = "Dump";
			languageObjects[3].text = "Have";
		}		
	}

	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonUp(0)){

			Ray ray = new Ray();
			RaycastHit hit = new RaycastHit();
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast( ray.origin, ray.direction, out hit,Mathf.Infinity)) {
				if(hit.collider.gameObject.name=="itemList_popup_base2" ){
					return;
				}

			}
			Invoke ("rug",0.1f);
		}
	}
	// ポップアップ捨てる
	public void suteruset(itemdata d){
		// maxitem caps the count. For Istock 5: t1 is 1 and t2 is 4; plus gives 2 and 3; max gives
		// 5 and 0.
		maxitem = d.Istock;
		data = d;
		i1.sprite = Resources.Load<Sprite> (d.gazou);
		i1.GetComponent<Image> ().preserveAspect = true;
		t2.text = (d.Istock-1).ToString();
		t1.text="1";
		t3.text = d.name;
	}

	public void plus(){
		setSE.SE (4);
		// rug2 runs before the 0.1 s rug scheduled by the same click's Update and cancels it, so
		// pressing a count button doesn't close the popup.
		Invoke("rug2",0.02f);
		if (maxitem > int.Parse (t1.text)) {
			t1.text = (int.Parse (t1.text) + 1).ToString();
			t2.text=(maxitem- int.Parse (t1.text)).ToString();
		}
	}
	public void minus(){
		setSE.SE (4);
		Invoke("rug2",0.05f);
		// The count can reach 0 but not go below it.
		if (int.Parse (t1.text)>0) {
			t1.text = (int.Parse (t1.text) - 1).ToString();
			t2.text=(maxitem- int.Parse (t1.text)).ToString();
		}
	}
	public void max(){
		setSE.SE (4);
		Invoke("rug2",0.05f);
		t1.text=(maxitem).ToString();
		t2.text="0";
	}

	public void steru(){
		setSE.SE (0);
		Inventory.itemupdate(data, 2, new int[]{int. Parse (t1.text)});
		t1.text = "1";
		gameObject.SetActive (false);
	}

	public void rug(){
		setSE.SE (2);
		gameObject.SetActive (false);
	}

	void rug2() {
		CancelInvoke ();
	}
}
