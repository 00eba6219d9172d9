/*
 * Links the game-over screen to a rewarded-video component that it finds by object name: it asks
 * that component to play, then reacts to the status values it receives. On the first Update it
 * registers its own GameObject as the receiver of status callbacks. PushAdsense then looks up the
 * same component and starts playback. A fully watched video lets the player continue through
 * gameoverbtn, a playback error shows a dialog under the GameOver object, and on iPhone the music
 * and sound effects are switched around playback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MovieReward : MonoBehaviour {

	// シーン遷移の状態.
	private enum SCENE_STATE { MAIN, QUIT_WAIT, QUIT, END }
	private SCENE_STATE sceneState;

	//2重初期化防止.
	private bool initialized;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Registration runs on the first Update only. The utility object is looked up by name, so
		// it must be in the scene by that frame.
		if (!initialized)
		{
			initialized	= true;

			// 動画リワードの通知先を設定.
			GameObject util = GameObject.Find("AdfurikunMovieRewardUtility");
			AdfurikunMovieRewardUtility ads2 = util.GetComponent<AdfurikunMovieRewardUtility>();
			ads2.setMovieRewardSrcObject(this.gameObject);
		}

		// The state moves at most one step per frame: QUIT_WAIT becomes QUIT, and QUIT becomes END
		// on the next frame. MAIN and END stay unchanged.
		switch(sceneState) 
		{
		case SCENE_STATE.QUIT_WAIT: 
			this.sceneState = SCENE_STATE.QUIT; 
			break;
		case SCENE_STATE.QUIT: 
			this.sceneState = SCENE_STATE.END; 
			break;
		};
	}


	public void PushAdsense()
	{
		GameObject util = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility ads2 = util.GetComponent<AdfurikunMovieRewardUtility>();
		ads2.playMovieReward();
	}


	private void MovieRewardCallback(ArrayList vars)
	{
		// vars must hold the status as a boxed int at index 0 and two strings at indexes 1 and 2.
		// Any other types make these casts throw.
		int status = (int)vars[0];
		string json_rewards = (string)vars[1];
		string json_options = (string)vars[2];

		switch((AdfurikunMovieRewardUtility.ADF_MovieStatus)status) 
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_FINISH: //準備OK.
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:      //この後動画がスタートする.
			if(Application.platform == RuntimePlatform.IPhonePlayer)//iOSのみ動画再生前に音を切り替える
			{
				//BGM切り替え.
				MainSoundScript.setMusic (91);
				setSE.SE (91);
			}
			break;

		// Only a fully watched video calls setContinue on the gameoverbtn component of this same
		// GameObject.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PLAY_FINISH://動画を最後まで見た.
			playMusic ();

			GetComponent<gameoverbtn>().setContinue();
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ERROR:      //再生エラー.

			playMusic ();

			//エラー用 ダイアログ表示
			GameObject gOver = GameObject.Find ("GameOver");
			if(gOver)
			{
				GameObject dialog = Instantiate(Resources.Load("prefab/DebugDialog"), new Vector2(0,0), Quaternion.identity) as GameObject;
				if(dialog){
					dialog.transform.SetParent(gOver.transform, false);
					dialog.transform.Find("Text").GetComponent<Text>().text = "再生失敗しました。";
				}

				GetComponent<gameoverbtn>().setDialog();
			}
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NO_LOAD:    //動画が読み込まれてなかった.
			break;
		// Every status not named above shows the playback-limit dialog. NO_LOAD and PREPARE_FINISH
		// are named and do nothing.
		default:
			//エラー用 ダイアログ表示
			GameObject gOver2 = GameObject.Find ("GameOver");
			if(gOver2)
			{
				GameObject dialog = Instantiate(Resources.Load("prefab/DebugDialog"), new Vector2(0,0), Quaternion.identity) as GameObject;
				if(dialog){
					dialog.transform.SetParent(gOver2.transform, false);
					dialog.transform.Find("Text").GetComponent<Text>().text = "動画再生の上限が超えたため、再生できません。";
				}

				GetComponent<gameoverbtn>().setDialog();
			}

			break;
		}
	}

	//音を入れる
	private void playMusic(){
		// 動画終了後の音楽に切り替える
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MainSoundScript.setMusic (92);
			setSE.SE (92);
		}
	}

}
