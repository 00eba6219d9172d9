/*
 * Maps a tutorial page number to its alert title, Japanese when the language is jp and English
 * otherwise, returning an empty string for numbers without an entry such as 2, 3, 6, 9, 10 and 11.
 */
using UnityEngine;

public class TutorialList : MonoBehaviour {

	
	public TutorialList() {
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public string getTutorialList(int tutorialNumber) {
		string returnString = string.Empty;
		// Every lookup, even one with no title, stores the number in Tutorial.tutorialnum, so the
		// last title fetched decides which page Tutorial.open shows.
		Tutorial.tutorialnum = tutorialNumber;
		if(tutorialNumber == 0) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "資源・アイテムの取得";
			} else {
				returnString = "The acquisition of resources and items";
			}
		} else if (tutorialNumber == 1) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "戦闘方法";
			} else {
				returnString = "Combat methods";
			}
		} else if (tutorialNumber == 4) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "BATTERYとLIFE";
			} else {
				returnString = "BATTERY and LIFE";
			}
		} else if (tutorialNumber == 5) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "マップの使用方法";
			} else {
				returnString = "How to use the map";
			}
		} else if (tutorialNumber == 7) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "アイテムレーダーの使用方法";
			} else {
				returnString = "How to use the items radar";
			}

		} else if (tutorialNumber == 8) {
			if(SystemScript.language == LANGUAGE.jp) {
				returnString = "ワープポイントの使用方法";
			} else {
				returnString = "How to use the teleport point";
			}

		}
		return returnString;


	}
}
