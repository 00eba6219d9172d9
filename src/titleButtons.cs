/*
 * Blinks this object's child Text by moving its alpha between fadenum and 1 by speed each frame,
 * clamping at each end before reversing.
 */
using UnityEngine;
using UnityEngine.UI;


public class titleButtons : MonoBehaviour
{
    private Text text;
    /// <summary>
    /// 1 fades out and 2 fades in. With the defaults, alpha falls from 1 to 0.3 in about 70 frames.
    /// </summary>
    private int fadeflag = 1;
    public float speed = 0.01f;
    public float fadenum = 0.3f;

    void Start()
    {
        text = transform.Find("Text").GetComponent<Text>();
        return;
    }

    void Update()
    {
        Color color = text.color;
        //点滅
        switch (fadeflag)
        {
            case 1:    //透明度を減らす
                color.a -= speed;
                if (color.a <= fadenum)
                {
                    fadeflag = 2;
                    color.a = fadenum;
                }
                break;
            case 2:    //透明度を増やす
                color.a += speed;
                if (color.a >= 1)
                {
                    fadeflag = 1;
                    color.a = 1f;
                }
                break;
        }
        text.color = color;

        return;
    }
}
