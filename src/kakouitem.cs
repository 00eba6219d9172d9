/*
 * Selection button for the processing screen: push hands id, sozaiID and use to the kakou object,
 * moves the focus marker onto this button and lights both yaji arrows.
 */
using UnityEngine;

public class kakouitem : MonoBehaviour {
	public int id;
	public int sozaiID;
	public int use;
	public GameObject forcus;

	public void push(){
		GameObject kakou = GameObject.Find("kakou");
		kakou.GetComponent<global::kakou>().set(id,sozaiID,use);

		// Removing any existing marker by its clone name keeps one focus at a time.
		if(GameObject.Find("souko_0003_itemForcus(Clone)")){
			Destroy(GameObject.Find("souko_0003_itemForcus(Clone)"));
		}

		GameObject _forcus = Instantiate(forcus, transform.position, Quaternion.identity) as GameObject;
		_forcus.transform.SetParent(transform);
		_forcus.transform.localScale=new Vector3(1f,1f,1f);

		kakou.GetComponent<global::kakou>().yaji1.GetComponent<Animator>().SetBool("brite",true);
		kakou.GetComponent<global::kakou>().yaji2.GetComponent<Animator>().SetBool("brite",true);
	}
}
