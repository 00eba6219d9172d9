using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bag slot, used both on the chest screen (souko) and on the drone screen (itemdrone); pushing
/// a filled slot selects it on whichever of the two it sits under.
/// </summary>
public class bagbtn : MonoBehaviour {

	public itemdata data;
	public GameObject forcus;

	public void reset(){
		// An empty slot has no name, which is what souko and itemdrone test before refocusing it.
		data = new itemdata();
		gameObject.transform.Find("Image").GetComponent<Image>().sprite = null;
		gameObject.transform.Find("Image").GetComponent<Image>().color = new Color(1f,1f,1f,0f);
		gameObject.transform.Find("c1").GetComponent<Text>().text = "";
	}

	public void btnset(itemdata d){
		data = d;
		gameObject.transform.Find("Image").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		gameObject.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(d.gazou);
		gameObject.transform.Find("Image").GetComponent<Image>().preserveAspect = true;
		gameObject.transform.Find("c1").GetComponent<Text>().text = count(d).ToString();
	}

	// A bag slot shows the bag stock; chestbtn shows the chest stock.
	protected virtual int count(itemdata d){
		return d.Istock;
	}

	public void setForcus(){
		// Only one focus marker at a time, as in kakouitem.
		if(GameObject.Find("souko_0003_itemForcus(Clone)")){
			Destroy(GameObject.Find("souko_0003_itemForcus(Clone)"));
		}

		GameObject _forcus = Instantiate(forcus, transform.position, Quaternion.identity) as GameObject;
		_forcus.transform.SetParent(transform);
		_forcus.transform.localScale=new Vector3(1f,1f,1f);
	}

	public virtual void push(){
		if(data.name == null){
			return;
		}
		souko s = GetComponentInParent<souko>();
		if(s){
			// Mode 2 moves from the bag to the chest.
			s.selectIndex = System.Array.IndexOf(s.bagbtn, gameObject);
			setForcus();
			s.detail(data,2);
		}else{
			itemdrone d = GetComponentInParent<itemdrone>();
			d.selectIndex = System.Array.IndexOf(d.bagbtn, gameObject);
			setForcus();
			d.detailBag(data);
		}
	}
}
