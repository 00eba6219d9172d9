/*
 * Scrolls the camera horizontally after the character and shifts two parallax layers as it moves,
 * keeping the camera between the start and end markers. Outside the main scene, Start restores the
 * camera and both layers from save data; setDisplay then places the markers and picks the
 * background art from the scene name. Update moves the camera in fixed steps each frame. The
 * facing comes from the character in normal mode or mode 7, and from the buggy in 跨ぎ mode. On quit
 * the three positions are saved, unless movemode is 5, for the next Start to restore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cameramove : MonoBehaviour {
	/// <summary>
	/// Object followed on x; the camera aims 0.2 units past it on the facing side.
	/// </summary>
	public GameObject chara;
	/// <summary>
	/// start and end bound the camera's x; setDisplay repositions them per scene.
	/// </summary>
	public GameObject start;
	public GameObject end;
	/// <summary>
	/// front moves opposite the camera and back moves with it, each at 0.4 of speed.
	/// </summary>
	public GameObject front;
	public GameObject back;
	/// <summary>
	/// Camera step in world units per frame, not per second.
	/// </summary>
	public float speed=0.2f;
	GameObject buggy;

	public GameObject background;
	public GameObject backgroundEarth;
	public GameObject hotParticle;
	public GameObject snowParticle;
	public GameObject snowstormParticle;

	void Awake () {
		// Found by name in Awake, so it is set before Update reads its facing.
		buggy = GameObject.Find ("buggy");
	}
	// Use this for initialization
	void Start () {
		// The main scene keeps its placed camera; other scenes restore saved positions, and the
		// camera defaults to (9, 0).
		if(SceneManager.GetActiveScene().name!="main"){
            Vector2 Initcamera = SaveData.GetVector2(KeyHelper.getKey(KEY.initCamera), new Vector2(9, 0));
            // z is forced to -10 because the saved positions keep only x and y.
            transform.position = new Vector3(Initcamera.x, Initcamera.y, -10);
			
            Vector2 back_pos = back.transform.position;
            Vector2 Initback = SaveData.GetVector2(KeyHelper.getKey(KEY.initBack));
            // A saved position of exactly (0, 0) counts as unsaved, so the layer's scene position
            // is stored and used instead. front below follows the same rule.
            if (Initback.x == 0 && Initback.y == 0) {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), back_pos);
                SaveData.Save();
                Initback = back_pos;
            }
			back.transform.position = Initback;

			Vector2 front_pos= front.transform.position;
            Vector2 Initfront = SaveData.GetVector2(KeyHelper.getKey(KEY.initFront));
            if (Initfront.x == 0 && Initfront.y == 0) {
                SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), front_pos);
                SaveData.Save();
                Initfront = front_pos;
            }
			front.transform.position = Initfront;
		}
		// Runs in every scene, including main, after any restore.
		setDisplay ();
	}
	
	// Update is called once per frame
	void Update () {
		// The target is chara x plus 0.2 when muki is 右 and minus 0.2 otherwise. Each branch then
		// tries a leftward step and a rightward step toward it.
		if (move.movemode == (int)MOVEMODE.通常 || move.movemode == 7) {
			if (chara.GetComponent<move> ().muki == "右") {
				// The bound is tested before the step, so the camera can end up to one step past
				// start; the end check works the same way.
				if (start.transform.position.x <= transform.position.x) {
					if (transform.position.x > chara.transform.position.x + 0.2f) {
						// With speed 0.2, chara at 5 and the camera at 5.3, the camera moves to
						// 5.1, front gains 0.08 and back loses 0.08.
						transform.position -= new Vector3 (speed, 0, 0);
						front.transform.position += new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position -= new Vector3 (speed * 0.4f, 0, 0);

						// An overshoot is pulled back by a fixed 0.1 and the layers by half their
						// step; in the example, 5.1 becomes 5.2, exactly on target.
						if (transform.position.x < chara.transform.position.x + 0.2f) {
							transform.position += new Vector3 (0.1f, 0, 0);
							front.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position += new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
				// Runs after the leftward step in the same frame and reads the corrected position,
				// so it only moves a camera still short of the target.
				if (end.transform.position.x >= transform.position.x) {
					if (transform.position.x < chara.transform.position.x + 0.2f) {
						transform.position += new Vector3 (speed, 0, 0);
						front.transform.position -= new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position += new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x > chara.transform.position.x + 0.2f) {
							transform.position -= new Vector3 (0.1f, 0, 0);
							front.transform.position += new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
			} else {
				// Any facing other than 右 aims at chara x minus 0.2; the steps and layer offsets
				// match the branch above.
				if (start.transform.position.x <= transform.position.x) {
					if (transform.position.x > chara.transform.position.x - 0.2f) {
						transform.position -= new Vector3 (speed, 0, 0);				
						front.transform.position += new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position -= new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x < chara.transform.position.x - 0.2f) {
							transform.position += new Vector3 (0.1f, 0, 0);
							front.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position += new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
				if (end.transform.position.x >= transform.position.x) {
					if (transform.position.x < chara.transform.position.x - 0.2f) {
						transform.position += new Vector3 (speed, 0, 0);
						front.transform.position -= new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position += new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x > chara.transform.position.x - 0.2f) {
							transform.position -= new Vector3 (0.1f, 0, 0);
							front.transform.position += new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
			}
		}

		// Repeats the logic above with the facing taken from the buggy; chara stays the target.
		if (move.movemode == (int)MOVEMODE.跨ぎ) {
			if (buggy.GetComponent<buggy> ().muki == "右") {
				if (start.transform.position.x <= transform.position.x) {
					if (transform.position.x > chara.transform.position.x + 0.2f) {
						transform.position -= new Vector3 (speed, 0, 0);
						front.transform.position += new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position -= new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x < chara.transform.position.x + 0.2f) {
							transform.position += new Vector3 (0.1f, 0, 0);
							front.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position += new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
				if (end.transform.position.x >= transform.position.x) {
					if (transform.position.x < chara.transform.position.x + 0.2f) {
						transform.position += new Vector3 (speed, 0, 0);
						front.transform.position -= new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position += new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x > chara.transform.position.x + 0.2f) {
							transform.position -= new Vector3 (0.1f, 0, 0);
							front.transform.position += new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
			} else {
				if (start.transform.position.x <= transform.position.x) {
					if (transform.position.x > chara.transform.position.x - 0.2f) {
						transform.position -= new Vector3 (speed, 0, 0);				
						front.transform.position += new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position -= new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x < chara.transform.position.x - 0.2f) {
							transform.position += new Vector3 (0.1f, 0, 0);
							front.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position += new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
				if (end.transform.position.x >= transform.position.x) {
					if (transform.position.x < chara.transform.position.x - 0.2f) {
						transform.position += new Vector3 (speed, 0, 0);
						front.transform.position -= new Vector3 (speed * 0.4f, 0, 0);
						back.transform.position += new Vector3 (speed * 0.4f, 0, 0);

						if (transform.position.x > chara.transform.position.x - 0.2f) {
							transform.position -= new Vector3 (0.1f, 0, 0);
							front.transform.position += new Vector3 (speed * 0.2f, 0, 0);
							back.transform.position -= new Vector3 (speed * 0.2f, 0, 0);
						}
					}
				}
			}
		}

	}

	void OnApplicationQuit(){
		// Positions are saved only when movemode is not 5. The camera position is stored as a
		// Vector2, dropping z, which Start sets back to -10.
		if (move.movemode != 5) {
            SaveData.SetVector2(KeyHelper.getKey(KEY.initCamera), transform.position);
            SaveData.SetVector2(KeyHelper.getKey(KEY.initBack), (Vector2)back.transform.position);
			SaveData.SetVector2(KeyHelper.getKey(KEY.initFront), (Vector2)front.transform.position);
			SaveData.Save ();
		}
	}

	/// <summary>
	/// Maps the scene name to a camera x range and a background mode.
	/// </summary>
	void setDisplay(){
		string scenename = SceneManager.GetActiveScene ().name;
		Sprite background_sprite = background.GetComponent<SpriteRenderer> ().sprite;
		Sprite backgroundEarth_sprite = backgroundEarth.GetComponent<SpriteRenderer> ().sprite;

		// Each known scene sets start and end at y 0 and calls setBackground. An unlisted name,
		// main included, leaves the markers where the scene placed them and the background
		// unchanged.
		if (scenename == "main2") {
			start.transform.position = new Vector2 (-14.3f, 0);
			end.transform.position = new Vector2 (19.2f, 0);
			setBackground (1);
		}else if (scenename == "main_a1") {
			start.transform.position = new Vector2 (0.42f, 0);
			end.transform.position = new Vector2 (36.7f, 0);
			setBackground (1);
		}else if (scenename == "main_a2") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (35f, 0);
			setBackground (1);
		}else if (scenename == "main_a3") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (36.81f, 0);
			setBackground (1);
		}else if (scenename == "main_a4") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (36.81f, 0);
			setBackground (1);
		}else if (scenename == "main_a5") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (36.81f, 0);
			setBackground (1);
		}else if (scenename == "main_a6") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (36.81f, 0);
			setBackground (1);
		}else if (scenename == "main_a7") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (35f, 0);
			setBackground (2);
		}else if (scenename == "main_a8") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (35f, 0);
			setBackground (3);
		}else if (scenename == "main_a9") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (45.48f, 0);
			setBackground (3);
		}else if (scenename == "main_a_cave") {
			start.transform.position = new Vector2 (-0.17f, 0);
			end.transform.position = new Vector2 (37.55f, 0);
			setBackground (5);
		}else if (scenename == "main_b1") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (43.43f, 0);			
			setBackground (1);
		}else if (scenename == "main_b2") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (62.21f, 0);
			setBackground (1);
		}else if (scenename == "main_b3") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (37.02f, 0);
			setBackground (1);
		}else if (scenename == "main_b4") {
			start.transform.position = new Vector2 (1f, 0);
			end.transform.position = new Vector2 (53.81f, 0);
			setBackground (4);
		}else if (scenename == "main_b5") {
			start.transform.position = new Vector2 (-0.72f, 0);
			end.transform.position = new Vector2 (37.64f, 0);
			setBackground (4);
		}else if (scenename == "main_b6") {
			start.transform.position = new Vector2 (-3.54f, 0);
			end.transform.position = new Vector2 (36.98f, 0);
			setBackground (1);
		}else if (scenename == "main_b7") {
			start.transform.position = new Vector2 (0.69f, 0);
			end.transform.position = new Vector2 (35.5f, 0);
			setBackground (1);
		}else if (scenename == "main_c1") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_c2") {
			start.transform.position = new Vector2 (-7.95f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_c3") {
			start.transform.position = new Vector2 (-24.04f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_c4") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_c5") {
			start.transform.position = new Vector2 (-1.13f, 0);
			end.transform.position = new Vector2 (37.17f, 0);
			setBackground (4);
		}else if (scenename == "main_c6") {
			start.transform.position = new Vector2 (-1.68f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (4);
		}else if (scenename == "main_d1") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (2);
		}else if (scenename == "main_d2") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (2);
		}else if (scenename == "main_d3") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (2);
		}else if (scenename == "main_d4") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (2);
		}else if (scenename == "main_d5") {
			start.transform.position = new Vector2 (-16.71f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_d6") {
			start.transform.position = new Vector2 (-34.04f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_d7") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_d8") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (1);
		}else if (scenename == "main_d9") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (3);
		}else if (scenename == "main_d10") {
			start.transform.position = new Vector2 (-1.92f, 0);
			end.transform.position = new Vector2 (37.38f, 0);
			setBackground (3);
		}else if (scenename == "main_d_cave") {
			start.transform.position = new Vector2 (-0.17f, 0);
			end.transform.position = new Vector2 (29.69f, 0);
			setBackground (5);
		}
	}

	void setBackground(int mode){
		// Starts from the current sprites, so a mode outside 1 to 5 writes them back unchanged.
		Sprite background_sprite = background.GetComponent<SpriteRenderer> ().sprite;
		Sprite backgroundEarth_sprite = backgroundEarth.GetComponent<SpriteRenderer> ().sprite;

		if (mode == 1) {
			background_sprite = Resources.Load<Sprite> ("Background/blue_background");
			backgroundEarth_sprite = Resources.Load<Sprite> ("Background/blue_background_earth");
		}else if (mode == 2 || mode == 3) {
			background_sprite = Resources.Load<Sprite> ("Background/snow_background");
			backgroundEarth_sprite = Resources.Load<Sprite> ("Background/snow_background_earth");

			if (mode == 2) {
				// Particle objects are only switched on; nothing in this class turns them off.
				snowParticle.SetActive (true);
			} else if (mode == 3) {
				snowstormParticle.SetActive (true);
			}
		}else if (mode == 4) {
			background_sprite = Resources.Load<Sprite> ("Background/hot_background");
			backgroundEarth_sprite = Resources.Load<Sprite> ("Background/hot_background_earth");
			hotParticle.SetActive (true);
		}else if (mode == 5) {
			// Mode 5 loads only the back sprite and hides backgroundEarth, which gets its own
			// current sprite back below.
			background_sprite = Resources.Load<Sprite> ("Background/cave_background");
			backgroundEarth.SetActive (false);
		}
		// Written back here because the locals only hold references; changing a local alone leaves
		// the renderer as it was.
		background.GetComponent<SpriteRenderer> ().sprite = background_sprite;
		backgroundEarth.GetComponent<SpriteRenderer> ().sprite = backgroundEarth_sprite;
	}
}
