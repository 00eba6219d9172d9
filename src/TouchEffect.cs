/*
 * Each left click spawns Prefab at the cursor, 10 units from the main camera, and destroys it one
 * second later.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
	Vector3 clickPosition;
	public GameObject Prefab;

	void Update () {
		if (Input.GetMouseButtonDown(0)){
			clickPosition = Input.mousePosition;
			clickPosition.z = 10;
			GameObject effect = (GameObject)Instantiate (Prefab, Camera.main.ScreenToWorldPoint (clickPosition), Prefab.transform.rotation);
			Destroy(effect, 1.0f);
		}
	}
}
