/*
 * Makes a Text pulse: each frame its alpha rises by 0.05 until it reaches 1, then falls by 0.05
 * until it drops to 0.2, and repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class textfade : MonoBehaviour
{
    /// <summary>
    /// false while fading in, true while fading out.
    /// </summary>
    private bool flag = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (flag == false)
        {
            base.gameObject.GetComponent<Text>().color += new Color(0, 0f, 0, 0.05f);
            if (base.gameObject.GetComponent<Text>().color.a >= 1)
            {
                flag = true;
            }
        }
        else
        {
            base.gameObject.GetComponent<Text>().color -= new Color(0, 0f, 0, 0.05f);
            if (base.gameObject.GetComponent<Text>().color.a <= 0.2)
            {
                flag = false;
            }
        }


    }
}
