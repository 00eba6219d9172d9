/*
 * Shows the window while the object named "character" stays in this trigger with move.movemode
 * equal to no, and hides it once that object leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertView : MonoBehaviour
{
    public GameObject window;
    
    public int no;
    int mode = 0;

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "character")
        {
            // Rechecked on every stay callback, so the window still opens if movemode changes to
            // no while the character is inside.
            if (move.movemode == no)
            {

                mode = 1;
                window.SetActive(true);

            }
        }
           
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "character")
        {
            mode = 0;
            // Leaving hides the window whatever movemode is.
            window.SetActive(false);
        }
    }
}
