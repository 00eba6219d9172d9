/*
 * Plays sound effects requested through the static no field, which SE or EnemySE sets and Update
 * consumes once per frame. Codes 91 and 92 mute and restore the SE volume setting. 18 picks a
 * random pickaxe clip, 23 plays only when the source is silent, and 25 plays enemy clip enemyNo.
 * Other values index audioClip directly. Several requests in one frame overwrite each other, so
 * only the last plays.
 */
using UnityEngine;

public class setSE : MonoBehaviour {
	public AudioClip[] audioClip;
	public AudioClip[] audioClip_pickel;
	public AudioClip[] audioClip_enemy;
	public static int no = -1;
	public static int enemyNo;
	public AudioSource audioSource;
	public static bool noppoflag;

	// Use this for initialization
	void Start () {
		noppoflag = true;
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	float getvol;

	// Update is called once per frame
	void Update () {
		if (no != -1) {
			if (no == 91) {
				getvol = SystemScript.seVolume;
				SystemScript.seVolume = 0;
			}else if (no == 92) {
				SystemScript.seVolume = getvol;
			}else if(no == 18){
				// Random.Range with ints excludes the upper bound, so indices 0 to 2 are chosen.
				audioSource.PlayOneShot(audioClip_pickel[Random.Range(0,3)]);		//ピッケルSEをランダムで
			} else if (no == 23) {			//1回だけ
				if (!audioSource.isPlaying) {
					audioSource.PlayOneShot (audioClip [no]);
				}
			} else if (no == 25) {			//敵攻撃ちSE
				audioSource.PlayOneShot (audioClip_enemy [enemyNo]);
			}else{
				audioSource.PlayOneShot (audioClip [no]);
			}
			no = -1;
		}

		// noppoflag is set back to true whenever the source is silent.
		if(!audioSource.isPlaying){
			noppoflag = true;
		}

		audioSource.volume = (SystemScript.seVolume)/10;
	}

	public static void SE (int NO){
		no = NO;
	}

	/// <summary>
	/// Both fields are set together so the next Update plays enemy clip No through code 25.
	/// </summary>
	public static void EnemySE (int No) {
		no = 25;
		enemyNo = No;
	}
}
