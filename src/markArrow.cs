/*
 * Bobs this marker up and down around its start position, and reports whether a character stands
 * over roadObj horizontally. On each frame it moves by speed, switches to the smaller sespeed once
 * past half of height, clamps at height from the start and reverses. With start y 0, height 0.1,
 * speed 0.01 and sespeed 0.005, it falls 0.01 per frame to -0.05, then 0.005 per frame to -0.1,
 * then rises. Steps are per frame, with no deltaTime scaling.
 */
using UnityEngine;

public class markArrow : MonoBehaviour {
    Vector2 initPos;

    public GameObject roadObj;
    public string nextArea;
    public Vector2 nextPos;
    public string nextMuki;
    public Vector2 nextCameraPos;
    public Vector2 nextBackPos;
    public Vector2 nextFrontPos;

    private int muki = 1;
    public float speed = 0.01f;
    public float height = 0.1f;

    public float sespeed = 0.005f;

    // Use this for initialization
    void Start () {
        initPos = transform.position;
        muki = 1;
    }

    // Update is called once per frame
    void Update () {
        Vector2 pos = transform.position;
        if (muki == 1)
        {
            if (pos.y <= initPos.y - height/2)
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
        }
        else if (muki == 2)
        {
            if (pos.y >= initPos.y + height / 2)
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
        }
        // Assigning a Vector2 to the position sets z to 0.
        transform.position = pos;
    }

    /// <summary>
    /// Returns true when charobj's x lies within the width of roadObj's sprite bounds, edges
    /// included; y is ignored.
    /// </summary>
    public bool checkRange(GameObject charobj)
    {
        Vector2 roadPos = roadObj.transform.position;
        Vector2 roadScale = roadObj.GetComponent<SpriteRenderer>().bounds.size;

        Vector2 charPos = charobj.transform.position;

        if (charPos.x >= roadPos.x - roadScale.x / 2 &&
           charPos.x <= roadPos.x + roadScale.x / 2)
        {
            return true;
        }
        return false;
    }
}
