/*
 * Maps each KEY value to its save-data key string and clears saved data for either a fresh game or
 * a carried-over game; it also holds game-wide static settings. On first run the SystemScript
 * component picks the language from the device language and saves it, along with a flag, so the
 * check happens only once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//========================================================================
//データキー用
internal static class KeyHelper{

	/// <summary>
	/// Extension method: the KEY value is used as an array index, so the strings must follow KEY's
	/// declaration order, and a value past the end throws IndexOutOfRangeException.
	/// </summary>
	public static string getKey(this KEY key){
		string[] str = {
			"KEY_INITPOS","KEY_INITMUKI","KEY_INITCAMERA","KEY_INITBACK",
			"KEY_INITFRONT","KEY_ITEMLIST","KEY_BATTERYLEVEL",
			"KEY_HPLEVEL","KEY_INITHP","KEY_INITBATTERY",
			"KEY_INITWEPON","KEY_MAPPINNAME",
			"KEY_MAPPINPOS","KEY_MAPPINPOS2","KEY_TUTORIALVISIBLE",
			"KEY_GETLIST","KEY_INITMAP","KEY_INITSCENE","KEY_INITPLAYTIME",
			"KEY_INITDEADCOUNT","KEY_INITMODE","KEY_INITBUGGYSCENE",
			"KEY_INITBUGGYPOS","KEY_INITBUGGYMUKI","KEY_INITCOLDDRINKTIME","KEY_INITCOLDDRINKFLAG",
			"KEY_INITHOTDRINKTIME","KEY_INITHOTDRINKFLAG","KEY_INITBUGGYBATTERY","KEY_MAXINVENTORY",
			"KEY_STOREDOUGA","KEY_STOREBAG1","KEY_STOREBAG2","KEY_STOREDRONE","KEY_INITKNIFELEVEL",
			"KEY_KIROKULIST","KEY_GOALCLEAREDLIST","KEY_INITSTORY","KEY_REWARDGETLIST",
			"KEY_STARTTIME","KEY_KIROKUTIMELIST","KEY_ENDINGKIND","KEY_CONTINUECOUNT","KEY_SETLANGUAGE","KEY_CLEARENDING",
			"KEY_KIROKUTIMELISTEN","KEY_INITMUSICVOLUME","KEY_INITSEVOLUME","KEY_FIRSTCHECKLANGUAGE"
		};

		return str[(int)key];	
	}

	/// <summary>
	/// Removes every KEY entry except the purchase flags, language settings, cleared endings and
	/// volume levels, then saves.
	/// </summary>
	public static void keyInitialize(){
		foreach (KEY key in Enum.GetValues(typeof(KEY)))
		{
			if(key != KEY.Store_Douga && key != KEY.Store_Bag1 && key != KEY.Store_Bag2 && key != KEY.Store_Drone && key != KEY.setLanguage && key != KEY.clearEnding && key != KEY.initMusicVolume && key != KEY.initSeVolume && key != KEY.firstCheckLanguage){
				SaveData.Remove(key.getKey());
			}
		}
		SaveData.Save ();

	}

    
    /// <summary>
    /// Beyond what keyInitialize keeps, this also keeps status levels, play time, death count,
    /// inventory size, knife level, tutorial flag, item list, collected list and ending kind.
    /// </summary>
    public static void keyInitializeToContinue()
    {
        foreach (KEY key in Enum.GetValues(typeof(KEY)))
        {
          
            if (key != KEY.batteryLevel && key != KEY.hpLevel && key != KEY.initPlayTime && key != KEY.initDeadCount && key != KEY.Maxinventory 
                && key != KEY.initKnifeLevel && key != KEY.tutorialVisible && key != KEY.itemlist && 
                key != KEY.endingKind && key != KEY.Store_Douga && key != KEY.Store_Bag1 && key != KEY.Store_Bag2 && key != KEY.Store_Drone 
                && key != KEY.setLanguage && key != KEY.getlist && key != KEY.clearEnding && key != KEY.initMusicVolume && key != KEY.initSeVolume && key != KEY.firstCheckLanguage)
            {
                SaveData.Remove(key.getKey());
            }
        }
        SaveData.Save();

    }
}

//========================================================================
//システム設定用
public class SystemScript : MonoBehaviour {

	public static Vector2 pos = new Vector2 (9f, -3f);
	public static Vector2 pos_buggy = new Vector2 (9f, -2.3f);
	public static string muki = "右";

	/// <summary>
	/// Holds a LANGUAGE value; TitleScene reloads it from the saved setLanguage key each time its
	/// scene starts.
	/// </summary>
	public static int language;

	public static float koukaTime_cold = 60f;
	public static bool koukaFlag_cold = false;
	public static float koukaTime_hot = 60f;
	public static bool koukaFlag_hot = false;

	public static bool warpflag;

	public static bool woobloodflag;
	public static float woobloodtime = 60f;

	/// <summary>
	/// Base in-game date; SetStory.setMessage adds the days elapsed since the first recorded
	/// message to it.
	/// </summary>
	public static System.DateTime starttime = new System.DateTime(2091, 2, 24);

	public static float bgmVolume;
	public static float seVolume;

    public static int continuecount = 3;

	// Use this for initialization
	void Start () {

		//言語判定	
		if(!SaveData.GetBool(KeyHelper.getKey(KEY.firstCheckLanguage),false)){
			// Only an English system language selects English; every other language falls back to
			// Japanese.
			if (Application.systemLanguage.ToString () == "English") {
                //英語
                language = LANGUAGE.en;
			} else {
				//その他
                language = LANGUAGE.jp;
			}
            // Saved with the flag below so later runs read the stored language instead of checking
            // again.
            SaveData.SetInt(KeyHelper.getKey(KEY.setLanguage), language);
            SaveData.SetBool(KeyHelper.getKey(KEY.firstCheckLanguage), true);
            SaveData.Save();
		}



	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
