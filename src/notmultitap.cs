/*
 * Turns off multi-touch input for the whole app when this object starts.
 */
using UnityEngine;

public class notmultitap : MonoBehaviour
{
    private void Start()
    {
        Input.multiTouchEnabled=false;
    }
}
