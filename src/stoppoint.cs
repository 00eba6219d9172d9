/*
 * While movemode is 跨ぎ, each instance finds every object tagged stoppoint whose stoppoint has no
 * 2, keeps the one with muki 左 as the left point and any other as the right point, and sets the
 * static buggy.getoffflag. It is false only while the character's x lies between them, with
 * right.x ≤ x ≤ left.x, and true otherwise. Outside 跨ぎ it sets true and forgets both points.
 */
using UnityEngine;

public class stoppoint : MonoBehaviour {
    private GameObject obj;
    private GameObject charObj;
    private GameObject point_left;
    private GameObject point_right;
    public int no = 2;
    public string muki = "左";

    // Use this for initialization
    void Start () {
        obj = transform.parent.gameObject;
        charObj = GameObject.Find("character");
	}
	
	// Update is called once per frame
	void Update () {
        if (move.movemode == (int)MOVEMODE.跨ぎ)
        {
            GameObject[] check = GameObject.FindGameObjectsWithTag("stoppoint");
            foreach (GameObject g in check)
            {
                // When several objects match, the last one found wins; GetComponentInChildren also
                // checks the object itself.
                if (g.GetComponentInChildren<stoppoint>().no == 2)
                {
                    if(g.GetComponentInChildren<stoppoint>().muki == "左")
                    {
                        point_left = g;
                    }
                    else
                    {
                        point_right = g;
                    }
                }
            }
            // Until both points are found, getoffflag keeps its previous value.
            if (point_left && point_right)
            {
                if (point_left.transform.position.x >= charObj.transform.position.x)
                {
                    if (point_right.transform.position.x <= charObj.transform.position.x)
                    {
                        buggy.getoffflag = false;
                    }
                    else
                    {
                        buggy.getoffflag = true;
                    }
                }
                else
                {
                    buggy.getoffflag = true;
                }
            }
        }
        else
        {
            buggy.getoffflag = true;
            point_left = null;
            point_right = null;
        }
    }
}
