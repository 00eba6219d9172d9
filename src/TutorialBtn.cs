/*
 * Bobs this object between height below and above its start y while keeping its x on character's.
 * Each frame it moves by speed, switches to the slower sespeed for the last half height of each
 * swing, and reverses at the end; with the defaults, a downward pass moves 0.01 until 0.05 below
 * start, then 0.005 until 0.1 below.
 */
using UnityEngine;

public class TutorialBtn : MonoBehaviour {
	public float speed = 0.01f;
	private Vector2 initPos;
	public float height = 0.1f;
	private int muki = 1;
	public GameObject character;

	public float sespeed = 0.005f;

	public TutorialBtn() {
	}

	// Use this for initialization
	void Start () {
		initPos = this.transform.position;
		muki = 1;
	}

	
	// Update is called once per frame
	void Update () {
		Vector2 pos = this.transform.position;
		if(muki == 1) {
			if(pos.y <= initPos.y - height/2) {
				pos.y -= sespeed;
			} else {
				pos.y -= speed;
			}
			
			if(pos.y <= initPos.y - height) {
				pos.y = initPos.y - height;
				muki = 2;
			}

		} else if(muki == 2) {
			if(pos.y >= initPos.y + height/2) {
				pos.y += sespeed;
			} else {
				pos.y += speed;
			}
			if(pos.y >= initPos.y + height) {
				pos.y = initPos.y + height;
				muki = 1;
			}
		}

		pos.x = character.transform.position.x;
		this.transform.position = pos;

	}
}
