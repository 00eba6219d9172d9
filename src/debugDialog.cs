using UnityEngine;
using UnityEngine.UI;

public class debugDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the game-over prompt by calling no() on the gameoverbtn of the object named GameOver,
	/// then destroys this dialog.
	/// </summary>
	public void closebtn()
	{
		// GameOverを探し、中のgameoverbtnに処理を依頼する
		gameoverbtn _gameoverbtn = GameObject.Find ("GameOver").GetComponent<gameoverbtn> ();
		_gameoverbtn.no ();

		//自分を消去
		Destroy (this.gameObject);
	}
}
