/*
 * Shows this sprite and sets the static rader when Inventory.other holds item ID 18. setdropitem
 * keeps up to two copies of the given prefabs, scaled to 0.4, parented under the obj anchors and
 * drawn at sorting order 101. raderreset destroys both copies and starts empty slots again.
 */
using UnityEngine;

public class itemRadar : MonoBehaviour {

    public static bool rader = false;
    public GameObject[] obj = new GameObject[2];
    GameObject[] G = new GameObject[2];
    
	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
      
	}

    public void setradar()
    {
        for (int i = 0; i < Inventory.other.Count; i++)
        {
            if (Inventory.other[i].id == 18)
            {
                rader = true;

                this.gameObject.GetComponent<SpriteRenderer>().enabled= true;
            }
        }
        
    }

    public void raderreset()
    {
        for (int i = 0; i < G.Length; i++)
        {
            Destroy(G[i]);
        }
        G = new GameObject[2];
    }

    public void setdropitem(GameObject[] o)
    {
        // o needs at least two entries. A null entry leaves its slot as it is, and a slot is
        // rebuilt only when it is empty or its copy's name differs from the new prefab's.
        for (int i = 0; i < 2; i++)
        {
            if (o[i] != null)
            {
                if (G[i] == null)
                {
                    G[i] = (GameObject)Instantiate(o[i], obj[i].transform.position, Quaternion.identity);
                    G[i].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    G[i].transform.SetParent(obj[i].transform);
                    G[i].name = o[i].name;
                    G[i].GetComponent<SpriteRenderer>().sortingOrder = 101; 
                }
                if (G[i].name != o[i].name)
                {
                    Destroy(G[i]);
                    G[i] = (GameObject)Instantiate(o[i], obj[i].transform.position, Quaternion.identity);
                    G[i].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                    G[i].transform.SetParent(obj[i].transform);
                    G[i].name = o[i].name;
                    G[i].GetComponent<SpriteRenderer>().sortingOrder = 101; 
                }
            }
        }

    }


}
