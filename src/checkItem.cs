/*
 * Removes this object when the scene starts if the saved pick-up list holds a "name,scene" entry
 * matching its own name and the active scene; item writes such entries when items 15 or 18 are
 * collected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class checkItem : MonoBehaviour
{
    List<string> _list = new List<string>();
    // Use this for initialization
    void Start ()
    {
        _list = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist),new List<string>());
        foreach(string str in _list)
        {
            string[] parts = str.Split(',');
            if (parts[0] == this.name)
            {
                if (parts[1] == SceneManager.GetActiveScene().name)
                {
                    Destroy(this.gameObject);
                    // One match is enough to remove the object.
                    break;
                }
            }
        }
     }
	
	// Update is called once per frame
	void Update () {
		
	}
}
