/*
 * Three public handlers pass modes 0, 1 and 2 to moveScene, which stores the mode in
 * characterset.mode and schedules rug. rug saves the character, camera, back and front positions
 * plus the character's facing value, then fades into the characterset scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShipButtons : MonoBehaviour {

	private GameObject _character;
	private GameObject _back;
	private GameObject _front;
	private GameObject _buggy;

	/// <summary>
	/// Once a press is accepted this stays false for the rest of this component's life, so repeat
	/// presses are ignored.
	/// </summary>
	private bool btntouchflag = true;
	// Use this for initialization
	void Awake () {

		_buggy = GameObject.Find ("buggy");

	}

	void Start () {

		_character = GameObject.Find ("character");
		_back = GameObject.Find ("back");
		_front = GameObject.Find ("front");
	}

	// Update is called once per frame
	void Update () {

	}

	public void Kyouka(){
		moveScene (0);
	}

	public void Kakou(){
		moveScene (1);
	}

	public void Souko(){
			moveScene (2);
	}

	private void moveScene(int mode){
        if (!btntouchflag){
            return;
        }
        

		int _buggymode = 0;
		if(_buggy != null){
			_buggymode = _buggy.GetComponent<buggy> ().mode;
		}

		// With no buggy object _buggymode stays 0, so only the movemode check can block the press.
		if (move.movemode != (int)MOVEMODE.画面遷移 && _buggymode != (int)BUGGYMODE.居ない) {
			btntouchflag = false;

			characterset.mode = mode;

			if(_buggy != null){
				if(_buggymode == 2){
					//レッドバールがマニュアルで移動中だったら
					_buggy.GetComponent<buggy>().getoffbtn();
					// Buggy mode 2 gets half a second after getoffbtn before positions are saved.
					Invoke("rug",0.5f);
				}else{
					Invoke("rug",0.01f);
				}
			}else{
				Invoke("rug",0.01f);
			}
		}
	}

	void rug(){

		SaveData.SetVector2 (KeyHelper.getKey(KEY.initPos), _character.transform.position);
		SaveData.SetString(KeyHelper.getKey(KEY.initMuki),_character.GetComponent<move> ().muki);
		SaveData.SetVector2 (KeyHelper.getKey(KEY.initCamera), Camera.main.transform.position);
		SaveData.SetVector2 (KeyHelper.getKey(KEY.initBack), _back.transform.position);
		SaveData.SetVector2 (KeyHelper.getKey(KEY.initFront), _front.transform.position);
		SaveData.Save ();
		Fade fd = GameObject.Find ("FadeCanvas").GetComponent<Fade> ();
        fd.FadeIn(0.1f, () =>
        {
            SceneManager.LoadScene("characterset");
        });

    }
}
