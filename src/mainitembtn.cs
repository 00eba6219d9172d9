/*
 * Slot button for the main inventory grid. btnset shows an itemdata icon and its stock count, and
 * btndel empties the slot. useset opens the use popup for slot no, or asks MainCanvas to act when
 * the slot is past mainstatus.MAXInventory.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainitembtn : MonoBehaviour {

	itemdata data;
	Sprite S1;
	public Sprite S2;
	public Sprite S3;
	public int no;
	public Text t1;
	public Text t2;
	public GameObject pop;
	public GameObject popusebtn;

	public void btnset(itemdata d){
		gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/itemList_itemList_base");

		S1 = Resources.Load<Sprite>(d.gazou);
		gameObject.transform.Find("Image").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
		gameObject.transform.Find("Image").GetComponent<Image>().sprite=S1;


		//40*40 30*30 50*50
		if(d.id==1||d.id==4){
			gameObject.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2 (40, 40);
		}else if(d.id==2||d.id==5){
			gameObject.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2 (30, 30);
		}else{
			gameObject.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector2 (50, 50);
		}

		// preserveAspect keeps each icon inside its square without stretching it.
		gameObject.transform.Find("Image").GetComponent<Image>().preserveAspect = true;

		gameObject.transform.Find("c1").gameObject.GetComponent<Text>().text = d.Istock.ToString();
	}

	public void btndel(){
		// Slots below capacity show the empty frame S2 with the icon hidden. Slots at or past
		// capacity show S3 and leave the icon as it is.
		if (mainstatus.MAXInventory > no) {
			gameObject.GetComponent<Image> ().sprite = S2;
			gameObject.transform.Find("Image").GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
			gameObject.transform.Find("Image").GetComponent<Image> ().sprite = null;
		} else {
			gameObject.GetComponent<Image> ().sprite = S3;
		}
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (116, 116);
		gameObject.transform.Find("c1").gameObject.GetComponent<Text>().text = "";
	}

	public void namedel(){
		t1.text = "";
		t2.text = "";
	}

	public void useset(){
		t1.text = "";
		t2.text = "";
		// The loop only matches index no, so a slot past the end of Inventory.Invent falls through
		// to the capacity check.
		for(int i=0;i<Inventory.Invent.Count;i++){
			if(i==no){
				setSE.SE(4);
				// Nothing opens while the second or third popup is showing. An item with id 10
				// still shows its name and text but gets no popup.
				if(!GameObject.Find("itemList_popup_base2") && !GameObject.Find("itemList_popup_base3")){
					if(Inventory.Invent[i].id!=10){
						pop.gameObject.GetComponent<itemlistpopbtn>().mainnoset(no);
						pop.SetActive (true);
						if(Inventory.Invent[i].kouka==0){
							popusebtn.SetActive(false);
						}else{
							popusebtn.SetActive(true);
						}
						// The popup sits 2 units right of and 1 unit below the pressed slot.
						pop.transform.position = gameObject.transform.position;
						pop.transform.position+=new Vector3(2f,-1f,0f);
					}
					t1.text = Inventory.Invent[i].name;
					t2.text = Inventory.Invent[i].exp;
					return;
				}

			}
		}

		// For a locked slot with no popup open, MainCanvas itembtn.act(4) runs.
		if(mainstatus.MAXInventory <= no){
			if(!GameObject.Find("itemList_popup_base") && !GameObject.Find("itemList_popup_base2") && !GameObject.Find("itemList_popup_base3")){
				GameObject MainCanvas = GameObject.Find ("MainCanvas");
				MainCanvas.GetComponent<itembtn> ().act (4);
			}
		}
	}

}
