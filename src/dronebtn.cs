using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One drone slot on the drone screen (itemdrone); pushing a filled slot selects it for moving back
/// to the bag.
/// </summary>
public class dronebtn : MonoBehaviour {

	public itemdronedata data;
	public GameObject forcus;

	public void reset(){
		// An empty slot has no name, which is what itemdrone tests before refocusing it.
		data = new itemdronedata();
		gameObject.transform.Find("Image").GetComponent<Image>().sprite = null;
		gameObject.transform.Find("Image").GetComponent<Image>().color = new Color(1f,1f,1f,0f);
		gameObject.transform.Find("c1").GetComponent<Text>().text = "";
	}

	public void btnset(itemdronedata d){
		data = d;
		gameObject.transform.Find("Image").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
		gameObject.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(d.gazou);
		gameObject.transform.Find("Image").GetComponent<Image>().preserveAspect = true;
		gameObject.transform.Find("c1").GetComponent<Text>().text = d.stock.ToString();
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
		itemdrone d = GetComponentInParent<itemdrone>();
		d.selectIndex = System.Array.IndexOf(d.dronebtn, gameObject);
		setForcus();
		d.detailDrone(data);
	}
}
