/*
 * Drives one on-screen action button: trigger enter and exit with the object named character slide
 * it in and out through Animator bools, and the press handlers run either a one-shot getItai
 * action or a hold-to-dig gauge. The gauge counts calls to pickelBtnDown in _pickelP and on the
 * 60th calls get() on a koumyaku on this object's root, or else on the first one found among
 * GetAllChildren.GetAll of the root. isPressing and isPickel are static, so every instance shares
 * them; release, disable and destroy all clear them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class btnScript : MonoBehaviour {
	public static bool isPressing = false;
	Animator ani;


	public static bool isPickel = false;

	public GameObject btn;

	int _pickelP = 0;

	/// <summary>
	/// Lets getItaiBtnDown fire its item log once per press until getItaiBtnUp re-arms it.
	/// </summary>
	bool btntouchflag = true;



	GameObject _character;
	GameObject _buggy;

	public Text btnText;

	/// <summary>
	/// 0 when idle, 1 during a getItai press, 2 during a dig press; thisDisable uses it to know
	/// whether a dig slider needs hiding.
	/// </summary>
	int _pressbtnmode = 0;
	
	public int kind = 1; //1:丸いボタン、2:丸ボタン=掘る、3:丸ボタン=回収

	// Use this for initialization
	void Start () {
		ani = btn.GetComponent<Animator>();
		_character = GameObject.Find("character");
		_buggy = GameObject.Find("buggy");

		// Kind 3 is labelled collect and every other kind dig; English labels also get zero letter
		// spacing.
		if(SystemScript.language == LANGUAGE.jp){
			if(kind == 3) {
				btnText.text = "回収";
			} else {
				btnText.text = "掘る";
			}
		} else {
			if(kind == 3) {
				btnText.text = "Collect";
				btnText.GetComponent<LetterSpacing>().spacing = 0;
			} else {
				btnText.text = "Dig";
				btnText.GetComponent<LetterSpacing>().spacing = 0;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.name == "character") {
			if(kind == 1) {
				// For kind 1, a character facing 左 raises the R-side flags and any other facing
				// the L side; each flag is set only when not already set.
				if(other.gameObject.GetComponent<move>().muki == "左"){
					if(!ani.GetBool("inflagR")) {
						ani.SetBool("inflagR", true);
						ani.SetBool("outflagR", false);
					}
				} else {
					if(!ani.GetBool("inflagL")) {
						ani.SetBool("inflagL", true);
						ani.SetBool("outflagL", false);
					}
				}
			} else {
				if(!ani.GetBool("inflag")) {
					ani.SetBool("inflag", true);
					ani.SetBool("outflag", false);
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if(other.gameObject.name == "character") {
			// Exit does not check kind: whichever in-flags are set are cleared and their out-flags
			// raised.
			if(ani.GetBool("inflagR")) {
				ani.SetBool("inflagR", false);
				ani.SetBool("outflagR", true);
			}
			if(ani.GetBool("inflagL")) {
				ani.SetBool("inflagL", false);
				ani.SetBool("outflagL", true);
			}

			if(ani.GetBool("inflag")) {
				ani.SetBool("inflag", false);
				ani.SetBool("outflag", true);
			}
		}
	}

	public void getItaiBtnDown() {
		//マップピン編集モードなら無視する
		if(move.movemode == (int)MOVEMODE.停止) {
			return;
		}

		isPressing = true;
		_pressbtnmode = 1;

		if(btntouchflag) {
			btntouchflag = false;
			GameObject target = GameObject.Find("shitai");
			itemlog.itemstring(10, target);
		}
	}

	public void getItaiBtnUp() {
		isPressing = false;
		_pressbtnmode = 0;
		btntouchflag = true;

	}
	
	public void pickelBtnDown() {
		//マップピン編集モードなら無視する
		if(move.movemode == (int)MOVEMODE.停止) {
			// Calling pickelBtnUp here clears any dig already in progress along with the static
			// flags.
			pickelBtnUp();
			return;
		}

		isPressing = true;
		isPickel = true;
		
		_pressbtnmode = 2;

		// Outside MOVEMODE.跨ぎ the gauge belongs to the character and only advances when none of
		// its attack1, attack2, attack3 or death bools is set; in that mode it belongs to the
		// buggy with no such check.
		if(move.movemode != (int)MOVEMODE.跨ぎ){
			if(_character && !_character.GetComponent<Animator>().GetBool("attack1") && !_character.GetComponent<Animator>().GetBool("attack2") 
				&& !_character.GetComponent<Animator>().GetBool("attack3") && !_character.GetComponent<Animator>().GetBool("death")) {
				_pickelP++;
				// Sound 18 plays at 25 and 50; the counter never reaches 75 because it resets at
				// 60.
				if(_pickelP%25 == 0 && _pickelP >0) {
					setSE.SE(18);				
				}	
				
				_character.GetComponent<Animator>().SetBool("pickel", true);
				_character.GetComponent<Animator>().SetBool("move", false);


				if(_pickelP != 0) {
					_character.GetComponent<move>().slider1.SetActive(true);
					_character.GetComponent<move>().slider2.value = _pickelP;
				}

				if(_character.GetComponent<move>().muki == "左") {
					// The slider is turned 180 degrees about y when facing 左 so it mirrors with
					// the character.
					_character.GetComponent<move>().slider1.transform.rotation = Quaternion.Euler(0,180,0);
				} else {
					_character.GetComponent<move>().slider1.transform.rotation = Quaternion.Euler(0,0,0);
				}

				if(_pickelP >= 60) {
					_pickelP = 0;
					//取得処理

					GameObject root = this.transform.root.gameObject;
					if(root.GetComponent<koumyaku>()) {
						root.GetComponent<koumyaku>().get();
					} else {
						List<GameObject> kids = GetAllChildren.GetAll(root);
						foreach(GameObject kid in kids) {
							if(kid.GetComponent<koumyaku>()) {
								kid.GetComponent<koumyaku>().get();
								break;
							}
						}
					}
				
				}
			}
		} else if(_buggy){
			_pickelP++;
			if(_pickelP%25 == 0 && _pickelP >0) {
				setSE.SE(18);				
			}	
			
			// The buggy is held in its idle animation with its drive particles hidden while the
			// gauge fills.
			_buggy.GetComponent<Animator>().SetBool("run", false);
			_buggy.GetComponent<Animator>().SetBool("idling", true);
			_buggy.GetComponent<buggy>().driveParticle.SetActive(false);
			

			if(_pickelP != 0) {
				_buggy.GetComponent<buggy>().slider1.SetActive(true);
				_buggy.GetComponent<buggy>().slider2.value = _pickelP;
			}

			if(_buggy.GetComponent<buggy>().muki == "左") {
				_buggy.GetComponent<buggy>().slider1.transform.rotation = Quaternion.Euler(0,180,0);
			} else {
				_buggy.GetComponent<buggy>().slider1.transform.rotation = Quaternion.Euler(0,0,0);
			}

			if(_pickelP >= 60) {
				_pickelP = 0;
				//取得処理
				GameObject root = this.transform.root.gameObject;
				if(root.GetComponent<koumyaku>()) {
					root.GetComponent<koumyaku>().get();
				} else {
					List<GameObject> kids = GetAllChildren.GetAll(root);
					foreach(GameObject kid in kids) {
						if(kid.GetComponent<koumyaku>()) {
							kid.GetComponent<koumyaku>().get();
							break;
						}
					}
				}
			}
		}
	}

	public void pickelBtnUp() {
		// Releasing early discards progress, so the next press starts again from zero; which
		// slider is hidden follows the current movemode.
		_pickelP = 0;
		isPressing = false;
		isPickel = false;
		_pressbtnmode = 0;
		if(move.movemode != (int)MOVEMODE.跨ぎ){
			_character.GetComponent<Animator>().SetBool("pickel", false);
			_character.GetComponent<move>().slider1.SetActive(false);
		} else {

			_buggy.GetComponent<buggy>().slider1.SetActive(false);
		}
	}


	void OnDestroy() {
		thisDisable();
	}

	void OnDisable() {
		thisDisable();

	}

	void thisDisable() {
		_pickelP = 0;
		isPressing = false;
		isPickel = false;

		// Only a dig press has a slider and pickel animation to undo; both OnDisable and OnDestroy
		// come here so the static flags never stay set.
		if(_pressbtnmode == 2) {
			if(move.movemode != (int)MOVEMODE.跨ぎ){
				_character.GetComponent<Animator>().SetBool("pickel", false);
				_character.GetComponent<move>().slider1.SetActive(false);
			} else {
				_buggy.GetComponent<buggy>().slider1.SetActive(false);
			}
		}

		_pressbtnmode = 0;
	}
}
