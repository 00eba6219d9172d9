/*
 * Each frame reads this object's alpha from its Image, SpriteRenderer or Text, checked in that
 * order, with 1 if it has none of them. It copies that alpha onto each direct child that has one
 * of those components, keeping the child's RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class setChildAlpha : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float alpha = 1f;
        if(GetComponent<Image>() != null){
            alpha = GetComponent<Image>().color.a;
        }else if(GetComponent<SpriteRenderer>() != null){
            alpha = GetComponent<SpriteRenderer>().color.a;
        }else if(GetComponent<Text>() != null){
            alpha = GetComponent<Text>().color.a;
        }

        // Iterating a Transform yields only immediate children, so grandchildren keep their own
        // alpha.
        foreach(Transform child in transform){
            if(child.GetComponent<Image>() != null){
                var c = child.GetComponent<Image>().color;
                child.GetComponent<Image>().color = new Color(c.r, c.g, c.b, alpha); 
            }else if(child.GetComponent<SpriteRenderer>() != null){
                var c = child.GetComponent<SpriteRenderer>().color;
                child.GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, alpha); 
            }else if(child.GetComponent<Text>() != null){
                var c = child.GetComponent<Text>().color;
                child.GetComponent<Text>().color = new Color(c.r, c.g, c.b, alpha); 
            }
        }
    }
}
