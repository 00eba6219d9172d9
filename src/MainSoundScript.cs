/*
 * Keeps one background-music player alive across scenes and carries out commands posted to the
 * static no field, which Update consumes once per frame. Code 99 stops playback, and 91 and 92
 * mute and restore the BGM volume setting. Any other value indexes audioClip. fadeflag switches
 * the volume from following the setting to shrinking each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSoundScript : MonoBehaviour {
	public AudioClip[] audioClip; 
	public static int no=-1;

	static MainSoundScript _instance;
	private static MainSoundScript instance {
		get {
			return _instance ?? (_instance = FindObjectOfType<MainSoundScript> ());
		}
	}

	AudioSource audioSource;
	public static bool fadeflag;

	// Use this for initialization
	void Start () {
		fadeflag = false;
		audioSource = gameObject.GetComponent<AudioSource>();

		// Copies created by later scene loads destroy themselves, so only the first instance
		// persists.
		if(this!=instance){
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy() {
		if(this == instance){
			_instance = null;
		}
	}
	
	int nowNo = -1;
	float getvol;

	void Update () {
		if (no != -1) {
			if (no == 99) {
				audioSource.clip = null;
				audioSource.Stop ();
				nowNo = -1;
			} else if (no == 91) {
				getvol = SystemScript.bgmVolume;
				SystemScript.bgmVolume = 0;
			} else if (no == 92) {
				SystemScript.bgmVolume = getvol;
			} else {
				// Asking for the track that is already playing does not restart it.
				if (nowNo != no) {
					audioSource.clip = audioClip [no];
					audioSource.Play ();			//ループ再生
					audioSource.volume = 1f;		//フェードの値リセット
				}
				nowNo = no;
			}
			no = -1;
		}

		//フェードイン、フェードアウト処理
		if(fadeflag){
			float vol = audioSource.volume;
			// The fade step is a fixed fraction of the setting per frame, not per second, so fade
			// length depends on frame rate.
			vol -= (SystemScript.bgmVolume)/1000;
			if(vol<=0){
				vol=0f;
			}
			audioSource.volume = vol;
		}else{
			audioSource.volume = (SystemScript.bgmVolume)/10;
		}
	}

	public static void setMusic (int _no) {
		no = _no;
	}
}
