/*
 * Extension that collects every descendant of a GameObject, depth-first with each parent before
 * its children, without the object itself.
 */
using System.Collections.Generic;
using UnityEngine;
public static class GetAllChildren  {

    public static List<GameObject> GetAll(this GameObject obj)
    {
        List<GameObject> allChildren = new List<GameObject>();
        GetChildren(obj, ref allChildren);
        return allChildren;
    }

    public static void GetChildren(GameObject obj, ref List<GameObject> allChildren)
    {
        // GetComponentInChildren checks the object itself first, so this is obj's own Transform.
        // An object with no children ends the recursion.
        Transform children = obj.GetComponentInChildren<Transform>();
        if (children.childCount == 0)
        {
            return;
        }
        else
        {
            foreach (Transform ob in children)
            {
                allChildren.Add(ob.gameObject);
                GetChildren(ob.gameObject, ref allChildren);
            }
        }
    }
}
