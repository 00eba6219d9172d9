/*
 * Keeps the three weapon buttons in step with the player's weapons. setweapon scans
 * `Inventory.other` for weapon-category items with ids 15, 16 and 17, sets the static ownership
 * flags, and shows each owned button with its "off" sprite. It then reselects the saved weapon.
 * weapon1–3 and btnset each turn one button "on" and its siblings "off" and save the choice to
 * SaveData. firstSEflag silences the sound on the first selection after setweapon, so restoring
 * the saved choice makes no sound.
 */
using UnityEngine;

public class weaponbtn : MonoBehaviour
{
    public GameObject bb1;
    public GameObject bb2;
    public GameObject bb3;

    /// <summary>
    /// These flags are static and are only ever set to true here, so ownership found once persists
    /// for later instances.
    /// </summary>
    public static bool gun;
    public static bool knife;
    public static bool stone;
    /// <summary>
    /// 0 until a selection succeeds, then 1, 2 or 3; it only changes when the chosen weapon is
    /// owned.
    /// </summary>
    public static int mode;

    /// <summary>
    /// Reset to true by setweapon so that its automatic reselection does not play the button sound.
    /// </summary>
    public static bool firstSEflag = true;

    // 初期化処理
    void Start()
    {

    }

    public void setweapon(){
        // 武器を持ってるかどうか確認
        for (int i = 0;i < Inventory.other.Count;i++){
            if(Inventory.other[i].cate == (int)CATE.weapon){
                if(Inventory.other[i].id == 15)
                    gun = true;
                if(Inventory.other[i].id == 16)
                    knife = true;
                if(Inventory.other[i].id == 17)
                    stone = true;
            }
        }
        // 画像をオフ
        if (gun){
            bb1.SetActive(true);
            bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_off");
        }

        if (knife){
            bb2.SetActive(true);
            bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_off");
        }
        
        if (stone){
            bb3.SetActive(true);
            bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_off");
        }
        firstSEflag = true;
        // A saved 0 means no selection yet and is treated as 2; any value other than 0, 1 or 2
        // goes to weapon3.
        int weapon = SaveData.GetInt(KeyHelper.getKey(KEY.initWepon), 0);
        if (weapon == 1){
            weapon1();
        }else if (weapon == 2 || weapon == 0){
            weapon2();
        }else{
            weapon3();
        }
    }

    /// <summary>
    /// Does nothing if the gun is not owned, but unlike weapon3 it still plays the sound; both
    /// consume the sound flag.
    /// </summary>
    public void weapon1(){
        // The first call after setweapon only consumes the flag; every later call plays sound 4.
        if (firstSEflag){
            firstSEflag = false;
        }else
            setSE.SE(4);
        if (gun){
            bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_on");
            if (knife)
                bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_off");
            if (stone)
                bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_off");
            mode = 1;
            // The choice is written and flushed right away, so setweapon restores it in the next
            // scene.
            SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), 1);
            SaveData.Save();
        }
    }

    public void weapon2(){
        if (firstSEflag){
            firstSEflag = false;
        }else
            setSE.SE(4);
        if (knife){
            bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_on");
            if (gun)
                bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_off");
            if (stone)
                bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_off");
            mode = 2;
            SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), 2);
            SaveData.Save();
        }
    }

    public void weapon3(){
        // Ownership is checked before the sound, so clicking an unowned third weapon is silent.
        if (stone){
            if (firstSEflag){
                firstSEflag = false;
            }else
                setSE.SE(4);
            if (stone){
                bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_on");
                if (gun)
                    bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_off");
                if (knife)
                    bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_off");
                mode = 3;
                SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), 3);
                SaveData.Save();
            }
        }
        // Cleared even when the third weapon is not owned, so the next selection always plays its
        // sound.
        firstSEflag = false;
    }

    /// <summary>
    /// Makes the same switch as weapon1–3 but never plays a sound or touches firstSEflag; a num
    /// outside 1–3, or an unowned weapon, changes nothing.
    /// </summary>
    public void btnset(int num){
        if (num == 1){
            if (gun){
                bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_on");
                if (knife)
                    bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_off");
                if (stone)
                    bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_off");
                mode = num;
                SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), num);
                SaveData.Save();
            }
        }else if (num == 2){
            if (knife){
                bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_on");
                if (gun)
                    bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_off");
                if (stone)
                    bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_off");
                mode = num;
                SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), num);
                SaveData.Save();
            }
        }else if (num == 3){
            if (stone){
                bb3.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_stone_on");
                if (gun)
                    bb1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_gun_off");
                if (knife)
                    bb2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/btn_weapon_knife_off");
                mode = num;
                SaveData.SetInt(KeyHelper.getKey(KEY.initWepon), num);
                SaveData.Save();
            }
        }
    }
}
