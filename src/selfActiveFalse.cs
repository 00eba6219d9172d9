using UnityEngine;

public class selfActiveFalse : MonoBehaviour
{
    /// <summary>
    /// Countdown in seconds; _time keeps the starting value so it can be restored on every
    /// reactivation.
    /// </summary>
    public float life = 2;

    float _time;
    // Start is called before the first frame update
    void Start()
    {
        _time = life;
    }

    // Update is called once per frame
    void Update()
    {
        life -= Time.deltaTime;
        // The object hides itself once life drops below zero and is then ready for the next
        // SetActive(true).
        if(life < 0){
            life = _time;
            gameObject.SetActive(false);
        }
    }
}
