using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chest slot on the chest screen (souko); pushing a filled slot selects it for moving to the
/// bag.
/// </summary>
public class chestbtn : MonoBehaviour {

	public itemdata data;
	public GameObject forcus;

	public void reset(){
		// An empty slot has no name, which is what souko tests before refocusing it.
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
		gameObject.transform.Find("c1").GetComponent<Text>().text = d.Sstock.ToString();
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

	public void push(){
		if(data.name == null){
			return;
		}
		souko s = GetComponentInParent<souko>();
		// Mode 1 moves from the chest to the bag.
		s.selectIndex = System.Array.IndexOf(s.chestbtn, gameObject);
		setForcus();
		s.detail(data,1);
	}
}
