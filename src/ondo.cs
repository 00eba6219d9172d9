/*
 * Runs the temperature gauge for the current scene. Start maps the scene name to a climate (snow,
 * blizzard, hot or normal), sets the slider and fill colour, and restores the two drink timers and
 * flags. Update counts down each active drink while play is running. It also sets the "emergency"
 * animator bool on this gauge and on the battery fill whenever the climate is cold or hot and the
 * matching drink is inactive. Timers and flags are saved on scene change or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ondo : MonoBehaviour {

	[SerializeField]
	private ONDO ondoType;
	public Slider slider;
	public GameObject fill;
	public Color c1;
	public Color c2;
	public Color c3;
	public Color c4;

	public GameObject coldDrink;
	public GameObject hotDrink;

	public GameObject batteryFill;

	private GameObject buggy;
	private Animator anim;
	private Animator batteryAnim;

	private void Awake () {
		buggy = GameObject.Find ("buggy");
	}
	void Start(){
		anim = GetComponent<Animator> ();
		batteryAnim = batteryFill.GetComponent<Animator> ();

		SceneManager.activeSceneChanged += OnActiveSceneChanged;
		
		string name = SceneManager.GetActiveScene ().name;
		// Any scene not listed here gets the normal climate, 0.
		if (name == "main_a7" || name == "main_d1" || name == "main_d2" || name == "main_d3" || name == "main_d4") {
			ondochange (1);
		} else if (name == "main_a8" || name=="main_a9" || name == "main_d9" || name == "main_d10") {
			ondochange (2);
		} else if (name == "main_b4" || name == "main_b5" || name == "main_c5" || name == "main_c6") {
			ondochange (3);
		} else {
			ondochange (0);
		}

		SystemScript.koukaTime_cold = SaveData.GetFloat (KeyHelper.getKey (KEY.initColdDrinkTime), 0f);
		SystemScript.koukaTime_hot = SaveData.GetFloat (KeyHelper.getKey (KEY.initHotDrinkTime), 0f);
		SystemScript.koukaFlag_cold = SaveData.GetBool (KeyHelper.getKey (KEY.initColdDrinkFlag), false);
		// The cold effect's indicator is the hotDrink object, and the hot effect's is the
		// coldDrink object; Update pairs them the same way.
		if (SystemScript.koukaFlag_cold) {
			hotDrink.SetActive (true);
		}
		SystemScript.koukaFlag_hot = SaveData.GetBool (KeyHelper.getKey (KEY.initHotDrinkFlag), false);
		if (SystemScript.koukaFlag_hot) {
			coldDrink.SetActive (true);
		}
	}
	private void Update () {
		int bmode = 0;
		if (this.buggy != null) {
			// bmode stays 0 without a buggy. Timers pause during scene transitions and while the
			// buggy mode is 居ない or 精算待ち.
			bmode = this.buggy.GetComponent<buggy>().mode;
		}
		if (SystemScript.koukaFlag_cold && move.movemode != (int)MOVEMODE.画面遷移 && bmode != (int)BUGGYMODE.居ない && bmode != (int)BUGGYMODE.精算待ち) {
			SystemScript.koukaTime_cold -= Time.deltaTime;
			// fillAmount is time left over 120, so 60 seconds left shows half.
			hotDrink.GetComponent<Image>().fillAmount = SystemScript.koukaTime_cold/120f;
			if (SystemScript.koukaTime_cold <= 0) {
				// On expiry the timer is reset to 120 for the next drink and the effect ends.
				SystemScript.koukaTime_cold = 120.0f;
				SystemScript.koukaFlag_cold = false;
				hotDrink.SetActive (false);
			}
		}
		if (SystemScript.koukaFlag_hot && move.movemode != (int)MOVEMODE.画面遷移 && bmode != (int)BUGGYMODE.居ない && bmode != (int)BUGGYMODE.精算待ち) {
			SystemScript.koukaTime_hot -= Time.deltaTime;
			coldDrink.GetComponent<Image>().fillAmount = SystemScript.koukaTime_hot/120f;
			if (SystemScript.koukaTime_hot <= 0) {
				SystemScript.koukaTime_hot = 120.0f;
				SystemScript.koukaFlag_hot = false;
				coldDrink.SetActive (false);
			}
		}
		// The climate is matched by enum name. In normal climate neither branch runs, so the
		// emergency bools keep whatever value they last had.
		if (ondoType.ToString()=="雪"||ondoType.ToString()=="吹雪") {
			if (SystemScript.koukaFlag_cold) {
				if (anim.GetBool ("emergency")) {
					anim.SetBool("emergency",false);
				}
				if (batteryAnim.GetBool("emergency")){
					batteryAnim.SetBool("emergency",false);
				}
			} else {
				if (!anim.GetBool ("emergency")) {
					anim.SetBool ("emergency", true);
				}
				if (!batteryAnim.GetBool ("emergency")) {
					batteryAnim.SetBool ("emergency", true);
				}
			}
		} else if (ondoType.ToString () == "暑い") {
			if (SystemScript.koukaFlag_hot) {
				if (anim.GetBool ("emergency")) {
					anim.SetBool ("emergency", false);
				}
				if (batteryAnim.GetBool ("emergency")) {
					batteryAnim.SetBool ("emergency", false);
				}
			} else {
				if (!anim.GetBool ("emergency")) {
					anim.SetBool ("emergency", true);
				}
				if (!batteryAnim.GetBool ("emergency")) {
					batteryAnim.SetBool ("emergency", true);
				}
			}
		}
	}

	/// <summary>
	/// A value outside 0..3 leaves ondoType unchanged but still reapplies its slider value and
	/// colour.
	/// </summary>
	public void ondochange(int o){
		if (o == 0) {
			ondoType = ONDO.普通;
		}
		if (o == 1) {
			ondoType = ONDO.雪;
		}
		if (o == 2) {
			ondoType = ONDO.吹雪;
		}
		if (o == 3) {
			ondoType = ONDO.暑い;
		}
		if(ondoType.ToString()=="普通"){
			// Slider positions order the climates: blizzard 2, snow 3, normal 7, hot 9.
			slider.value = 7f;
			fill.GetComponent<Image> ().color = c1;
		}
		if(ondoType.ToString()=="雪"){
			slider.value = 3f;
			fill.GetComponent<Image> ().color = c2;
		}
		if(ondoType.ToString()=="吹雪"){
			slider.value = 2f;
			fill.GetComponent<Image> ().color = c3;
		}
		if(ondoType.ToString()=="暑い"){
			slider.value = 9f;
			fill.GetComponent<Image> ().color = c4;
		}
	}
		
	public string getondo(){
		return ondoType.ToString ();
	}

	public enum ONDO {
		普通 = 0,
		雪 = 1,
		吹雪 = 2,
		暑い = 3,
	}

	private void OnActiveSceneChanged (Scene prevScene, Scene nextScene) {
		SaveOndo ();
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
	}

	private void OnApplicationQuit() {
		SaveOndo ();
	}

	private void SaveOndo() {
		SaveData.SetFloat (KeyHelper.getKey (KEY.initColdDrinkTime), SystemScript.koukaTime_cold);
		SaveData.SetFloat (KeyHelper.getKey (KEY.initHotDrinkTime), SystemScript.koukaTime_hot);
		SaveData.SetBool (KeyHelper.getKey (KEY.initColdDrinkFlag), SystemScript.koukaFlag_cold);
		SaveData.SetBool (KeyHelper.getKey (KEY.initHotDrinkFlag), SystemScript.koukaFlag_hot);

		SaveData.Save ();
	}
}
