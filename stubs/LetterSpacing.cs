// Stand-in for a text effect component (letter spacing of a UI Text): rendering only, it holds the
// spacing the game sets.
using UnityEngine;

public class LetterSpacing : MonoBehaviour
{
    public float spacing;
}
