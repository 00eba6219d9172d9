using UnityEngine;

public class closeBtn : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the object this script is attached to.
    /// </summary>
    public void close()
    {
        this.gameObject.SetActive(false);
    }
}
