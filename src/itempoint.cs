/*
 * Keeps one spawn point's item on a timed respawn cycle, with its progress kept in PlayerPrefs
 * under keys built from itemtag. Update reads a saved timestamp, waits timesp minutes, then clones
 * itemObj and fades it in; when the getflag key reads 1, the timestamp restarts and the wait
 * begins again. Time spent while movement is stopped or the buggy is away is added onto the stamp,
 * so it does not count toward the wait.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class itempoint : MonoBehaviour {

	[System.SerializableAttribute]
	public struct GetItem {
		public GameObject itemObj;
		public int probability; 
	}
	public GameObject itemObj;
	public string itemtag;
	public GetItem[] getitem;
	public double timesp = 5;
	public int maxhori = 4;
	/// <summary>
	/// Cycle state: 1 waits for the timer, 0 means a spawn is due, and 2 means the clone is out.
	/// Starting at 1 makes the first updated frame check the saved stamp before anything spawns.
	/// </summary>
	private int itemflag= 1;
	private float fadein = 0;
	private string time;
	private GameObject itObj;
	private int sethori;
	private GameObject _buggy;

	private float menuopentime=0;

	
	void Awake () {
		_buggy = GameObject.Find("buggy");
	}
	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {

		bool updateflag=true;

		if(move.movemode==(int)MOVEMODE.画面遷移||move.movemode==(int)MOVEMODE.停止||_buggy && _buggy.GetComponent<buggy>().mode==(int)BUGGYMODE.居ない){
			updateflag=false;
			menuopentime+=Time.deltaTime;
		}

		if(updateflag){

			time = PlayerPrefs.GetString("item_" + itemtag);
			// An empty stamp means no wait is running, so the item spawns on this frame.
			if(time.Length > 0){
				string[] values = time.Split('/');
				DateTime playerPrefsTime = new DateTime(int.Parse(values[0]),int.Parse(values[1]),int.Parse(values[2]),int.Parse(values[3]),int.Parse(values[4]),int.Parse(values[5]));
				if(menuopentime>0){
					playerPrefsTime = playerPrefsTime.AddSeconds(menuopentime);
					menuopentime=0;
					string	str = playerPrefsTime.Year + "/" + playerPrefsTime.Month + "/" + playerPrefsTime.Day + "/" + playerPrefsTime.Hour + "/" + playerPrefsTime.Minute + "/" + playerPrefsTime.Second;
					PlayerPrefs.SetString("item_" + itemtag, str);
					PlayerPrefs.Save();
				}


				if ((DateTime.Now - playerPrefsTime).TotalMinutes >= timesp && itemflag == 1) {
					itemflag = 0;
				}
			}else if(itemflag==1){
				itemflag=0;
			}



			// The clone is named item_ plus itemtag, so a koumyaku on it that writes getflag_ and
			// hori_ plus its own name lands on these same keys.
			int	getflag = PlayerPrefs.GetInt("getflag_item_" + itemtag);
			if(getflag==1){
				getflag=0;
				PlayerPrefs.SetInt("getflag_item_" + itemtag, 0);
				PlayerPrefs.Save();
				itemflag=1;
				DateTime tim = DateTime.Now;
				string	str2 = tim.Year + "/" + tim.Month + "/" + tim.Day + "/" + tim.Hour + "/" + tim.Minute + "/" + tim.Second;

				PlayerPrefs.SetString("item_" + itemtag, str2);
				PlayerPrefs.Save();
			}
			if(itObj==null  && itemflag==0){
				itemflag = 2;
				sethori = maxhori;
				int hori = PlayerPrefs.GetInt("hori_item_" + itemtag);
				if(hori!=0){
					sethori = hori;
				}
				// The prefab itself is set up here, before Instantiate, so the clone copies the
				// remaining dig count and the drop table. koumyaku.GetItem is a separate struct
				// type, which is why the entries are copied field by field.
				if(itemObj.tag=="koumyaku"){
					koumyaku namami = itemObj.GetComponent<koumyaku>();
					namami.maxhori = sethori;
					System.Array.Resize(ref namami.getitem, getitem.Length);
					for(int i=0;i!=getitem.Length;i++){
						namami.getitem[i].itemObj = getitem[i].itemObj;
						namami.getitem[i].probability = getitem[i].probability;
					}
				}
				itObj = Instantiate(itemObj, transform.position, Quaternion.identity);
				if(SceneManager.GetActiveScene().name == "main_b7" && itemObj.name == "blue_koumyaku_s"){
					GameObject front = GameObject.Find ("front");
					itObj.transform.SetParent(front.transform);
				}
				itObj.name = "item_" + itemtag;
				itObj.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 0f);
				fadein = 0.05f;
			}

			// Alpha rises by 0.05 per updated frame from the 0.05 set at spawn, and stops once it
			// reaches 1.
			if(fadein>0){
				fadein += 0.05f;
				itObj.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, fadein);
				if (fadein >= 1f) {
					fadein = 0f;
				}
			}
		}
	}
}
