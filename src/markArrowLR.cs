/*
 * Bobs like markArrow but along x, with height used as the horizontal travel. P forwards a tap to
 * next's moveNext only when the character is on the side of nearPoint that nextMuki selects: 2
 * needs the character's x greater than nearPoint's, and 1 needs it smaller. Equal x, or any other
 * nextMuki value, does nothing.
 */
using UnityEngine;

public class markArrowLR : MonoBehaviour {
    Vector2 initPos;

    public GameObject nearPoint;

    public GameObject next;

    private int muki = 1;

    public float speed = 0.01f;
    public float height = 0.1f;

    public float sespeed = 0.005f;

    public int nextMuki = 1;
    // Use this for initialization
    void Start()
    {
        initPos = transform.position;
        muki = 1;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;
        if (muki == 1)
        {
            if (pos.x <= initPos.x - height / 2)
            {
                pos.x -= sespeed;
            }
            else
            {
                pos.x -= speed;
            }

            if (pos.x <= initPos.x - height)
            {
                pos.x = initPos.x - height;
                muki = 2;
            }
        }
        else if (muki == 2)
        {
            if (pos.x >= initPos.x + height / 2)
            {
                pos.x += sespeed;
            }
            else
            {
                pos.x += speed;
            }

            if (pos.x >= initPos.x + height)
            {
                pos.x = initPos.x + height;
                muki = 1;
            }
        }
        // Assigning a Vector2 to the position sets z to 0.
        transform.position = pos;
    }

    public void P()
    {
        if(nextMuki == 2)
        {
            // The character is looked up by name on every call, so an object named character must
            // exist.
            if(GameObject.Find("character").transform.position.x > nearPoint.transform.position.x)
            {
                next.GetComponent<moveNext>().tap();
            }
        }
        else if(nextMuki == 1)
        {
            if (GameObject.Find("character").transform.position.x < nearPoint.transform.position.x)
            {
                next.GetComponent<moveNext>().tap();
            }
        }
    }
}
