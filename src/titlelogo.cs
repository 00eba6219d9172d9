/*
 * Bobs this object vertically around its starting point, and in Start begins a short fade on the
 * Fade found on FadeCanvas. It moves down to initPos.y - height, then up to initPos.y + height,
 * clamping and reversing at each end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class titlelogo : MonoBehaviour
{

    Vector2 initPos;
    /// <summary>
    /// 1 moves down and 2 moves up.
    /// </summary>
    int muki = 1;
    public float speed = 0.01f;
    public float height = 0.5f;
    public float sespeed = 0.005f;
    // Use this for initialization
    void Start()
    {
        initPos = transform.position;
        muki = 1;
        //フェードロジック
        Fade _fade;
        _fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
        //ほんのちょっとフェードアウト
        _fade.FadeOut(0.05f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;
        switch (muki)
        {
            case 1:
                // Past half the height on the current side, the step drops from speed to sespeed.
                // Example with the defaults: from the start the object falls 0.01 a frame until it
                // is 0.25 below, then 0.005 a frame until it is 0.5 below.
                if (pos.y <= initPos.y - (height / 2))
                {
                    pos.y -= sespeed;
                }
                else
                {
                    pos.y -= speed;
                }
                if (pos.y <= initPos.y - height)
                {
                    pos.y = initPos.y - height;
                    muki = 2;
                }
                break;
            case 2:
                if (pos.y >= initPos.y + (height / 2))
                {
                    pos.y += sespeed;
                }
                else
                {
                    pos.y += speed;
                }
                if (pos.y >= initPos.y + height)
                {
                    pos.y = initPos.y + height;
                    muki = 1;
                }
                break;
        }
        transform.position = pos;
    }
}
