// Replacement of the tween library the game calls: Hash builds an argument table, ShakePosition
// shakes an object's position for "time" seconds by up to "x"/"y", then puts it back.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var shake = target.AddComponent<iTween>();
        shake.amount = new Vector2(Number(args, "x"), Number(args, "y"));
        shake.duration = Number(args, "time");
    }

    static float Number(Hashtable args, string key) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f;

    Vector2 amount;
    float duration, elapsed;
    Vector3 home;
    bool homeSet;

    void Update()
    {
        if (!homeSet) { homeSet = true; home = transform.localPosition; }
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            transform.localPosition = home;
            Destroy(this);
            return;
        }
        transform.localPosition = home + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), 0);
    }
}
