/*
 * Spawns an enemy prefab at this point and respawns it once timesp minutes have passed since its
 * recorded death. Both the death time and the death flag live in PlayerPrefs under keys built from
 * enemytag, so the timer survives reloads. Each Update first checks the stored time, then consumes
 * a pending death flag, then spawns when no live instance exists, and finally runs the fade-in.
 * enemyflag carries the state between these steps from frame to frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemypoint : MonoBehaviour {
    public GameObject enemyObj;
    public string enemytag;
    public double timesp = 5d;

    GameObject enObj;
    /// <summary>
    /// enemyflag: 1 waits for the respawn delay, 0 spawns on the next check, and 2 marks a spawned
    /// enemy, so the timer is ignored until the next death.
    /// </summary>
    int enemyflag=1;
    float fadein;
    string time;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
        

        // The death time is stored as "Y/M/D/h/m/s" without padding; an empty string means no
        // death is recorded, so the enemy spawns at once.
        time = PlayerPrefs.GetString("enemy_"+enemytag);
        if (time.Length>0)
        {
            string[] timeString = time.Split('/');
            DateTime now = DateTime.Now;
            DateTime deathTime = new DateTime(int.Parse(timeString[0]), int.Parse(timeString[1]), int.Parse(timeString[2]), int.Parse(timeString[3]), int.Parse(timeString[4]), int.Parse(timeString[5]));
            TimeSpan ts = now - deathTime;

            // Example: with timesp 5, a death 3 minutes ago keeps the flag at 1; once 5 minutes
            // have passed it drops to 0 and the spawn block below runs.
            if (ts.TotalMinutes >= timesp && enemyflag == 1)
            {
                enemyflag = 0;
            }
        }
        else
        {
            if(enemyflag == 1)
            {
                enemyflag = 0;
            }
         }

        int dethflag= PlayerPrefs.GetInt("dethflag_enemy_"+enemytag);

        // The flag is cleared before anything else, so this block runs once per death; it restarts
        // the wait and stamps the current time.
        if(dethflag == 1)
        {
            dethflag=0;
            PlayerPrefs.SetInt("dethflag_enemy_"+enemytag,0);
            PlayerPrefs.Save();
            enemyflag = 1;

            DateTime now = DateTime.Now;
            string nowstring = now.Year + "/" + now.Month + "/" + now.Day + "/" + now.Hour + "/" + now.Minute + "/" + now.Second;

            PlayerPrefs.SetString("enemy_"+enemytag, nowstring);
            PlayerPrefs.Save();
        }

        // Unity's null check is also true for a destroyed object, so a killed enemy leaves room
        // for a new instance.
        if (enObj == null&& enemyflag==0)
        {
            enemyflag = 2;
            enObj = (GameObject)Instantiate(enemyObj, transform.position, Quaternion.identity);
            enObj.name = "enemy_" + enemytag;
            if (SceneManager.GetActiveScene().name == "main_d_cave" || SceneManager.GetActiveScene().name == "main_a_cave" )
            {
                enObj.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0);
                
            }
            else
            {
                enObj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f,1f, 0);
            }
            // The fade starts at alpha 0; the block below adds 0.05 per frame and reaches 1 after
            // about 19 frames, with cave scenes tinted half grey.
            fadein = 0.05f;
        }

        if (fadein > 0)
        {
            fadein += 0.05f;
            if (SceneManager.GetActiveScene().name == "main_d_cave" || SceneManager.GetActiveScene().name == "main_a_cave")
            {
                enObj.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, fadein);
                
            }
            else
            {
                enObj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, fadein);
            }
              if (fadein >= 1)
            {
                fadein = 0;
            }
        }

    }
}
