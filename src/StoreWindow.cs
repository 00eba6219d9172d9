/*
 * Fills a four-slot store screen and applies purchases. OnEnable writes Japanese or English titles
 * and descriptions, and for each slot whose saved flag is true it swaps the buy button for the
 * bought button. Slots 0 and 1 are the two bag upgrades, slot 2 goes with the Store_Douga flag and
 * slot 3 with the drone. Each Buy method first shows the error dialog when there is no network
 * reachability, then applies its effect, updates the buttons and saves the flag. setErrorDialog
 * fills the shared dialog for codes 1 to 3, and CloseDialog hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreWindow : MonoBehaviour {

	public GameObject[] buyButtons;
	public GameObject[] boughtButtons;

	public Text[] titleTexts;
	public Text[] expTexts;
	public Text[] boughtTexts;

	/// <summary>
	/// Shown only on iPhone builds, though RestoreButton also accepts OSX players.
	/// </summary>
	public GameObject restoreButton;

	public GameObject[] errorDialog;

	/// <summary>
	/// Static and not read or written in this class.
	/// </summary>
	public static bool restoreflag = false;

	// Use this for initialization
	void OnEnable () {

		//リストアボタン
		if (SystemScript.language == LANGUAGE.jp) {
			restoreButton.transform.Find ("Text").GetComponent<Text> ().text = "課金情報復元";

		} else {
			restoreButton.transform.Find ("Text").GetComponent<Text> ().text = "Reload payment info";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			restoreButton.SetActive (true);
		} else {
			restoreButton.SetActive (false);
		}

		bool douga = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Douga),false);
		bool bag1 = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Bag1),false);
		bool bag2 = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Bag2),false);
		bool drone = SaveData.GetBool(KeyHelper.getKey(KEY.Store_Drone),false);

		// Requires at least four entries in boughtTexts; English text also gets zero letter
		// spacing, as do the English titles and descriptions below.
		for(int i = 0;i != 4;i++){
			if (SystemScript.language == LANGUAGE.jp) {
				boughtTexts[i].text = "購入済み";
			} else {
				boughtTexts [i].text = "Purchased";
				boughtTexts [i].GetComponent<LetterSpacing>().spacing = 0f;
			}
		}

		// A saved flag only switches a slot to the bought state; nothing here switches it back, so
		// a slot whose flag is false keeps the state the scene gave it.
		if (bag1) {
			buyButtons [0].SetActive (false);
			boughtButtons [0].SetActive (true);
		}
		if (SystemScript.language == LANGUAGE.jp) {
			titleTexts[0].text = "BAG枠+3";
			expTexts[0].text = "BAGの容量が\n+3されます。";
		} else {
			titleTexts[0].text = "add +3 bag space";
			titleTexts [0].GetComponent<LetterSpacing>().spacing = 0f;
			expTexts[0].text = "Bag is added 3 space of item type";
			expTexts [0].GetComponent<LetterSpacing>().spacing = 0f;
		}

		if (bag2) {
			buyButtons [1].SetActive (false);
			boughtButtons [1].SetActive (true);
		}
		if (SystemScript.language == LANGUAGE.jp) {
			titleTexts[1].text = "BAG枠+3";
			expTexts[1].text = "BAGの容量が\n+3されます。";
		} else {
			titleTexts[1].text = "add +3 bag space";
			titleTexts [1].GetComponent<LetterSpacing>().spacing = 0f;
			expTexts[1].text = "Bag is added 3 space of item type";
			expTexts [1].GetComponent<LetterSpacing>().spacing = 0f;
		}

		if (douga) {
			buyButtons [2].SetActive (false);
			boughtButtons [2].SetActive (true);
		}
		if (SystemScript.language == LANGUAGE.jp) {
			titleTexts[2].text = "広告を消す";
			expTexts[2].text = "アプリ内の広告が\n消えます。";
		} else {
			titleTexts[2].text = "Turn off the advt";
			titleTexts [2].GetComponent<LetterSpacing>().spacing = 0f;
			expTexts[2].text = "The advt will disappear in the app.";
			expTexts [2].GetComponent<LetterSpacing>().spacing = 0f;
		}

		if (drone) {
			buyButtons [3].SetActive (false);
			boughtButtons [3].SetActive (true);
		}
		if (SystemScript.language == LANGUAGE.jp) {
			titleTexts[3].text = "ドローン";
			expTexts[3].text = "アイテムを倉庫に\n送ります";
		} else {
			titleTexts[3].text = "Drone";
			titleTexts [3].GetComponent<LetterSpacing>().spacing = 0f;
			expTexts[3].text = "It sends the item to the CHEST";
			expTexts [3].GetComponent<LetterSpacing>().spacing = 0f;
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	//===============================================
	//購入処理
	public void BuyBagPlus1(){

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(1);
            return;
        }

        Debug.Log("BAG枠＋３ v1");
		// Either bag purchase raises the limit from 6 to 9, and any other value becomes 12; buying
		// both from 6 gives 9 and then 12.
		if(mainstatus.MAXInventory == 6){
			mainstatus.MAXInventory = 9;
		}else{
			mainstatus.MAXInventory = 12;
		}
		buyButtons[0].SetActive (false);
		boughtButtons[0].SetActive (true);
		// In the characterset scene the souko component is refreshed, elsewhere the character's
		// Inventory, so the new limit shows at once.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "characterset") {
			GameObject.Find ("souko").GetComponent<souko> ().set ();
		} else {
			GameObject.Find ("character").GetComponent<Inventory> ().updateitem ();
		}

		SaveData.SetBool (KeyHelper.getKey(KEY.Store_Bag1),true);
		// The new limit is saved along with the flag so it is kept across restarts.
		SaveData.SetInt (KeyHelper.getKey(KEY.Maxinventory),mainstatus.MAXInventory);
		SaveData.Save ();
	}

	public void BuyBagPlus2(){

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(1);
            return;
        }

        Debug.Log("BAG枠＋３ v2");
		if(mainstatus.MAXInventory == 6){
			mainstatus.MAXInventory = 9;
		}else{
			mainstatus.MAXInventory = 12;
		}
		buyButtons[1].SetActive (false);
		boughtButtons[1].SetActive (true);

		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "characterset") {
			GameObject.Find ("souko").GetComponent<souko> ().set ();
		} else {
			GameObject.Find ("character").GetComponent<Inventory> ().updateitem ();
		}

		SaveData.SetBool (KeyHelper.getKey(KEY.Store_Bag2),true);
		SaveData.SetInt (KeyHelper.getKey(KEY.Maxinventory),mainstatus.MAXInventory);
		SaveData.Save ();

	}

	public void BuyRemoveMovie(){

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(1);
            return;
        }

        Debug.Log("広告を消す");
		buyButtons[2].SetActive (false);
		boughtButtons[2].SetActive (true);
		SaveData.SetBool(KeyHelper.getKey(KEY.Store_Douga),true);
		SaveData.Save ();
	}

	public void BuyDrone(){

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(1);
            return;
        }

		// Acts only on item 22 while its stock is zero or below; if it is already stocked, nothing
		// changes, including the buttons and the saved flag.
		foreach (itemdata item in itemlist.item) {
			if (item.id == 22 && item.Istock <= 0) {

                int[] dronegetlist = { 1 };
				Inventory.itemupdate (item, 0, dronegetlist);
				buyButtons[3].SetActive (false);
				boughtButtons[3].SetActive (true);
				SaveData.SetBool(KeyHelper.getKey(KEY.Store_Drone),true);
				SaveData.Save ();
				break;
			}
		}

	}

	public void RestoreButton(){

        // Other platforms return silently; when online, the method only writes a log line.
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer)
        {
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(2);
            return;
        }
        Debug.Log("リストア");

    }

	/// <summary>
	/// Shows the no-network message (1) when offline and the canceled message (3) otherwise.
	/// </summary>
	public void PurchaseFailed(){

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            setErrorDialog(1);
            return;
        }
        else
        {
            setErrorDialog(3);
        }

    }

    /// <summary>
    /// errorDialog[0] is the panel, [1] holds the message Text and [2] the button Text; a code
    /// other than 1, 2 or 3 shows the panel with whatever text it held before.
    /// </summary>
    void setErrorDialog(int no){

        setSE.SE(3);
		Text text = errorDialog[1].GetComponent<Text> ();
		Text okbtntext = errorDialog[2].GetComponent<Text> ();

		if (no == 1) {
			if (SystemScript.language == LANGUAGE.jp) {
				text.text = "インターネットの接続が確認できなかったため、購入できません。";
				okbtntext.text = "はい";
			} else {
				text.text = "You can't purchase, because it lost the Internet.";
				okbtntext.text = "OK";
			}
		} else if (no == 2) {
			if (SystemScript.language == LANGUAGE.jp) {
				text.text = "インターネットの接続が確認できなかったため、復元できません。";
				okbtntext.text = "はい";
			} else {
				text.text = "You can't restore, because it lost the Internet.";
				okbtntext.text = "OK";
			}
		} else if (no == 3) {
			if (SystemScript.language == LANGUAGE.jp) {
				text.text = "購入がキャンセルされました。";
				okbtntext.text = "はい";
			} else {
				text.text = "Your order has been canceled.";
				okbtntext.text = "OK";
			}
		}
		errorDialog [0].SetActive (true);

	}

	/// <summary>
	/// Hides only the panel; the texts stay until the next setErrorDialog call.
	/// </summary>
	public void CloseDialog(){
		setSE.SE (2);
		errorDialog [0].SetActive (false);
	}

}
