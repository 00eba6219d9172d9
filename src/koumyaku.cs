/*
 * Runs a minable node whose behaviour depends on kind, read in Start from btnScript on the
 * btnCanvas child. Kind 1 regenerates in place: like itempoint, it keeps a saved timestamp under
 * item_ plus its object name, pauses the wait while movement is stopped, and shows its button
 * again once timesp minutes pass. Kind 2 is used up once, fades out and sets getflag_, so whatever
 * reads that key can restart its timer. Each get call spends one of maxhori digs and rolls one
 * drop from getitem.
 */
using System;
using UnityEngine;

public class koumyaku : MonoBehaviour {

	public GameObject _image;
	int kind;
	bool fadeflag = false;
	private int sethori;
	private int firsthori;
	private GameObject _btnCanvas;
	private GameObject _buggy;

	private float menuopentime = 0;
	private float fadeout = 1f;

	[System.SerializableAttribute]
	public struct GetItem {
		public GameObject itemObj;
		public int probability; // 確率
	}

	public GetItem[] getitem;
	public int maxhori = 4;
	public double timesp = 5;
	private int itemflag = 1;

	void Awake () {
		_buggy = GameObject.Find("buggy");
	}

	void Start () {
		_btnCanvas = transform.Find("btnCanvas").gameObject;
		kind = _btnCanvas.GetComponent<btnScript>().kind;
		firsthori = maxhori;
	}

	// Update is called once per frame
	void Update () {

		//コウミャク消去処理---2018 02 23
		if (fadeout < 1f) {
			// fadeout stays at 1 while idle. get starts the fade by setting 0.95, after which
			// alpha falls 0.05 per frame until the object is destroyed.
			fadeout -= 0.05f;
			GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, fadeout);
			if (fadeout <= 0f) {
				fadeout = 1f;
				Destroy(gameObject);
			}		
		}

		if (kind == 1) {
			bool updateflag=true;
			if(move.movemode==(int)MOVEMODE.画面遷移||move.movemode==(int)MOVEMODE.停止||_buggy && _buggy.GetComponent<buggy>().mode==(int)BUGGYMODE.居ない){
				updateflag=false;
				menuopentime+=Time.deltaTime;
			}
			if(updateflag){
				string time = PlayerPrefs.GetString ("item_" + gameObject.name);
				if (time.Length > 0) {
					string[] values = time.Split('/');
					DateTime playerPrefsTime = new DateTime(int.Parse(values[0]),int.Parse(values[1]),int.Parse(values[2]),int.Parse(values[3]),int.Parse(values[4]),int.Parse(values[5]));

					if(menuopentime>0){
						playerPrefsTime = playerPrefsTime.AddSeconds(menuopentime);
						menuopentime=0;
						string	str = playerPrefsTime.Year + "/" + playerPrefsTime.Month + "/" + playerPrefsTime.Day + "/" + playerPrefsTime.Hour + "/" + playerPrefsTime.Minute + "/" + playerPrefsTime.Second;
						PlayerPrefs.SetString("item_" + gameObject.name, str);
						PlayerPrefs.Save();
					}

					if ((DateTime.Now - playerPrefsTime).TotalMinutes >= timesp && itemflag == 1) {
						itemflag = 0;
					}
				} else if(itemflag==1){
					itemflag=0;
				}

				// After a respawn, this raises the _image alpha by 0.05 per frame until it is
				// fully opaque.
				if (fadeflag) {
					Color adcolor = _image.GetComponent<SpriteRenderer> ().color;
					adcolor.a += 0.05f;
					if (adcolor.a >= 1f) {
						fadeflag = false;
					}
					_image.GetComponent<SpriteRenderer> ().color = adcolor;
				}


				if (itemflag == 0) {
					//フェードイン暗転処理
					itemflag = 2;
					fadeflag = true;

					// A missing key reads as 0, and that stands for no saved count, so the current
					// maxhori is kept. The value is written back so later digs resume from it.
					sethori = maxhori;
					int hori = PlayerPrefs.GetInt ("hori_" + gameObject.name);
					if (hori != 0) {
						sethori = hori;
					}

					maxhori = sethori;
					PlayerPrefs.SetInt ("hori_" + gameObject.name, maxhori);

					_btnCanvas.SetActive (true);

				} else if (itemflag == 1) {
					_btnCanvas.SetActive (false);
				}

			}
		}
  }

	/// <summary>
	/// Does nothing once maxhori is 0. Example with 4 digs: counts 3, 2 and 1 are saved after each
	/// of the first three digs, and the fourth dig ends the node according to its kind.
	/// </summary>
	public void get(){
		if (maxhori > 0) {
			maxhori--;

			itempop();

			if (maxhori <= 0) {
				if (kind == 2) {
					fadeout = 0.95f;
					PlayerPrefs.SetInt ("getflag_" + gameObject.name, 1);
					PlayerPrefs.SetInt ("hori_" + gameObject.name, 0);
					PlayerPrefs.Save ();
				} else if (kind == 1) {
					transform.Find("koumyakuImage").GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0f);

					// Saving a count of 0 makes the next respawn refill to maxhori, set back to the
					// full count; the stamp restarts the wait, and itemflag 1 waits for it.
					itemflag = 1;
					maxhori = firsthori;
					PlayerPrefs.SetInt ("hori_" + gameObject.name, 0);
					DateTime tim = DateTime.Now;
					string	str = tim.Year + "/" + tim.Month + "/" + tim.Day + "/" + tim.Hour + "/" + tim.Minute + "/" + tim.Second;
					PlayerPrefs.SetString("item_" + gameObject.name, str);
					PlayerPrefs.Save ();
				}
				_btnCanvas.SetActive (false);
			} else {
				PlayerPrefs.SetInt ("hori_" + gameObject.name, maxhori);
				PlayerPrefs.Save ();
			}
		}
	}

	private void itempop(){
		if (getitem == null)
			return; // 設定していなければ抜ける
		// total[i] holds the sum of the first i probabilities, with total[0] at 0. Example with
		// probabilities 70 and 30: the totals are 0, 70 and 100.
		int[] total = new int[getitem.Length+1];

		for (int i = 0;i!=total.Length; i++) {
			if(i==0){
				total[i]=0;
			}else{
				total[i]=total[i-1]+getitem[i-1].probability;
			}
		}


		// 選ばれた確率に応じて抽選する
		int seed = UnityEngine.Random.Range(1,101);
		// Random.Range with int bounds leaves out the upper one, so seed runs from 1 to 100. With
		// the totals above, seed 71 picks the second entry. A seed above the last total logs
		// nothing.
		for (int i = 1; i!= getitem.Length+1; i++) {
			if(seed >= total[i-1]+1 && seed <= total[i]){
				itemlog.itemstring (getitem[i-1].itemObj.GetComponent<item>().itemID, null);
				break;
			}
		}
	}
}
