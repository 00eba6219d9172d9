using UnityEngine;

/// <summary>
/// All members are empty, so this has no behaviour.
/// </summary>
public class restorebtn : MonoBehaviour {

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject b4;

	// Use this for initialization
	void Start () {
		
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	private void push(){
		
	}
}
