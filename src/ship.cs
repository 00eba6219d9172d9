/*
 * Handles the ship zone the character walks into. Start labels the three ship buttons by language.
 * Enter and exit play the in and out animations for the side the character faces. On entry it also
 * checks item ids 19, 20 and 10 to start a story message or set the itaiBackShip flag. While the
 * character stays inside, HP and battery heal by 2 per physics step. The buggy's battery gains 0.1
 * when its mode is not 0, and an active wooblood effect is cleared with its timer reset to 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class ship : MonoBehaviour
{
    public GameObject shipbtn;  
    Animator ani;
    public GameObject Buggy;
    public GameObject HPObj;
    public GameObject BatteryObj;

    public Text[] shipBtnsTitle;

    // Start is called before the first frame update
    void Start()
    {
         // shipBtnsTitle must hold at least three Text entries.
         ani = shipbtn.GetComponent<Animator>();
        if(SystemScript.language == LANGUAGE.日本語){
            shipBtnsTitle[0].text = "強化";
            shipBtnsTitle[1].text = "加工";
            shipBtnsTitle[2].text = "倉庫";
            shipBtnsTitle[0].fontSize = 30;
            shipBtnsTitle[1].fontSize = 30;
            shipBtnsTitle[2].fontSize = 30;
            
        }else{
            shipBtnsTitle[0].text = "Upgrade";
            shipBtnsTitle[1].text = "Processing";
            shipBtnsTitle[2].text = "CHEST";
            shipBtnsTitle[0].fontSize = 20;
            shipBtnsTitle[1].fontSize = 18;
            shipBtnsTitle[2].fontSize = 20;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.name == "character") {
            // Facing "右" drives the R animator flags; any other facing drives the L ones.
            if(other.gameObject.GetComponent<move>().muki == "右"){
                if (ani.GetBool("inflagR") == false) {
                    ani.SetBool("inflagR", true);
                    ani.SetBool("outflagR", false);
                }   
            }else{
                if (ani.GetBool("inflagL") == false) {
                    ani.SetBool("inflagL", true);
                    ani.SetBool("outflagL", false);
                }
            }

			// Counts unopened boxes (ids 19 and 20); haveDennisRecord records that id 19 is held. Id 10 sets
			// exflag.
			int notopenbox = 0;
			bool exflag = false;

			int haveDennisRecord = 0;
			foreach(itemdata idata in itemlist.item){
				if(idata.id == 19){
					if(idata.Istock > 0){
						notopenbox +=1;
						haveDennisRecord = 1;
					}
				}else if(idata.id == 20){
					if(idata.Istock > 0){
						notopenbox +=1;
					}
				}else if(idata.id == 10){
					if(idata.Istock > 0){
						exflag = true;
					}
				}
			}

			// With one box held: if itaiGiveNoppo is set, message list 22 plays. Otherwise, if
			// item 10 is held, list 23 plays, or 24 when the held box is id 19. Both play only
			// while itaiBackShip is unset.
			if (notopenbox == 1){
				if(SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiGiveNoppo),false)){
					if(!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiBackShip),false))
					{
						GameObject messageCanvas = GameObject.Find("MessageCanvas");
						string[] nextmessageLists = messageCanvas.GetComponent<MessageList>().getMessageList(22);
						Message.skey = STORYKEY.itaiBackShip;
						messageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.itaiBackShip, nextmessageLists);
					}
				}else if(exflag){
					if(!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiBackShip),false))
					{
						GameObject messageCanvas = GameObject.Find("MessageCanvas");
						string[] nextmessageLists = messageCanvas.GetComponent<MessageList>().getMessageList(23);
						if(haveDennisRecord == 1){
							nextmessageLists = messageCanvas.GetComponent<MessageList>().getMessageList(24);
						}
						Message.skey = STORYKEY.itaiBackShip;
						messageCanvas.GetComponent<SetStory>().setMainStory(STORYKEY.itaiBackShip, nextmessageLists);
					}
				}
			}else if(notopenbox == 2){
				if(!SaveData.GetBool(StoryKeyHelper.getKey(STORYKEY.itaiBackShip), false)){
					SaveData.SetBool (StoryKeyHelper.getKey (STORYKEY.itaiBackShip), true);
					SaveData.Save ();			//救助セーブ
				}
			}
		}
	}

	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.name == "character") {
			// This runs every physics step inside the zone: with a 180 maximum, HP refills from 0
			// in 90 steps.
			HPObj.GetComponent<HP> ().RC (2);
			BatteryObj.GetComponent<battery> ().BatteryRC (2);
			if (Buggy.GetComponent<buggy> ().mode != 0) {
				// This BatteryRC is called on the buggy class itself, not on the Buggy object's
				// component.
				buggy.BatteryRC (0.1f);
			}
            //洗浄剤
			if (SystemScript.woobloodflag) {
				SystemScript.woobloodflag = false;
				other.gameObject.GetComponent<move> ().wooEf.SetActive (false);
				SystemScript.woobloodtime = 60.0f;
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.name == "character") {
            // Exit clears whichever side's in-flag is set, whatever the character faces on the way
            // out.
            if (ani.GetBool("inflagR") == true) {
                ani.SetBool("inflagR", false);
                ani.SetBool("outflagR", true);
            }
            if (ani.GetBool("inflagL") == true) {
                ani.SetBool("inflagL", false);
                ani.SetBool("outflagL", true);
            }
        }
    }
}
