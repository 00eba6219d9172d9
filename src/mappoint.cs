/*
 * Calls map.mapC(x, y) once each time the object named character moves within 0.2 world units of
 * this object's x, and re-arms only after the character leaves that band. In scene main2 it also
 * calls once on the first Update, and mapS forces a call and disarms.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mappoint : MonoBehaviour {
    public int x;
    public int y;
    private bool flag;
    private GameObject cha;
    private bool kyotenflag;

    // Use this for initialization
    void Start()
    {
        cha = GameObject.Find("character");
        if (SceneManager.GetActiveScene().name == "main2") {
            kyotenflag = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (cha.transform.position.x >= transform.position.x - 0.2)
        {
            if (cha.transform.position.x <= transform.position.x + 0.2)
            {
                if (flag)
                {
                    flag = false;
                    map.mapC(x, y);
                }
            }
            else
            {
                flag = true;
            }
        }
        else
        {
            flag = true;
        }

        if (kyotenflag) {
            kyotenflag = false;
            map.mapC(x, y);
        }
    }

    public void mapS()
    {
        flag = false;
        map.mapC(x, y);
    }

}
