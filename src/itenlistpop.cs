using UnityEngine;

/// <summary>
/// Hides this pop-up on any left mouse release, including clicks inside it.
/// </summary>
public class itenlistpop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			gameObject.SetActive(false);
		}
	}
}
