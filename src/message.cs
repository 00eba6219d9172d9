/*
 * Drives a dialogue box that types its text out one character at a time. setMessage takes an array
 * of lines, closes open windows and starts typing the first line. Each tap in Update then shows
 * the next line, but only after the current one has finished animating. On the last tap the
 * outcome depends on openingflag and the static skey: the box either offers a two-way choice,
 * saves the story flag and resumes play, or loads the ending scene. The choice handlers fetch
 * follow-up text from MessageList and move skey on, so the next end of lines takes the post-choice
 * path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// メッセージ管理クラス
/// </summary>
[System.Serializable]
public class Message : MonoBehaviour
{

	/// <summary>
	/// An empty array means no message is running, and Update ignores taps while its length is
	/// zero.
	/// </summary>
	private string[] messages = new string[] { };
	/// <summary>
	/// Holds the index of the next line to show, not the one on screen. Right after setMessage it
	/// is 1.
	/// </summary>
	private int messageIndex;//メッセージの現在のインデックス番号

	/// <summary>
	/// Static, so it is shared by every instance. It is set false whenever a run of lines ends or
	/// endMessage is called.
	/// </summary>
	public static bool eventwait = true;//Playerのイベント制御に必要
	/// <summary>
	/// True while setText is typing. Update accepts no taps until it clears, so only one typing
	/// coroutine starts through the tap path.
	/// </summary>
	private bool messageAnimating;//メッセージ表示アニメーション中か
	/// <summary>
	/// Stays true only when Start finds no messageObi. True selects the opening path, with
	/// background and name shown and no story-key handling.
	/// </summary>
	private bool openingflag = true;//オープニングメッセージかどうか
	private bool endingflag = false;//エンディングのメッセージか
	/// <summary>
	/// Set to 1 for return, 2 for escape or 3 for remain by the choice handlers, and saved under
	/// KEY.endingKind before the ending scene loads.
	/// </summary>
	private int endingKind = 1;
	/// <summary>
	/// Keeps the running typing coroutine so that endMessage can stop it partway through a line.
	/// </summary>
	private IEnumerator coroutineSetText;//Coroutineを停止する際に必要

	/// オブジェクト
	public GameObject textObject;//メッセージオブジェクト
	public GameObject messageBackObject;//メッセージ背景
	public GameObject nameObject;//名前
	public GameObject endObject;//メッセージ完了マーク
	public GameObject messageObi;//メッセージ帯
	public GameObject faceGra;
	
	//選択肢関係
	public GameObject selectWindow;//選択肢ウィンドウ
	
	public Text select1Btn;//選択肢
	public Text select2Btn;//選択肢

	//シーンの選択肢メッセージを選んだかどうか
	public static bool selectflag = false;

	//メッセージ番号
	public static STORYKEY skey;

	//ウィンドウ系
	public GameObject window_menu;
	public GameObject window_tutorial;
	public GameObject window_map;
	public GameObject window_tanmatu;
	public GameObject window_warpdialog;
	public GameObject window_buggyalert;
	public GameObject window_drone;
	public GameObject window_tanmatuSelf;
	public GameObject window_reward;

	private static System.Action am;

	/// <summary>
	/// スタート関数（初期化）
	/// </summary>
	void Start()
	{
		// Scenes that assign messageObi use the story path, with story keys, choices and the
		// frameOut animation.
		if (messageObi)
		{
			openingflag = false;
		}
	}

	/// <summary>
	/// メッセージをセットし、表示する
	/// </summary>
	/// <param name="mes">テキスト内容</param>
	/// <param name="name">名前</param>
	public void setMessage(string[] mes, string name)
	{
		if (openingflag)
		{//オープニングメッセージなら背景表示をつける
			messageBackObject.SetActive(true);
			if (nameObject)
			{
				nameObject.SetActive(true);
				nameObject.GetComponent<Text>().text = name;
			}
		} else {
						//いくつかのウィンドウを閉じる
						if (window_menu.activeSelf) {
								// The story path first closes any window that is active, each
								// through its own close method where one exists, so that the
								// message is not drawn behind them.
								this.GetComponent<itembtn>().GameOverClose ();
						}
						if (window_tutorial.activeSelf) {
								window_tutorial.SetActive (false);
						}
						if (window_map.activeSelf) {
								GameObject.Find ("CanvasMAP").GetComponent<mapui> ().close3 ();
						}
						if (window_tanmatu.activeSelf) {
								GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().GameOverClose ();
						}
						if (window_warpdialog.activeSelf) {
								window_warpdialog.GetComponent<warpCanvas> ().GameOverClose ();
						}
						if (window_buggyalert.activeSelf) {
								window_buggyalert.SetActive (false);
						}
						if (window_drone.activeSelf) {
								window_drone.GetComponent<itemdrone> ().closebtn ();
						}
						if (window_tanmatuSelf.activeSelf) {
								GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ().GameOverSelfClose ();
						}
						if (window_reward.activeSelf) {
								window_reward.SetActive (false);
						}
			
						//兵器一覧ボタンを閉じる
						GameObject.Find ("weapontab").GetComponent<weapontab>().tabclose ();
		}

		// Reading index 0 and moving the index to 1 in one step means mes must hold at least one
		// line. An empty array throws here.
		faceGra.SetActive(true);

		textObject.SetActive(true);
		messages = mes;
		messageIndex = 0;
		string textString = messages[messageIndex++];
		coroutineSetText = setText(textString);
		StartCoroutine(coroutineSetText);//メッセージ表示開始
	}

	/// <summary>
	/// 選択肢セットして表示する
	/// </summary>
	/// <param name="select1">選択肢１</param>
	/// <param name="select2">選択肢２</param>
	public void setSelect(string select1,string select2)
	{
		select1Btn.GetComponent<Text>().text = select1;
		select2Btn.GetComponent<Text>().text = select2;
		// Only the labels are set here; the caller must still activate selectWindow.
		selectflag = true;
	}

	//選択肢ボタンを押した時の動作
	//条件判定はYes No

	/// <summary>
	/// 選択肢ボタン１を押した時の動作
	/// </summary>
	public void select1BtnTap()
	{
		// Both choice handlers clear selectflag before calling setMessage. This lets the last tap
		// of the follow-up text close the box instead of offering the choice again.
		selectWindow.SetActive(false);//選択肢ウィンドウを消す
		endObject.SetActive(false);

		selectflag = false;
		//伊太が運ばれてきた後のイベントなら
		if(skey == STORYKEY.secondItai)
		{
			endingflag = true;
			//逃げるを選ぶ
			endingKind = 2;
			// The new key makes Update call SetStory.setMessage after text 5 finishes. endingflag
			// then sends play to the ending scene.
			skey = STORYKEY.secondItaiSelect;

			string[] mes = this.GetComponent<MessageList>().getMessageList(5);
			setMessage(mes,null);
		//地図作成が完了したイベントなら
		}else if(skey == STORYKEY.mapComp)
		{
			endingflag = true;
			//宇宙船に帰る
			endingKind = 1;	
			// Same steps as the escape choice, with endingKind 1 and text 8.
			skey = STORYKEY.mapcompSelect;
			
			string[] mes = this.GetComponent<MessageList>().getMessageList(8);
			setMessage(mes,null);
		}

	}
	
	/// <summary>
	/// 選択肢ボタン２を押した時の動作
	/// </summary>
	public void select2BtnTap()
	{
		selectWindow.SetActive(false);//選択肢ウィンドウを消す
		endObject.SetActive(false);

		selectflag = false;
		//伊太が運ばれてきた後のイベントなら
		if(skey == STORYKEY.secondItai)
		{
			//調査意志を続ける
			skey = STORYKEY.secondItaiSelect;
			
			string[] mes = this.GetComponent<MessageList>().getMessageList(6);
			setMessage(mes,null);
		//地図作成が完了したイベントなら
		}else if(skey == STORYKEY.mapComp)
		{
			endingflag = true;
			//宇宙船に帰らない
			endingKind = 3;
			// Remaining also ends the game, but endingKind 3 is saved instead of 1.
			skey = STORYKEY.mapcompSelect;
			
			string[] mes = this.GetComponent<MessageList>().getMessageList(9);
			setMessage(mes,null);
		}


	}

	/// <summary>
	/// Update関数（更新）
	/// </summary>
	void Update()
	{
		//掛け合いなどのメッセージ内でタップした時
		if (Input.GetMouseButtonUp(0) && !messageAnimating 
		    && messages.Length > 0)
		{
			//一番最後のメッセージでない場合
			if (messages.Length > messageIndex)
			{
				// Shows the next line and hides the end mark until setText shows it again at the
				// end of typing.
				string textString = messages[messageIndex++];
				coroutineSetText = setText(textString);
				StartCoroutine(coroutineSetText);
				endObject.SetActive(false);
			//一番最後のメッセージ時
			} else {
				//決められたストーリーメッセージ用
				//伊太受け取りイベント用+地図完成
				if (!openingflag)
				{
					// Resets the run first, so every branch below starts from an idle box.
					messageIndex = 0;
					eventwait = false;
					messages = new string[]{};
					//選択肢表示時は選択肢ボタンを表示
					if(!selectflag)
					{
						textObject.SetActive(false);
						faceGra.SetActive(false);
						endObject.SetActive(false);
						messageObi.GetComponent<Animator>().SetTrigger("frameOut");

						//選択肢背選択した後のストーリーは分岐している
						if(skey == STORYKEY.secondItaiSelect || skey == STORYKEY.mapcompSelect)
						{
							// After a choice, SetStory continues the story branch before the
							// ending or resume logic below runs.
							this.GetComponent<SetStory>().setMessage();
						}

						//エンディングシーンに流すのかどうか
						if(!endingflag)
						{
							//バグり対処
							GameObject buggy = GameObject.Find("buggy");
							// Restores movement: when move.movemode is MOVEMODE.跨ぎ, the buggy
							// object's mode is set to 2. Any mode other than MOVEMODE.停止 is reset
							// to MOVEMODE.通常.
							if (move.movemode == (int)MOVEMODE.跨ぎ){
								buggy.GetComponent<buggy>().mode = 2;
							}else if(move.movemode != (int)MOVEMODE.停止){
								move.movemode = (int)MOVEMODE.通常;
							}

							// Execute
							Invoke("setTutorial",0.3f);

							//チュートリアル表示
							if(skey == STORYKEY.firstItai){
								// Only these six story keys clear a goal in the tanmatu window,
								// each with its own goal number: 13, 14, 21, 22, 23 or 24.
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(13);
							}else if(skey == STORYKEY.secondItaiSelect){
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(14);
							}else if(skey == STORYKEY.firstIsekiArea) {
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(21);
							}else if(skey == STORYKEY.firstNoppoDamage) {
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(22);
							}else if(skey == STORYKEY.itaiGiveNoppo) {
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(23);
							}else if(skey == STORYKEY.firstLookBuggy) {
								tanmatu tan = GameObject.Find("tanmatuWindow").GetComponent<tanmatu>();
								tan.setGoalClearedList(24);
							}


						}else{

							//終わったらフラグtrue
							SaveData.SetBool(StoryKeyHelper.getKey(skey) ,true);

							//エンディング用番号保存
							SaveData.SetInt(KeyHelper.getKey(KEY.endingKind) ,endingKind);

							// The story flag and endingKind are both written before the fade
							// starts, so they are stored before the scene changes.
							SaveData.Save();

							Fade fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
							if (move.movemode == (int)MOVEMODE.跨ぎ){
								GameObject buggy = GameObject.Find("buggy");
								if(buggy){
									buggy.GetComponent<buggy>().mode = (int)BUGGYMODE.居ない;
								}
							}else{
								// The screen-transition mode is set during the fade unless the
								// player is in MOVEMODE.跨ぎ, in which case the buggy is marked
								// absent instead.
								move.movemode = (int)MOVEMODE.画面遷移;
							}
							// The scene load runs in the fade's completion callback, after the 0.1
							// fade.
							fade.FadeIn(0.1f,() => {
								//エンディングに飛ばす
								SceneManager.LoadScene("ending");
							});
						}
					}else if(skey == STORYKEY.secondItai){//伊太が運ばれてきた後のイベント選択肢
						// The first label belongs to select1BtnTap and the second to
						// select2BtnTap, so the order here decides which ending each button leads
						// to.
						if(SystemScript.language == LANGUAGE.jp){
							setSelect("逃げる","調査を続ける");
						}else{
							setSelect("Escape","Continue");
						}

						selectWindow.SetActive (true);
					}else if(skey == STORYKEY.mapComp){//地図完成イベント選択肢
						if(SystemScript.language == LANGUAGE.jp){
							setSelect("帰る", "帰らない");
						}else{
							setSelect("Return", "Remain");
						}

						selectWindow.SetActive (true);
					}
					//終わったらフラグtrue
					SaveData.SetBool(StoryKeyHelper.getKey(skey) ,true);
					// Runs after every branch above. When a choice window has just opened, skey is
					// still the pre-choice key, and that key is marked done here.
					SaveData.Save();

				//宇宙船着陸点調査の掛け合いメッセージ用
				} else {
					// Opening path: hides the background and name that setMessage showed. No story
					// flag is saved and no frameOut is triggered.
					if (messageBackObject)
					{
						messageBackObject.SetActive(false);
					}
					if (nameObject)
					{
						nameObject.SetActive(false);
					}
					textObject.SetActive(false);
					faceGra.SetActive(false);
					endObject.SetActive(false);
					messageIndex = 0;
					eventwait = false;
					messages = new string[]{};
				}
			}
		}
	}

	/// <summary>
	/// メッセージを終了する
	/// </summary>
	public void endMessage()
	{
		// Stops typing partway through a line and clears the same state as the last tap does. It
		// also always triggers frameOut, unlike the opening path in Update.
		StopCoroutine(coroutineSetText);
		messageIndex = 0;
		eventwait = false;
		messages = new string[]{};
		textObject.SetActive(false);
		faceGra.SetActive(false);
		endObject.SetActive(false);
		messageObi.GetComponent<Animator>().SetTrigger("frameOut");
	}

		/// <summary>
		/// テキストをセットする（アニメーション表示）
		/// </summary>
		/// <returns>なし</returns>
		/// <param name="text">表示するテキスト</param>
	IEnumerator setText(string text)
	{
		messageAnimating = true;
		// i runs up to and including text.Length, so the last step shows the whole text. For "Hi"
		// the steps show "", "H" and "Hi".
		for (int i = 0; i <= text.Length; ++i)
		{
			if(SystemScript.language == LANGUAGE.jp){//日本語は全文字で効果音
				setSE.SE (28);
			}else{//英語は２文字ごとに効果音
				// English plays the sound only on even i. For "Hi" that means i = 0 and 2, two
				// sounds against three in Japanese.
				if (i%2==0) {
					setSE.SE (28);
				}
			}
			textObject.GetComponent<Text>().text = text.Substring(0, i);
			// The end mark appears and taps are allowed again before the final wait, so a tap
			// right after the last character is accepted.
			if (i == text.Length)
			{
				endObject.SetActive(true);
				messageAnimating = false;
			}
			if(SystemScript.language == LANGUAGE.jp){//日本語は遅く表示
				// Per-step delay: 10 characters take 11 steps, which is 0.55 s in Japanese and
				// 0.22 s in English.
				yield return new WaitForSeconds(0.05f);
			}else{
				yield return new WaitForSeconds(0.02f);
			}
		}
	}

	//チュートリアル画面を自動で表示する関数
	private void setTutorial(){
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();

		//宇宙船着陸点以外のチュートリアル処理
		if(SceneManager.GetActiveScene().name == "main2"){

			if(!tutorial.checkVisible(4)){
				tutorial.setAlert(tutorial.GetComponent<TutorialList>().getTutorialList(4));
			}

		}else if(SceneManager.GetActiveScene().name == "main_d1"){

			if(!tutorial.checkVisible(0)){
				tutorial.setAlert(tutorial.GetComponent<TutorialList>().getTutorialList(0));
			}else if(!tutorial.checkVisible(1)){
				tutorial.setAlert(tutorial.GetComponent<TutorialList>().getTutorialList(1));
			}
		}



	}



}
