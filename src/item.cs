/*
 * Runs a timed pick-up for an object on the ground. While the character in 通常 mode, or the buggy
 * in 跨ぎ mode, stays in the trigger, getmode is 1 and p counts Update calls. At 60 the item is
 * collected: a weapon is unlocked if one is set, the sliders are hidden, and the weapon window and
 * item log are updated. The static itemp holds the shared progress, and a stall of five frames
 * drops it and hides the sliders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class item : MonoBehaviour {
    /// <summary>
    /// getmode is 1 while a valid collector is inside the trigger and 0 after it leaves; p counts
    /// this item's frames of progress.
    /// </summary>
    int getmode;
    int p;
    public int itemID;
    GameObject character;
    GameObject buggyObj;
    public int weapon;
    /// <summary>
    /// itemp is shared by all items and holds the largest p written this frame; cun counts
    /// consecutive frames in which itemp did not change.
    /// </summary>
    public static int itemp;
    int cun;
    void Start()
    {

    }
    void Update()
    {
        // first is the shared value before this item updates; the end of Update compares against
        // it to find a stall.
        int first = item.itemp;

        if (this.getmode == 1)
        {
            if (move.movemode == (int)MOVEMODE.通常)
            {
                this.p++;
                // While btnScript.isPickel is true, both counters reset each frame, so no progress
                // is made.
                if (btnScript.isPickel)
                {
                    item.itemp = 0;
                    this.p = 0;
                }
                if (item.itemp < this.p)
                {
                    item.itemp = this.p;
                }
            }
            else if (move.movemode == (int)MOVEMODE.跨ぎ)
            {
                // In 跨ぎ mode, progress advances only when the buggy exists and its mode is neither
                // 精算待ち nor 居ない.
                if (buggyObj != null)
                {
                    if (buggyObj.GetComponent<buggy>().mode != (int)BUGGYMODE.精算待ち && buggyObj.GetComponent<buggy>().mode != (int)BUGGYMODE.居ない)
                    {
                        this.p++;
                        if (btnScript.isPickel)
                        {
                            item.itemp = 0;
                            this.p = 0;
                        }
                        if (item.itemp < this.p)
                        {
                            item.itemp = this.p;
                        }
                    }
                }
            }
        }
        else
        {
            this.p = 0;
        }
        // After 60 counted frames the item is collected; weapon values 1, 2 and 3 show the
        // matching weapon button, hide its placeholder and set the matching weaponbtn flag.
        if (this.p >= 60)
        {
            if(this.weapon != 0)
            {
                if(this.weapon == 1)
                {
                    GameObject.Find("battleUI_weponWindow")
                       .transform.Find("weapon1").gameObject.SetActive(true);
                    GameObject.Find("battleUI_weponWindow")
                        .transform.Find("btn_weapon_none1").gameObject.SetActive(false);
                    weaponbtn.gun = true;
                }
                else if(this.weapon == 2)
                {
                    GameObject.Find("battleUI_weponWindow")
                     .transform.Find("weapon2").gameObject.SetActive(true);
                    GameObject.Find("battleUI_weponWindow")
                        .transform.Find("btn_weapon_none2").gameObject.SetActive(false);
                    weaponbtn.knife = true;
                }
                else if(this.weapon == 3)
                {
                    GameObject.Find("battleUI_weponWindow")
                     .transform.Find("weapon3").gameObject.SetActive(true);
                    GameObject.Find("battleUI_weponWindow")
                        .transform.Find("btn_weapon_none3").gameObject.SetActive(false);
                    weaponbtn.stone = true;
                }
                // The picked weapon becomes the current mode and is saved as initWepon.
                weaponbtn.mode = this.weapon;
                SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), this.weapon);
            }
            // Both counters reset and both sliders are hidden before the weapon window refresh and
            // the item log call.
            item.itemp = 0;
            this.p = 0;
            if (character != null)
            {
                character.GetComponent<move>().slider1.SetActive(false);
            }
            if (buggyObj != null)
            {
                buggyObj.GetComponent<buggy>().slider1.SetActive(false);
            }
            GameObject.Find("battleUI_weponWindow").transform.Find("weapon2").gameObject.GetComponent<weaponbtn>().setweapon();
            itemlog.itemstring(itemID,this.gameObject);

            // For ID 18, tutorial 7 is shown unless already seen; the alert is turned off and then
            // on, so it is re-enabled even when already active.
            if (itemID == 18)
            {
                Tutorial TutorialScript = GameObject.Find("Tutorial").GetComponent<Tutorial>();
                if (!TutorialScript.checkVisible(7))
                {
                    TutorialScript.alert_text.text = TutorialScript.GetComponent<TutorialList>().getTutorialList(7);
                    TutorialScript.alert.SetActive(false);
                    TutorialScript.alert.SetActive(true);
                }
            }

            // IDs 18 and 15 are recorded as "name,scene" in the saved getlist, which checkItem
            // reads to remove the object on later loads of the scene.
            if (itemID == 18||itemID==15)
            {
                List<string> list = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist), new List<string>());
                list.Add(this.gameObject.name +','+ SceneManager.GetActiveScene().name) ;
                SaveData.SetList<string>(KeyHelper.getKey(KEY.getlist), list);
                SaveData.Save();
            }

        }

        // cun only equals 5 once per stall, so the reset below happens once until itemp changes
        // again and cun returns to 0.
        if(item.itemp == first)
        {
            cun++;
            if(cun == 5)
            {
                itemp = 0;
                if (character != null)
                {
                    character.GetComponent<move>().slider1.SetActive(false);
                }
                if (buggyObj != null)
                {
                    buggyObj.GetComponent<buggy>().slider1.SetActive(false);
                }

            }
        }
        else
        {
            cun = 0;
        }
    }

    /// <summary>
    /// The character counts only in 通常 mode and the buggy only in 跨ぎ mode; either one sets getmode
    /// and shows its own slider.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "character" & move.movemode == (int)MOVEMODE.通常)
        {
            this.getmode = 1;
            character = collision.gameObject;
            if (character != null)
            {
                character.GetComponent<move>().slider1.SetActive(true);
            }
        }
        else if (move.movemode == (int)MOVEMODE.跨ぎ)//バギーチェン
        {
            if (collision.gameObject.name == "buggy")
            {
                this.getmode = 1;
                buggyObj = collision.gameObject;
                if (buggyObj != null)
                {
                    buggyObj.GetComponent<buggy>().slider1.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Leaving resets getmode and the shared itemp; the buggy case runs only after OnTriggerStay2D
    /// has recorded a buggy.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "character")
        {
            this.getmode = 0;
            item.itemp = 0;
            if (character != null)
            {
                character.GetComponent<move>().slider1.SetActive(false);
            }
        }
        if (buggyObj != null)
        {
            if (collision.gameObject.name == "buggy")//バギーチェン
            {
                this.getmode = 0;
                item.itemp = 0;
                buggyObj.GetComponent<buggy>().slider1.SetActive(false);
            }
        }
    }
}
