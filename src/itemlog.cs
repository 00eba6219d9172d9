/*
 * Shows pickup notices in five sliding log slots and moves the picked-up items into the inventory.
 * itemstring queues an item name with its source object in the paired static lists List and ListG.
 * Each frame, Update takes the head of the queue when a slot is idle, resolves it by name against
 * itemlist.item, checks weight and slot limits, fills the slot, destroys the source object and
 * calls Inventory.itemupdate. It then pops the entry and returns. Frames that process no entry
 * animate the slots instead.
 */
using UnityEngine;
using System.Collections.Generic;          // for list
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class itemlog : MonoBehaviour
{
	/// <summary>
	/// Kept index-aligned with ListG: every add and removal touches both lists at the same
	/// position.
	/// </summary>
	public static List<string> List = new List<string>();
	public static List<GameObject> ListG = new List<GameObject>();

	public GameObject[] logbase;
	public Text[] logtext;
	public Image[] logimage;
	public Color c1,c2;
	private bool ColdHotItemflag = true;
	/// <summary>
	/// Per-slot state: 0 idle, 1 sliding in, 2 holding, 3 sliding out. logcun counts the frames of
	/// each slide.
	/// </summary>
	private int[] logmode = new int[5];

	private int[] logcun = new int[5];
	
	void Update(){
	
		if(List.Count!=0){

			// The first idle slot takes the entry; when all five are busy, the entry waits and the
			// animation below runs.
			for(int i=0; i<5;i++){
				if(logmode[i] ==0){

					// missCount counts catalog entries whose name differs. When it reaches one
					// less than the catalog size with no match, the slot shows the nothing-left
					// message. With four catalog entries and no match, the message is set on the
					// third miss and the fourth miss doesn't repeat it.
					int missCount = 0;   bool found=false;
					foreach(itemdata d in itemlist.item){
						if(d.name == List[0]){
							if(d.cate==(int)CATE.stock){
								// The weight limit is inclusive: with MAXWeight 100 and weight 95,
								// an item of weight 5 is taken and one of weight 6 shows the
								// bag-weight message.
								if(mainstatus.MAXWeight >= Inventory.weight + d.weight){
									// A new inventory slot is allowed only while MAXInventory
									// exceeds the current count. When the bag is full, the item is
									// still taken if the catalog entry's Istock is nonzero.
									if(mainstatus.MAXInventory > Inventory.Invent.Count){
										setSE.SE (12);
										logmode[i]=1;
										logtext[i].fontSize=16;
										logtext[i].text = List[0];
										logimage[i].sprite=Resources.Load<Sprite>(d.gazou);
										logimage[i].SetNativeSize ();
										logimage[i].preserveAspect = true;
										logimage[i].color=c2;
										// Source objects whose name contains "item" get a getflag_
										// key in PlayerPrefs, written before the object is
										// destroyed.
										if(ListG[0]!=null && ListG[0].name.IndexOf("item") >= 0 ) {
											PlayerPrefs.SetInt ("getflag_"+ListG[0].name, 1);
											PlayerPrefs.Save ();
										}
										Destroy(ListG[0]);
										Inventory.itemupdate (d, 0, new int[]{1});

										string scenename = SceneManager.GetActiveScene().name;

										// 死体を調べたアイテムから仕立て作る
										// main_a9staiとmain_d10はitemMobMoruと同じで1回だけ見るよう。登録しない
										if(d.id == 10){

													List<string> getlist =new List<string>();
													getlist = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist), new List<string>());
													getlist.Add("shitai,"+scenename);

													if(scenename == "main_a9" ){
														GameObject ob = GameObject.Find("tanmatsu");
														if(ob){
														itemstring (20,ob);
														getlist.Add (ob.name + ","+scenename);
														}
													}
													if(scenename == "main_d10" ){
														GameObject ob = GameObject.Find("tanmatsu");
														if(ob){
														itemstring (19,ob);
														getlist.Add (ob.name + ","+scenename);
														}
													}

													SaveData.SetList<string>(KeyHelper.getKey(KEY.getlist), getlist);
													
													SaveData.Save();
											
											}else if(d.id == 11){ // 青いスライムの時
												// The flag is shared by ids 11 and 12 and starts
												// true for each component, so only the first of them
												// picked up plays its story message.
												if(ColdHotItemflag){
													ColdHotItemflag = false;
													GameObject obj = GameObject.Find("MessageCanvas");
													string[] send = obj.GetComponent<MessageList>().getMessageList(25);
													Message.skey = STORYKEY.firstGetBluejelly;
													obj.GetComponent<SetStory>().setMainStory( STORYKEY.firstGetBluejelly,send );
												}

											}else if(d.id == 12){ // 赤いスライム
												if(ColdHotItemflag){
													ColdHotItemflag = false;
													GameObject obj = GameObject.Find("MessageCanvas");
													string[] send = obj.GetComponent<MessageList>().getMessageList(26);
													Message.skey = STORYKEY.firstGetRedjelly;
													obj.GetComponent<SetStory>().setMainStory( STORYKEY.firstGetRedjelly,send );
												}
											}
										
									} else {
										if(d.Istock == 0){
											logmode[i]=1;
											logtext[i].fontSize=12;
											if(SystemScript.language == LANGUAGE.jp){
												logtext[i].text ="アイテム枠がいっぱいです";
											} else {
												logtext[i].text ="Item type of bag is full";
													}
											logimage[i].sprite=null;
											logimage[i].color=c1;
											// もし拾い上げた状態だったらドロップする
											if(btnScript.isPickel){
												string[] tex =d.gazou.Split(new [] { '/' });
												GameObject obj = (GameObject)Instantiate(Resources.Load("prefab/item/"+tex[1]),   GameObject.Find ("character").transform.position - new Vector3(0, 0.5f,0), Quaternion.identity);
												if(SceneManager.GetActiveScene().name == "main_b7"){
													GameObject ga = GameObject.Find ("front");
													obj.transform.SetParent (ga.transform);
												}
											}
										}else{
											setSE.SE (12);
											logmode[i]=1;
											logtext[i].fontSize=16;
											logtext[i].text = List[0];
											logimage[i].sprite=Resources.Load<Sprite>(d.gazou);
											logimage[i].SetNativeSize ();
											logimage[i].preserveAspect = true;
											logimage[i].color=c2;
											if(ListG[0]!=null && ListG[0].name.IndexOf("item") >= 0 ) {
												PlayerPrefs.SetInt ("getflag_"+ListG[0].name, 1);
												PlayerPrefs.Save ();
											}
											Destroy(ListG[0]);
											Inventory.itemupdate (d, 0, new int[]{1});
											
											string scenename = SceneManager.GetActiveScene().name;
											
											// 死体を調べたアイテムから仕立て作る
											// main_a9staiとmain_d10はitemMobMoruと同じで1回だけ見るよう。登録しない
											if(d.id == 10){
												
												List<string> getlist =new List<string>();
												getlist = SaveData.GetList<string>(KeyHelper.getKey(KEY.getlist), new List<string>());
												getlist.Add("shitai,"+scenename);
												
												if(scenename == "main_a9" ){
													GameObject ob = GameObject.Find("tanmatsu");
													if(ob){
													itemstring (20,ob);
													getlist.Add (ob.name + ","+scenename);
													}
												}
												if(scenename == "main_d10" ){
													GameObject ob = GameObject.Find("tanmatsu");
													if(ob){
													itemstring (19,ob);
													getlist.Add (ob.name + ","+scenename);
													}
												}
												
												SaveData.SetList<string>(KeyHelper.getKey(KEY.getlist), getlist);
												
												SaveData.Save();
												

											}
										}
									}
								} else {

									logmode[i]=1;
									logtext[i].fontSize=12;
									if(SystemScript.language == LANGUAGE.jp){
										logtext[i].text ="アイテム重量がいっぱいです";
									}else{
										logtext[i].text ="Bag weight is full";
									}
									logimage[i].sprite=null;
									logimage[i].GetComponent<RectTransform>().sizeDelta= new Vector2(30,30);
									logimage[i].color=c1;
									// もし拾い上げた状態だったらドロップする
									if(btnScript.isPickel){
										string[] tex =d.gazou.Split(new [] { '/' });
										GameObject obj = (GameObject)Instantiate(Resources.Load("prefab/item/"+tex[1]),   GameObject.Find ("character").transform.position - new Vector3(0, 0.5f,0), Quaternion.identity);
										if(SceneManager.GetActiveScene().name == "main_b7"){
											GameObject ga = GameObject.Find ("front");
											obj.transform.SetParent (ga.transform);
										}
									}
								}
							} else { // 装備品はすべて入手できる
								setSE.SE (12);
								logmode[i]=1;
								logtext[i].fontSize=16;
								logtext[i].text = List[0];
								logimage[i].sprite=Resources.Load<Sprite>(d.gazou);
								logimage[i].SetNativeSize ();
								logimage[i].preserveAspect = true;
								logimage[i].color=c2;
								// メインアイテムには追加しない
								if(ListG[0]!=null && ListG[0].name.IndexOf("item") >= 0 ) {
									PlayerPrefs.SetInt ("getflag_"+ListG[0].name, 1);
									PlayerPrefs.Save ();
								}
								Destroy(ListG[0]);
								Inventory.itemupdate (d, 0, new int[]{1});
							}
							found=true;
							break;
						
						}else{
							missCount++;
							if(missCount==itemlist.item.Count-1 && !found){

								logmode[i]=1;
								logtext[i].fontSize=12;
								if(SystemScript.language == LANGUAGE.jp){
									logtext[i].text ="もう何も無いようだ";
								}else{
									logtext[i].text ="No more nothing";
								}
								logimage[i].sprite=null;
								logimage[i].GetComponent<RectTransform>().sizeDelta= new Vector2(30,30);
								logimage[i].color=c1;
							}
						}
					}        // foreach
					// リストから子供を消す
					if(List.Count==1){
						List.Clear();
						ListG.Clear();
					}
					else{
						List.RemoveAt (0);
						ListG.RemoveAt (0);
					}
					return;
				}
			}
		}

		for(int i=0; i<5;i++){
			if(logmode[i]==1){
				// Each slide lasts 7 frames of 0.5 units, so a slot moves 3.5 units left and later
				// 3.5 back.
				logbase[i].transform.position-=new Vector3(0.5f,0,0);
				logcun[i]++;
				if(logcun[i]==7){
					logmode[i]=2;
					// Invoke by name reaches time0 to time4, which set mode 3 after the 2 s hold.
					// The five slots must match these methods and the logbase, logtext and
					// logimage arrays.
					Invoke("time"+i,2);
					logcun[i]=0;
					// ２秒間静止
				}
			}
			if(logmode[i]==3){
				logbase[i].transform.position+=new Vector3(0.5f,0,0);
				logcun[i]++;
				if(logcun[i]==7){
					logmode[i]=0;
					logcun[i]=0;
				}
			}
		}
	}
	void time0(){
		logmode[0] = 3;
	}
	void time1(){
		logmode[1] = 3;
	}
	void time2(){
		logmode[2] = 3;
	}
	void time3(){
		logmode[3] = 3;
	}
	void time4(){
		logmode[4] = 3;
	}
	/// <summary>
	/// A call whose object is already in ListG is ignored, so one object can't be queued twice. The
	/// name is looked up by id in itemlist.item, and the first match wins.
	/// </summary>
	public static void itemstring(int _id, GameObject G){
		//　すでに入手している相手からの場合は入手しない。G は相手のオブジェクトです。
		for(int i=0;i<ListG.Count;i++){
			if (ListG [i] == G) {
				return;
			}
		}

		string s=string .Empty;
		foreach(itemdata ss in itemlist.item){
			if(ss.id==_id){
				s=ss.name;  break;
			}
		}
		List.Add(s);
		ListG.Add(G);
	}


}
