/*
 * Opens, closes and switches the tabs of an in-game item window. itemlistshow toggles the window;
 * opening is allowed only from certain movement states and puts either move.movemode or the buggy
 * component into a blocking mode, and close restores it, so the two calls must pair. GameOverClose
 * hides the same panels without touching those modes or playing a sound. act highlights one of
 * five tab buttons and shows the panels for that tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class itembtn : MonoBehaviour
{
	//アイテムウィンドウ
	public GameObject itemwin;

	//メニューボタン
	public GameObject mbtn;

	//各選択ボタン
	public Button[] menuBtn;

	public Sprite[] onBtn;
	public Sprite[] offBtn;

	//1~4ページ目
	public GameObject itemmenu1;
	public GameObject itemmenu2;
	public GameObject itemmenu3;
	public GameObject itemmenu4;
	public GameObject itemmenu5;
	public GameObject main;
	public GameObject other;

	public Text t1;
	public Text t2;
	/// <summary>
	/// Looked up by name once in Awake, and every buggy-mode change below goes through it, so the
	/// scene needs an object named buggy.
	/// </summary>
	GameObject buggy;
	private void Awake()
	{
		buggy = GameObject.Find ("buggy");
	}
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void close ()
	{
		setSE.SE (2);
		if (itemmenu3.GetComponent<menusetting> ().creditWindow.activeSelf) {
			itemmenu3.GetComponent<menusetting> ().creditWindow.SetActive (false);
		}
		if (itemmenu5.activeSelf) {
			itemmenu5.SetActive (false);
		}
		itemwin.SetActive (false);
		// Undoes what itemlistshow set: in 跨ぎ the buggy mode goes to 2 (opening had set it to
		// 居ない); in any other state movemode returns to 通常, whatever it held.
		if (move.movemode == (int)MOVEMODE.跨ぎ) {
			buggy.GetComponent<buggy> ().mode = 2;
		} else {
			move.movemode = (int)MOVEMODE.通常;
		}
		// Moves mbtn to the front of the sibling order, which reverses the reordering done when
		// the window opened.
		mbtn.transform.SetAsFirstSibling ();
	}
	/// <summary>
	/// Hides the same panels as close but leaves movemode and the buggy mode alone and plays no
	/// sound.
	/// </summary>
	public void GameOverClose ()
	{
		if (itemmenu3.GetComponent<menusetting> ().creditWindow.activeSelf) {
			itemmenu3.GetComponent<menusetting> ().creditWindow.SetActive (false);
		}
		if (itemmenu5.activeSelf) {
			itemmenu5.SetActive (false);
		}
		itemwin.SetActive (false);
		mbtn.transform.SetAsFirstSibling ();
	}
	public void itemlistshow ()
	{
		if (!itemwin.activeSelf) {
			setSE.SE (12);
			// Opening is allowed in 通常, or in 跨ぎ unless the buggy is in 精算待ち or 居ない; in any other
			// state the click only plays the sound.
			if ((move.movemode == (int)MOVEMODE.跨ぎ && buggy.GetComponent<buggy> ().mode != (int)BUGGYMODE.精算待ち && buggy.GetComponent<buggy> ().mode != (int)BUGGYMODE.居ない) || move.movemode == (int)MOVEMODE.通常) {
				GameObject.Find ("weapontab").GetComponent<weapontab> ().tabclose ();
				t1.text = string.Empty;
				t2.text = string.Empty;
				itemwin.SetActive (true);
				// In 跨ぎ the buggy is set to 居ない, which also fails the check above until close
				// resets it.
				if (move.movemode == (int)MOVEMODE.跨ぎ) {
					buggy.GetComponent<buggy> ().mode = (int)BUGGYMODE.居ない;
				} else {
					move.movemode = (int)MOVEMODE.画面遷移;
				}
				// Places mbtn at itemwin's current sibling index, which changes their draw order;
				// close puts mbtn first again.
				mbtn.transform.SetSiblingIndex (itemwin.transform.GetSiblingIndex ());
			}
		} else {
			close ();
		}
	}

	/// <summary>
	/// num selects tab 0 to 4, and menuBtn, onBtn and offBtn need at least five entries. Every
	/// button is reset to its off sprite at 108x72, then the chosen one gets its on sprite and is
	/// widened to 121.81.
	/// </summary>
	public void act (int num)
	{
		setSE.SE (4);
		t1.text = string.Empty;
		t2.text = string.Empty;

		for (int a = 0; a != 5; a++) {
			menuBtn [a].image.sprite = offBtn [a];
			menuBtn [a].GetComponent<RectTransform> ().sizeDelta = new Vector2 (108f, 72f);
		}

		menuBtn [num].image.sprite = onBtn [num];
		menuBtn [num].GetComponent<RectTransform> ().sizeDelta = new Vector2 (121.81f, 72f);

			main.SetActive (false);
			other.SetActive (false);
			itemmenu1.SetActive (false);
			itemmenu2.SetActive (false);
			itemmenu3.SetActive (false);
		itemmenu4.SetActive (false);
			// Tabs 0 and 1 share itemmenu1 and differ only in showing main or other. itemmenu5 is
			// not touched here.
			switch (num) {
			case 0:
				main.SetActive (true);
				itemmenu1.SetActive (true);
				break;
			case 1:
				other.SetActive (true);
				itemmenu1.SetActive (true);
				break;
			case 2:
				itemmenu2.SetActive (true);
				break;
			case 3:
				itemmenu3.SetActive (true);
				break;
		case 4:
			itemmenu4.SetActive (true);
			break;
			}

	}
}
