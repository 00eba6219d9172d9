/*
 * Slot button for the Inventory.other list. btnset shows the icon and a count, btndel empties the
 * slot, and useset shows the item's name and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class otheritembtn : MonoBehaviour {

	itemdata data;
	Sprite S1;
	public Sprite S2;
	int flag=0;
	public int no;
	public Text t1;
	public Text t2;
	public Text t3;
	public GameObject pop;
	public GameObject popusebtn;

	public void btnset(itemdata d){
		gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/itemList_itemList_base");

		S1 = Resources.Load<Sprite>(d.gazou);
		// A stack of exactly 1 shows no number here, and t3 keeps its current text; btndel is what
		// clears it.
		if(d.Istock!=1){
			t3.text = d.Istock.ToString();
		}
		gameObject.transform.Find("Image").GetComponent<Image>().color=new Color(1f,1f,1f,1f);
		gameObject.transform.Find("Image").GetComponent<Image>().sprite=S1;

		gameObject.transform.Find("Image").GetComponent<Image>().preserveAspect = true;
	}

	public void btndel(){
		gameObject.GetComponent<Image>().sprite = S2;
		gameObject.transform.Find("Image").GetComponent<Image>().sprite = null;
		gameObject.transform.Find("Image").GetComponent<Image>().color=new Color(1f,1f,1f,0f);
		t3.text="";
	}

	public void useset(){
		t1.text = "";
		t2.text = "";
		for(int i=0;i<Inventory.other.Count;i++){
			if(i==no){
				setSE.SE(4);
				// The use popup opens only for items whose kouka is neither 0 nor 8. The name and
				// text appear either way.
				if(Inventory.other[i].kouka!=0){
					if(Inventory.other[i].kouka!=8){
						pop.gameObject.GetComponent<itemlistpopbtn>().othernoset(no);
						pop.SetActive (true);
						popusebtn.SetActive(true);
						// The popup is placed 2 units right of and 1 unit below the slot, matching
						// the main list.
						pop.transform.position = gameObject.transform.position;
						pop.transform.position+=new Vector3(2f,-1f,0f);
					}
				}
				t1.text = Inventory.other[i].name;
				t2.text = Inventory.other[i].exp;
			}
		}
	}

}
