using UnityEngine;

public class itemP : MonoBehaviour {

    public GameObject chara;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only the slider named "itemslider" turns with the walker; every other object copies the
		// camera rotation.
		if(this.gameObject.name == "itemslider")
        {
            if(chara.GetComponent<move>().muki == "左")
            {
                // Turned half around y, as the walker is.
                this.transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            }
            else
            {
                this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            this.transform.rotation = Camera.main.transform.rotation;
        }
	}
}
