/*
 * Drives an upgrade screen with two windows: an equipment window for the BATTERY and LIFE maximums
 * held in mainstatus, and a weapon window for a knife level from 1 to 5. Start sets the labels for
 * the current language, gathers the equipment detail objects, draws the current levels, and then
 * calls pushB to select the BATTERY view. The tab methods pushSoubi, pushWepon, pushB and pushL
 * redraw owned and required material counts from itemlist and turn shortages red. KYOKA and
 * weponKyoka read those displayed counts, spend materials (Istock before Sstock), raise a level,
 * save, and schedule a popup 0.5 s later. mode, kindmode, kyokabtntapflag and popupflag are shared
 * state: a successful upgrade locks the upgrade buttons until closePopup unlocks them and reports
 * any goals reached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class kyoka : MonoBehaviour {
	

	/// <summary>
	/// Item id 7 cost of the next BATTERY upgrade, indexed by MAXbattery - 6: MAXbattery 6 needs 10
	/// and 11 needs 30. At 12 (the maximum) no entry is read.
	/// </summary>
	int[] use1 ={10,14,18,22,26,30};
	/// <summary>
	/// Item id 9 cost of the next LIFE upgrade, indexed by MAXHP - 6; for example, MAXHP 6 needs 6
	/// and 9 needs 18.
	/// </summary>
	int[] use2={6,10,14,18,22,26};
	/// <summary>
	/// Item id 7 cost of the next knife upgrade, indexed by knifelevel - 1 for levels 1 to 4; level
	/// 1 needs 3.
	/// </summary>
	int[] use3={3,5,7,9};
	/// <summary>
	/// Item id 17 cost of the next knife upgrade, indexed the same way as use3; level 4 needs 11.
	/// </summary>
	int[] use4={5,7,9,11};
	public Text kouseki1;
	/// <summary>
	/// Owned count of item id 7 (Istock + Sstock). KYOKA and the color checks parse it as a number,
	/// so it must be refreshed before an upgrade is tried.
	/// </summary>
	public Text kouseki2;
	public Text kouseki3;
	/// <summary>
	/// Required count of item id 7 for the selected equipment upgrade. It is "0" when that upgrade
	/// does not use id 7 or is already at maximum.
	/// </summary>
	public Text kousekiuse;
	/// <summary>
	/// Shortage message, shown only while the required count exceeds the owned count.
	/// </summary>
	public Text nokouseki;
	public Text seni1;
	/// <summary>
	/// Owned count of item id 9, parsed by KYOKA for LIFE upgrades.
	/// </summary>
	public Text seni2;
	public Text seni3;
	/// <summary>
	/// Required count of item id 9. It is "0" in the BATTERY view.
	/// </summary>
	public Text seniuse;
	public Text noseni;
	/// <summary>
	/// The same owned count of item id 7, kept for the weapon window; weponKyoka parses it.
	/// </summary>
	public Text wepon_kouseki2;
	public Text wepon_kouseki3;
	public Text wepon_kousekiuse;		
	public Text wepon_nokouseki;
	public Text stone1;
	/// <summary>
	/// Owned count of item id 17, parsed by weponKyoka.
	/// </summary>
	public Text stone2;
	public Text stone3;
	public Text stoneuse;
	public Text nostone;
	/// <summary>
	/// Category heading, set to BATTERY or LIFE by pushB and pushL.
	/// </summary>
	public Text CT;
	/// <summary>
	/// Level labels read max - 5 (so MAXbattery 8 shows "LV 3"), or "MAX" at 12.
	/// </summary>
	public Text BLV;
	public Text LLV;
	/// <summary>
	/// "current → next" label for whichever category pushB or pushL last drew.
	/// </summary>
	public Text CLV;
	public Text t1;
	/// <summary>
	/// Level pips: MAXbattery - 6 of them are switched on, and all six at 12.
	/// </summary>
	public GameObject[] b1;
	/// <summary>
	/// LIFE pips, switched on in the same way from MAXHP.
	/// </summary>
	public GameObject[] l1;
	/// <summary>
	/// Paired tab objects; pushB shows bb2 and lb1, and pushL shows the opposite pair.
	/// </summary>
	public GameObject bb1;
	public GameObject bb2;
	public GameObject lb1;
	public GameObject lb2;
	public GameObject status;
	/// <summary>
	/// 0 is BATTERY and 1 is LIFE. It is set by pushB and pushL, and picks both the KYOKA branch
	/// and the goals checked.
	/// </summary>
	private int mode;
	/// <summary>
	/// 0 is the equipment window and 1 is the weapon window. It is set by pushSoubi and pushWepon,
	/// and weponKyoka requires 1.
	/// </summary>
	private int kindmode;
	/// <summary>
	/// Success effects. Each is switched off and then on so that it plays again even when it is
	/// already active.
	/// </summary>
	public GameObject effect_b;
	public GameObject effect_l;
	public GameObject effect_w;

	// 強化ポップアップウィンドウ
	public GameObject popupWindow;
	public Text kindText;
	public Text levelBefore;
	public Text levelAfter;
	public GameObject[] desc;
	/// <summary>
	/// Fetched at the end of Start. Only closePopup uses it.
	/// </summary>
	private Animator _popupAnim;
	/// <summary>
	/// True from a successful upgrade until closePopup. While it is true, the tab methods leave
	/// kyokabtntapflag false.
	/// </summary>
	private bool popupflag;
	public GameObject soubiWindow;
	public GameObject weponWindow;
	public Button soubiBtn;
	public Button weponBtn;

    // 武具強化
    public Text KnifeLevelText;
    public Text KnifeChangeLevelText;
    /// <summary>
    /// Range 1 to 5, where 5 is the maximum. Start loads it from SaveData.
    /// </summary>
    private int knifelevel = 1;

	// 多言語対応
	public Text[] languageObjects;

	// 装備強化の表示しているものを管理
	List<GameObject> stateObjects=new List<GameObject>();

	// kyokabtnを押したフラグ。false/押していない、true/押した
	private bool kyokabtntapflag = true;

	// 最初に武器強化のipadでSEをならさないようにする
	private bool firstSEflag = true;

	// Use this for initialization
	void Start () {
		// Each chained assignment with a comment in the middle still gives one string to every
		// object in the chain; for example, languageObjects[2] and [3] both become "所持".
		if( SystemScript.language == LANGUAGE.jp )
		{
			soubiBtn.transform.Find("Text").GetComponent<Text>().text = "装備\n強化";
			weponBtn.transform.Find("Text").GetComponent<Text>().text = "武器\n強化";

			languageObjects[0].text = "装備強化";		// 装備強化ウィンドウ
			languageObjects[1].text = "武器強化";		// 武器強化ウィンドウ
			languageObjects[2].text = // バッテリー
			languageObjects[3].text = "所持"; 	// バッテリー数
			languageObjects[13].text = // ナイフ
			languageObjects[14].text = "所持"; 	// ナイフ数
			languageObjects[4].text = // バッテリー
			languageObjects[5].text = "必要"; 	// バッテリー数
			languageObjects[15].text = // ナイフ
			languageObjects[16].text = "必要"; 	// ナイフ数
			languageObjects[6].text = // バッテリー
			languageObjects[7].text = "選択"; 	// バッテリー数
			languageObjects[8].text = // ナイフ
			languageObjects[9].text = "選択"; 	// ナイフ数
			languageObjects[10].text = // バッテリー
			languageObjects[17].text = "強化";	// バッテリー
			// Four shortage labels share one string through a single chained assignment.
			nokouseki.text = 	// 素材が足りない
			wepon_nokouseki.text =  // 素材が足りない
			nostone.text =  // 素材が足りない
			noseni.text = "素材が足りません";	// 素材が足りない
			desc[0].GetComponent<Text>().text = "最大値が上昇しました。\nより長い時間、船外活動を行うことができます。";	// BATTERYアップ時の文章
			desc[1].GetComponent<Text>().text = "最大値が上昇しました。\nより多くのダメージに耐えることができます。";	// LIFEアップ時の文章
			desc[2].GetComponent<Text>().text = "攻撃力が上昇しました。\n敵により多くのダメージを与えることができます。";	// ナイフアップ時の文章

			// ステートウィンドウ
			languageObjects[18].text = "所持";
			languageObjects[19].text = "とじる";
			languageObjects[20].text = "加工";
			languageObjects[21].text = "倉庫";
		}
		else
		{	
			// The English labels are longer, so the tab text gets a smaller font and zero letter
			// spacing.
			soubiBtn.transform.Find("Text").GetComponent<Text>().text = "Upgrade\nequipment";
            soubiBtn.transform.Find("Text").GetComponent<Text>().fontSize = 20;
            soubiBtn.transform.Find("Text").GetComponent<LetterSpacing>().spacing = 0;
			weponBtn.transform.Find("Text").GetComponent<Text>().text = "Upgrade\nweapon";
            weponBtn.transform.Find("Text").GetComponent<Text>().fontSize = 20;
            weponBtn.transform.Find("Text").GetComponent<LetterSpacing>().spacing = 0;

			languageObjects[0].text = "Upgrade equipment";		// 装備強化ウィンドウ
			languageObjects[1].text = "Upgrade weapon";		// 武器強化ウィンドウ
			languageObjects[2].text = // バッテリー
			languageObjects[3].text = "Have"; 	// バッテリー数
			languageObjects[13].text = // ナイフ
			languageObjects[14].text = "Have"; 	// ナイフ数
			languageObjects[4].text = // バッテリー
			languageObjects[5].text = "Need"; 	// バッテリー数
			languageObjects[15].text = // ナイフ
			languageObjects[16].text = "Need"; 	// ナイフ数
			languageObjects[6].text = // バッテリー
			languageObjects[7].text = "Choice"; 	// バッテリー数
			languageObjects[8].text = // ナイフ
			languageObjects[9].text = "Choice"; 	// ナイフ数
			languageObjects[10].text = // バッテリー
			languageObjects[17].text = "Upgrade";	// バッテリー
			// Both Upgrade labels lose their extra letter spacing through one chained assignment.
			languageObjects[10].GetComponent<LetterSpacing>().spacing = 
				languageObjects[17].GetComponent<LetterSpacing>().spacing = 0;
			nokouseki.text = 	// 素材が足りない
			wepon_nokouseki.text =  // 素材が足りない
			nostone.text =  // 素材が足りない
			noseni.text = "Material shortage";	// 素材が足りない
			desc[0].GetComponent<Text>().text = "Completed upgrade.\nYou can investigate longer time than ever before.";	// BATTERYアップ時の文章
			desc[1].GetComponent<Text>().text = "Completed upgrade.\nYou can put up with more enemy attacks.";	// LIFEアップ時の文章
			desc[2].GetComponent<Text>().text = "Attack power upgraded.\nYou can cause damage to the enemy more.";	// ナイフアップ時の文章

			// ステートウィンドウ
			languageObjects[18].text = "Have";
			languageObjects[19].text = "Close";
			languageObjects[20].text = "Processing";
			languageObjects[20].GetComponent<LetterSpacing>().spacing = 0;
			languageObjects[21].text = "CHEST";
			languageObjects[21].GetComponent<LetterSpacing>().spacing = 0;
		}

		// Gathers every child of the equipment detail panel except the two heading texts, plus the
		// upgrade button. pushB and pushL hide these objects at maximum level and show them
		// otherwise. Only Start adds to the list.
		Transform t = soubiWindow.transform.Find("detail");
		if(t) {
			// "categoryText" "detailText"以外のオブジェクトを探す
			foreach(Transform _child in t.transform) {
				if(_child.name!="categoryText" && _child.name!="detailText" ) {
					stateObjects.Add(_child.gameObject);
				}
			}
		}

		Transform _t = soubiWindow.transform.Find("statusupbtn");
		if(_t) {
			stateObjects.Add(_t.gameObject);
		}

		// Upgrades start unlocked with no popup open.
		kyokabtntapflag = true;
		popupflag = false;

        // 素材の所持数取得
        for (int i = 0; i < itemlist.item.Count; i++)
        {
            // The owned count is Istock plus Sstock because an upgrade may draw on both; Istock 4
            // and Sstock 9 display "13".
            if (itemlist.item[i].id == 7)
            {
                kouseki1.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
                wepon_kouseki2.text = kouseki2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
            }
            if (itemlist.item[i].id == 9)
            {
                seni1.text = seni2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
            }
            if (itemlist.item[i].id == 17)
            {
                stone1.text = stone2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
            }
        }

        // LIFEのレベル（最大値）
        // 最大値の場合は、MAXを表示する
        if (mainstatus.MAXHP == 12)
        {
            // At MAXHP 12 the label reads MAX and all six pips are lit.
            LLV.text = "MAX";
            for (int i = 0; i < 6; i++)
            {
                l1[i].SetActive(true);
            }
        }
        else {
            // For example, MAXHP 8 shows "LV 3" and lights pips 0 and 1.
            LLV.text = "LV " + (mainstatus.MAXHP- 5).ToString();
            for (int i = 0; i < mainstatus.MAXHP - 6; i++)
            {
                l1[i].SetActive(true);
            }
        }

		// BATTERYのレベル（最大値）
        if (mainstatus.MAXbattery == 12)
        {
			BLV.text = "MAX";
			CLV.text = "MAX";
            for (int i = 0; i < 6; i++)
            {
                b1[i].SetActive(true);
            }

            // At maximum battery, the equipment details and upgrade button are hidden.
            foreach (GameObject _go in this.stateObjects)
            {
                _go.SetActive(false);
            }
        }
        else
        {
            BLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString();
            
			// At 11 the next level is the last one, so the target reads MAX: 11 gives "LV 6 →
			// MAX", while 9 gives "LV 4 → LV 5".
			if (mainstatus.MAXbattery == 11)
            {
                CLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString() + " → MAX";
                for (int i = 0; i < mainstatus.MAXbattery - 6; i++)
                {
                    b1[i].SetActive(true);
                }
            }
            else {
                CLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString() + " → LV " + (mainstatus.MAXbattery - 4).ToString();
                for (int i = 0; i < mainstatus.MAXbattery - 6; i++)
                {
                    b1[i].SetActive(true);
                }
            }
        }

        // 最大値に達しているなら必要数は0
        if (mainstatus.MAXbattery == 12)
        {
            kousekiuse.text = "0";
        }
        else {
            // For example, MAXbattery 7 needs use1[1] = 14.
            kousekiuse.text = use1[mainstatus.MAXbattery - 6].ToString();
        }
		seniuse.text = "0";
		
        // Defaults to level 1 when nothing has been saved.
        knifelevel = SaveData.GetInt(KeyHelper.getKey(KEY.initKnifeLevel), 1);      

		// At knife level 5, the weapon details (apart from the headings) and the upgrade button
		// are hidden.
		if (knifelevel == 5)    {            
            KnifeLevelText.text = "Lv MAX";

			if (weponWindow.transform.Find ("detail")) {
				// "categoryText" "detailText"以外のオブジェクトを探す
				foreach (Transform _child in weponWindow.transform.Find("detail").transform) {
					if (_child.name != "categoryText" && _child.name != "detailText") {
						_child.gameObject.SetActive (false);
					}
				}
			}

			if(weponWindow.transform.Find("statusupbtn")) {
				// 武器強化の灰色ボタン
				weponWindow.transform.Find("statusupbtn").gameObject.SetActive (false);
			}
        }        
        else 
        {
            KnifeLevelText.text = "Lv " + (knifelevel).ToString();
            if (knifelevel == 4) {
                // Level 4 is the last step, so the target reads MAX.
                KnifeChangeLevelText.text = "Lv " + knifelevel.ToString() + " → Lv MAX";
            }
            else {
                KnifeChangeLevelText.text = "Lv " + knifelevel.ToString() + " → Lv " + (knifelevel+1).ToString();
            }

            // For example, knife level 2 needs 5 of item id 7 and 7 of item id 17.
            wepon_kousekiuse.text = use3[knifelevel - 1].ToString();
            stoneuse.text = use4[knifelevel - 1].ToString();
        }
        // Selects the BATTERY view and draws its colors. firstSEflag is still true here, so no
        // sound plays, and the call clears the flag.
        pushB();


        _popupAnim = popupWindow.GetComponent<Animator>();
	}
		

	/// <summary>
	/// Plays tab sound 4 on every press without checking firstSEflag. It keeps mode unchanged, so
	/// KYOKA acts on whichever of BATTERY or LIFE was last drawn.
	/// </summary>
	public void pushSoubi()
    {
		setSE.SE (4);

		soubiWindow.SetActive (true);
		weponWindow.SetActive (false);

		effect_b.SetActive(false);
		effect_l.SetActive(false);
		effect_w.SetActive(false);
		kyokabtntapflag = true;


		// KYOKA acts only while this is 0.
		kindmode = 0;		// KYOKAWINDOW

		// ボタンのハイライト
		soubiBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/btn_default_forcus_on");
		soubiBtn.transform.Find ("Text").GetComponent<Text>().color = new Color(0.51f, 0.91f, 0.98f, 1f);
		weponBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/btn_default");
		weponBtn.transform.Find ("Text").GetComponent<Text>().color = new Color(0.38f, 0.62f, 0.66f, 1f);
	}

	/// <summary>
	/// Because the upgrade methods set firstSEflag just before calling pushWepon or pushB, the
	/// redraw after an upgrade stays silent.
	/// </summary>
	public void pushWepon()
    {
		//SEがタブボタンを押されたときも、ウィンドウが開かれたときも鳴るため、
		//最初の1回目はボタンを押されたときの音を鳴らさない
		if (firstSEflag) {
			firstSEflag = false;
		}
		else setSE.SE (4);

		// Knife texts are rewritten every time this window opens.
		if( SystemScript.language == LANGUAGE.jp )
		{
			languageObjects[11].text = "ナイフ";		// ステートウィンドウ
			languageObjects[12].text = "ナイフの攻撃力がアップします";	// ステートウィンドウ
		}
		else
		{
			languageObjects[11].text = "KNIFE";		// ステートウィンドウ
			languageObjects[12].text = "Raise power the knife";	// ステートウィンドウ
		}

		weponWindow.SetActive (true);
		soubiWindow.SetActive (false);


		// effect_w is left running here, so the effect started by weponKyoka is not cut off when
		// it calls this method.
		effect_b.SetActive(false);
		effect_l.SetActive(false);
		// popupウィンドウが開かれていない時
		if(!popupflag)	kyokabtntapflag = true;



		// ボタンのハイライト
		weponBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/btn_default_forcus_on");
		weponBtn.transform.Find ("Text").GetComponent<Text>().color = new Color(0.51f, 0.91f, 0.98f, 1f);
		soubiBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("UI/btn_default");
		soubiBtn.transform.Find ("Text").GetComponent<Text>().color = new Color(0.38f, 0.62f, 0.66f, 1f);

        // 素材の所持数取得
        for (int i = 0; i < itemlist.item.Count; i++)
        {
            // Only item ids 7 and 17 are refreshed here; the id 9 texts keep their last values.
            if (itemlist.item[i].id == 7)
            {
                kouseki1.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
                wepon_kouseki2.text = kouseki2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
            }
            if (itemlist.item[i].id == 17)
            {
                stone1.text = stone2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
            }
        }

        if (knifelevel == 5)
        {
            KnifeLevelText.text = "Lv MAX";

			if (weponWindow.transform.Find ("detail")) {
				// "categoryText" "detailText"以外のオブジェクトを探す
				foreach (Transform _child in weponWindow.transform.Find("detail").transform) {
					if (_child.name != "categoryText" && _child.name != "detailText") {
						_child.gameObject.SetActive (false);
					}
				}
			}

			if(weponWindow.transform.Find("statusupbtn")) {
				// 武器強化の灰色ボタン
				weponWindow.transform.Find("statusupbtn").gameObject.SetActive (false);
			}
        }
        else
        {
            KnifeLevelText.text = "Lv " + knifelevel.ToString();
            if (knifelevel == 4) {
                KnifeChangeLevelText.text = "Lv " + knifelevel.ToString() + " → Lv MAX";
            }
            else {
                KnifeChangeLevelText.text = "Lv " + knifelevel.ToString() + " → Lv " + (knifelevel + 1).ToString();
            }

            // Costs for the next knife level, which the color checks below compare against the
            // owned counts.
            wepon_kousekiuse.text = use3[knifelevel - 1].ToString();
            stoneuse.text = use4[knifelevel - 1].ToString();

            // A need that is no larger than the owned count, or a need of 0, gets the normal color
            // and hides the message. Otherwise the texts turn red and the message shows: need 5
            // with 3 owned turns red. These texts are parsed as integers.
            if(int.Parse ( wepon_kousekiuse.text) <= int.Parse ( wepon_kouseki2.text) || int.Parse ( wepon_kousekiuse.text) == 0)
            {
			    wepon_kousekiuse.color = new Color(0.6f, 0.57f, 0.67f);
                wepon_kouseki2.color = new Color(0.6f, 0.57f, 0.67f);
                wepon_kouseki3.color = new Color(0.6f, 0.57f, 0.67f);
                wepon_nokouseki.gameObject.SetActive(false);
            }else{
                wepon_kousekiuse.color = new Color(1.0f, 0, 0);
                wepon_kouseki2.color = new Color(1.0f, 0, 0);
                wepon_kouseki3.color = new Color(1.0f, 0, 0);
                wepon_nokouseki.gameObject.SetActive(true);
            }


            // Also redraws the equipment colors, using the kousekiuse value left by the last pushB
            // or pushL.
            if (int.Parse(kousekiuse.text) <= int.Parse(kouseki2.text) || int.Parse(kousekiuse.text) == 0)
            {
			    kousekiuse.color = new Color(0.6f, 0.57f, 0.67f);
			    kouseki2.color = new Color(0.6f, 0.57f, 0.67f);
			    kouseki3.color = new Color(0.6f, 0.57f, 0.67f);
			    nokouseki.gameObject.SetActive(false);
            }
            else
            {
			    kousekiuse.color = new Color(1.0f,0,0);
			    kouseki2.color = new Color(1.0f, 0, 0);
			    kouseki3.color = new Color(1.0f, 0, 0);
                nokouseki.gameObject.SetActive(true);
            }

            if (int.Parse(stoneuse.text) <= int.Parse(stone2.text) || int.Parse(stoneuse.text) == 0)
            {
			    stoneuse.color = new Color(0.6f, 0.57f, 0.67f);
			    stone2.color = new Color(0.6f, 0.57f, 0.67f);
			    stone3.color = new Color(0.6f, 0.57f, 0.67f);
			    nostone.gameObject.SetActive(false);
            }
            else
            {
			    stoneuse.color = new Color(1.0f, 0, 0);
			    stone2.color = new Color(1.0f, 0, 0);
			    stone3.color = new Color(1.0f, 0, 0);
                nostone.gameObject.SetActive(true);
            }
        }
        // Set after drawing. weponKyoka refuses to act until this is 1.
        kindmode = 1;		// WEPONWINDOW
	}



	/// <summary>
	/// Draws the BATTERY view of the equipment window and sets mode to 0.
	/// </summary>
	public void pushB()
    {
		//SEがタブボタンを押されたときも、ウィンドウが開かれたときも鳴るため、
		//最初の1回目はボタンを押されたときの音を鳴らさない
		if (firstSEflag) {
			firstSEflag = false;
		} else {
			setSE.SE (4);
		}

		// popupウィンドウが開かれていない時
		if(!popupflag)	kyokabtntapflag = true;

		// The heading is the same in both languages.
		CT.text = "BATTERY";
		if( SystemScript.language == LANGUAGE.jp )
		{
			t1.text = "主生命維持装置のバッテリーを増やします。"; }
		else
		{
			t1.text = "Raise power the battery of the space suit, life-support systems";
		}


		// 素材の所持数取得
		for (int i = 0; i < itemlist.item.Count; i++)
		{
			// Refreshes item ids 7 and 9; the id 17 counts are not touched here.
			if (itemlist.item[i].id == 7)
			{
				kouseki1.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
				wepon_kouseki2.text = kouseki2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
			}
			if (itemlist.item[i].id == 9)
			{
				seni1.text = seni2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
			}
		}

        // At maximum, BATTERY shows MAX, lights all pips and hides the details. Otherwise the
        // details are shown again, because pushL may have hidden them.
        if(mainstatus.MAXbattery == 12){
			BLV.text = "MAX";
			CLV.text = "MAX";
            for (int i = 0; i < 6; i++){
                b1[i].SetActive(true);
            }

			// 装備強化ウィンドウの、詳細部分と強化ボタン
			foreach (GameObject _go in this.stateObjects) {
				_go.SetActive (false);
			}
        }else{
			// 装備強化ウィンドウの、詳細部分と強化ボタン
			foreach (GameObject _go in this.stateObjects) {
				_go.SetActive (true);
			}

			BLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString();
            if(mainstatus.MAXbattery == 11){
                // At 11 the target is MAX; below that it is the next level number.
                CLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString() + " → MAX";
                for (int i = 0; i < mainstatus.MAXbattery - 6; i++){
                    b1[i].SetActive(true);
                }
                
            }else{
                CLV.text = "LV " + (mainstatus.MAXbattery - 5).ToString() + " → LV " + (mainstatus.MAXbattery-4).ToString();
                for (int i = 0; i < mainstatus.MAXbattery - 6; i++){
                    b1[i].SetActive(true);
                }
            }
        }


		// From here on, KYOKA upgrades BATTERY.
		mode = 0;

        // 最大値だったらkousekiuse.text = 0
		if (mainstatus.MAXbattery == 12) {
			kousekiuse.text = "0";
		} else {
			// For example, MAXbattery 10 needs use1[4] = 26.
			kousekiuse.text = use1[mainstatus.MAXbattery - 6].ToString();
		}
		// BATTERY uses no item id 9, so that row always shows the normal color.
		seniuse.text = "0";

        
		// Same rule as the other rows: red only when the need is nonzero and exceeds the owned
		// count.
		if (int.Parse(kousekiuse.text) <= int.Parse(kouseki2.text) || int.Parse(kousekiuse.text) == 0)
        {
			kousekiuse.color = new Color(0.6f, 0.57f, 0.67f);
			kouseki2.color = new Color(0.6f, 0.57f, 0.67f);
			kouseki3.color = new Color(0.6f, 0.57f, 0.67f);
			nokouseki.gameObject.SetActive(false);
        }
        else
        {
			kousekiuse.color = new Color(1.0f,0,0);
			kouseki2.color = new Color(1.0f, 0, 0);
			kouseki3.color = new Color(1.0f, 0, 0);
            nokouseki.gameObject.SetActive(true);
        }

		// PEANUT
		if (int.Parse(wepon_kousekiuse.text) <= int.Parse(wepon_kouseki2.text) || int.Parse(wepon_kousekiuse.text) == 0)
        {
			// The weapon row is redrawn here too, using the wepon_kousekiuse value left by Start
			// or pushWepon.
			wepon_kousekiuse.color = new Color(0.6f, 0.57f, 0.67f);
			wepon_kouseki2.color = new Color(0.6f, 0.57f, 0.67f);
			wepon_kouseki3.color = new Color(0.6f, 0.57f, 0.67f);
			wepon_nokouseki.gameObject.SetActive(false);
		}else{
			wepon_kousekiuse.color = new Color(1.0f, 0, 0);
			wepon_kouseki2.color = new Color(1.0f, 0, 0);
			wepon_kouseki3.color = new Color(1.0f, 0, 0);
			wepon_nokouseki.gameObject.SetActive(true);
		}

		// 細胞増殖液
		if (int.Parse(seniuse.text) <= int.Parse(seni2.text) || int.Parse(seniuse.text) == 0)
        {
			seniuse.color = new Color(0.6f, 0.57f, 0.67f);
			seni2.color = new Color(0.6f, 0.57f, 0.67f);
			seni3.color = new Color(0.6f, 0.57f, 0.67f);
			noseni.gameObject.SetActive(false);
        }
        else
        {
			seniuse.color = new Color(1.0f,0,0);
			seni2.color = new Color(1.0f, 0, 0);
			seni3.color = new Color(1.0f, 0, 0);
            noseni.gameObject.SetActive(true);
        }
        // Swaps the tab pair to the BATTERY state; pushL does the reverse.
        bb1.SetActive(false);
        bb2.SetActive(true);

        lb1.SetActive(true);
        lb2.SetActive(false);

    }


    /// <summary>
    /// Draws the LIFE view of the equipment window and sets mode to 1, mirroring pushB.
    /// </summary>
    public void pushL(){
		//SEがタブボタンを押されたときも、ウィンドウが開かれたときも鳴るため、
		//最初の1回目はボタンを押されたときの音を鳴らさない
		if (firstSEflag) {
			firstSEflag = false;
        } else {
			setSE.SE (4);
		}

		// popupウィンドウが開かれていない時
		if(!popupflag)	kyokabtntapflag = true;

		// The heading is the same in both languages.
		CT.text = "LIFE";
		if( SystemScript.language == LANGUAGE.jp )
		{
			t1.text = "主人公の生命力を増やします。"; 
		}
		else
		{
			t1.text = "Raise power the life";
		}

		// 素材の所持数取得
		for (int i = 0; i < itemlist.item.Count; i++)
		{
			// Unlike pushB, this does not update wepon_kouseki2.
			if (itemlist.item[i].id == 7)
			{
				kouseki1.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
				kouseki2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
			}
			if (itemlist.item[i].id == 9)
			{
				seni1.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
				seni2.text = (itemlist.item[i].Istock + itemlist.item[i].Sstock).ToString();
			}
		}
        // At maximum LIFE the details are hidden; otherwise they are shown again.
        if(mainstatus.MAXHP == 12){
			LLV.text = "MAX";
            for (int i = 0; i < 6; i++){
                l1[i].SetActive(true);
            }
			// 装備強化ウィンドウの、詳細部分と強化ボタン
			foreach (GameObject _go in this.stateObjects) {
				_go.SetActive (false);
			}
        }else{
			// 装備強化ウィンドウの、詳細部分と強化ボタン
			foreach (GameObject _go in this.stateObjects) {
				_go.SetActive (true);
			}

			LLV.text = "LV " + (mainstatus.MAXHP - 5).ToString();
            // For example, MAXHP 11 gives CLV "LV 6 → MAX".
            if(mainstatus.MAXHP == 11){
                CLV.text = "LV " + (mainstatus.MAXHP - 5).ToString() +" → MAX";
                for (int i = 0; i < mainstatus.MAXHP - 6; i++){
                    l1[i].SetActive(true);
                }
                
            }else{
                CLV.text = "LV " + (mainstatus.MAXHP - 5).ToString() + " → LV " + (mainstatus.MAXHP-4).ToString();
                for (int i = 0; i < mainstatus.MAXHP - 6; i++){
                    l1[i].SetActive(true);
                }
                
            }
        }

		// From here on, KYOKA upgrades LIFE.
		mode = 1;
		// LIFE uses no item id 7, so the required count is 0 and the ore row always takes the
		// normal branch.
		kousekiuse.text = "0";
        if (mainstatus.MAXHP == 12)
        {
            seniuse.text = "0";
        }
        else {
            // For example, MAXHP 9 needs use2[3] = 18.
            seniuse.text = use2[mainstatus.MAXHP - 6].ToString();
        }

		if (int.Parse(kousekiuse.text) <= int.Parse(kouseki2.text) || int.Parse(kousekiuse.text) == 0)
		{
			kousekiuse.color = new Color(0.6f, 0.57f, 0.67f);
			kouseki2.color = new Color(0.6f, 0.57f, 0.67f);
			kouseki3.color = new Color(0.6f, 0.57f, 0.67f);
			nokouseki.gameObject.SetActive(false);
        }
        else
        {
			kousekiuse.color = new Color(1.0f,0,0);
			kouseki2.color = new Color(1.0f, 0, 0);
			kouseki3.color = new Color(1.0f, 0, 0);
            nokouseki.gameObject.SetActive(true);
        }

		// 細胞増殖液
		if (int.Parse(seniuse.text) <= int.Parse(seni2.text) || int.Parse(seniuse.text) == 0)
        {
			seniuse.color = new Color(0.6f, 0.57f, 0.67f);
			seni2.color = new Color(0.6f, 0.57f, 0.67f);
			seni3.color = new Color(0.6f, 0.57f, 0.67f);
			noseni.gameObject.SetActive(false);
        }
        else
        {
			seniuse.color = new Color(1.0f,0,0);
			seni2.color = new Color(1.0f, 0, 0);
			seni3.color = new Color(1.0f, 0, 0);
            noseni.gameObject.SetActive(true);
        }

        bb1.SetActive(true);
        bb2.SetActive(false);
        lb1.SetActive(false);
        lb2.SetActive(true);
    }


	/// <summary>
	/// Clears kyokabtntapflag before working, so repeated taps cannot apply a second upgrade while
	/// one is in progress or its popup is open.
	/// </summary>
	public void KYOKA(){
		
		if( kyokabtntapflag==true){
			kyokabtntapflag = false;

	    	List<itemdata> items=itemlist.item;
			    // Only the equipment window's BATTERY view; weapon upgrades go through weponKyoka.
			    if (mode == 0 && kindmode == 0 ) {
			        if(mainstatus.MAXbattery<12){
			        // Affordability is checked against the displayed owned count (Istock +
			        // Sstock), so the texts must be current.
			        if (use1 [mainstatus.MAXbattery - 6] <= int.Parse(kouseki2.text)) {
			        for (int i = 0; i < items.Count; i++) {
								if (items [i].id == 7) {
									itemdata item = items [i];
									// Istock is spent first and the rest comes from Sstock: cost
									// 14 with Istock 10 and Sstock 8 leaves Istock 0 and Sstock 4.
									// With Istock 20, Istock drops to 6.
									if (use1 [mainstatus.MAXbattery - 6] > items [i].Istock) {
										int used = use1 [mainstatus.MAXbattery - 6] - items [i].Istock;
										item.Istock = 0;
										item.Sstock -= used;
										items [i] = item;
										// The updated item is written back into the list, and the
										// list back into itemlist.item.
										itemlist.item = items;

										// Raising the level here means every use1 index after this
										// point refers to the new level.
										mainstatus.MAXbattery++;
									} else {
										item.Istock -= use1 [mainstatus.MAXbattery - 6];
										items [i] = item;
										itemlist.item = items;

										mainstatus.MAXbattery++;
									}

									effect_b.SetActive(false);
									effect_b.SetActive(true);
									setSE.SE (5);
									// Set again so the pushB call below does not play tab sound 4
									// over upgrade sound 5.
									firstSEflag = true;
									// 最初にだけSEを鳴らさないようにする

									popupflag = true;

									// SEがなってかちっと強化なった演出の表示までの時間を0.5秒に設定
									Invoke("openPopupBATTERY", 0.5f);
                                    // The new level and the spent materials are saved before the
                                    // view is redrawn.
                                    SaveData.SetInt(KeyHelper.getKey(KEY.batteryLevel), mainstatus.MAXbattery);
                                    SaveData.SetList<itemdata>(KeyHelper.getKey(KEY.itemlist), items);
                                    SaveData.Save();

			                        // Redraws with the new level. popupflag is already true, so
			                        // pushB leaves the buttons locked until closePopup.
			                        pushB();
								}
							}
			        }
			        }
			    }
			    else
				if (mode == 1 && kindmode == 0)
				{
				    if(mainstatus.MAXHP < 12){
				    // Same flow as BATTERY, but it spends item id 9 against use2 and raises MAXHP.
				    if (use2 [mainstatus.MAXHP - 6] <= int.Parse(seni2.text)) {
				    for (int i = 0; i < items.Count; i++) {
							if (items [i].id == 9) {
								itemdata item = items [i];
								// Istock first, then the remainder from Sstock, as for BATTERY.
								if (use2 [mainstatus.MAXHP - 6] > items [i].Istock) {
									int used = use2 [mainstatus.MAXHP - 6] - items [i].Istock;
									item.Istock = 0;
									item.Sstock -= used;
									items [i] = item;
									itemlist.item = items;

									mainstatus.MAXHP++;
								} else {
									item.Istock -= use2 [mainstatus.MAXHP - 6];
									items [i] = item;
									itemlist.item = items;

									mainstatus.MAXHP++;
								}

								effect_l.SetActive(false);
								effect_l.SetActive(true);
								setSE.SE (5);
								firstSEflag = true;
								// 最初にだけSEを鳴らさないようにする

								popupflag = true;

								// SEがなってかちっと強化なった演出の表示までの時間を0.5秒に設定
								Invoke("openPopupLIFE", 0.5f);

                                // Saves the new LIFE level and the item list.
                                SaveData.SetInt(KeyHelper.getKey(KEY.hpLevel), mainstatus.MAXHP);
                                SaveData.SetList<itemdata>(KeyHelper.getKey(KEY.itemlist), items);
                                SaveData.Save();

				                // Redraws the LIFE view while the buttons stay locked.
				                pushL();
							}
						}
				    }
				    }
				}
			    else{
			        // When neither equipment view is active, the button is unlocked again at once.
			        kyokabtntapflag = true;
			    }
		}
	}

	/// <summary>
	/// Runs only while unlocked and in the weapon window.
	/// </summary>
	public void weponKyoka()
    {

		if( kyokabtntapflag==true && kindmode==1 ){
			kyokabtntapflag = false;


            // Level 5 is the maximum, so no upgrade happens there.
            if (knifelevel< 5)
			    {
				List<itemdata> items=itemlist.item;
				// Both materials must be covered by the displayed owned counts.
				if(use3[knifelevel-1] <= int.Parse(wepon_kouseki2.text) && use4[knifelevel-1] <= int.Parse(stone2.text))
				{
					for (int i = 0; i < items.Count; i++) {
						if (items [i].id == 7) {
							itemdata item = items [i];
							// Item id 7 is spent with Istock first: a cost of 7 with Istock 2
							// takes 5 from Sstock.
							if (use3 [knifelevel - 1] > items [i].Istock) {
								int used = use3 [knifelevel - 1] - items [i].Istock;
								item.Istock = 0;
								item.Sstock -= used;
								items [i] = item;
								itemlist.item = items;
							} else {
								item.Istock -= use3 [knifelevel - 1];
								items [i] = item;
								itemlist.item = items;
							}
						}

						// Item id 17 is spent the same way.
						if (items [i].id == 17) {
							itemdata item = items [i];
							if (use4 [knifelevel - 1] > items [i].Istock) {
								int used = use4 [knifelevel - 1] - items [i].Istock;
								item.Istock = 0;
								item.Sstock -= used;
							} else {
								item.Istock -= use4 [knifelevel - 1];
							}
							items [i] = item;
							itemlist.item = items;
						}
					}

					// ポップアップウィンドウを表示
					setSE.SE (5);
					// Keeps the pushWepon call below from playing tab sound 4.
					firstSEflag = true;
					// 最初にだけSEを鳴らさないようにする
					knifelevel++;
					// Restarts the weapon effect, which pushWepon leaves running.
					effect_w.SetActive(false);
					effect_w.SetActive(true);

					popupflag = true;

					// SEがなってかちっと強化なった演出の表示までの時間を0.5秒に設定
					Invoke("openPopupWepon", 0.5f);


					// mainstatus.MAXKnife follows the new knife level.
					mainstatus.MAXKnife = knifelevel;

					// The level and the item list are saved before the redraw.
					SaveData.SetInt(KeyHelper.getKey(KEY.initKnifeLevel), knifelevel);
					SaveData.SetList<itemdata>(KeyHelper.getKey(KEY.itemlist), items);
					SaveData.Save();

					// Redraws the weapon window with the new level and costs.
					pushWepon();
				}
			}
		}
	}

    // ポップアップ表示設定
    void openPopupBATTERY()
    {
        // Runs 0.5 s after an upgrade has already raised MAXbattery.
        kindText.text = "BATTERY";
        // MAXbattery has already been raised, so MAXbattery - 6 is the old displayed level: going
        // from 7 to 8 shows 2 → 3, which matches the "LV" labels (max - 5).
        levelBefore.text = (mainstatus.MAXbattery - 6).ToString();
        levelAfter.text = (mainstatus.MAXbattery - 6 + 1).ToString();
        // Only the matching description is shown.
        desc[0].SetActive(true);
        desc[1].SetActive(false);
        desc[2].SetActive(false);

        // Switching the window off and then on makes it open again from the start.
        popupWindow.SetActive(false);
        popupWindow.SetActive(true);
    }
    void openPopupLIFE()
    {
        kindText.text = "LIFE";
        // Uses the same before/after arithmetic as BATTERY, applied to the already raised MAXHP.
        levelBefore.text = (mainstatus.MAXHP - 6).ToString();
        levelAfter.text = (mainstatus.MAXHP - 6 + 1).ToString();
        desc[0].SetActive(false);
        desc[1].SetActive(true);
        desc[2].SetActive(false);

        popupWindow.SetActive(false);
        popupWindow.SetActive(true);
    }
    void openPopupWepon()
    {

		// The knife name follows the current language.
		if( SystemScript.language == LANGUAGE.jp )
		{
			kindText.text = "ナイフ";
		}
		else
		{
			kindText.text = "KNIFE";
		}
        // knifelevel has already been raised: going from 2 to 3 shows 2 → 3.
        levelBefore.text = (knifelevel - 1).ToString();
        levelAfter.text = knifelevel.ToString();
        desc[0].SetActive(false);
        desc[1].SetActive(false);
        desc[2].SetActive(true);

        // Switching the window off and then on makes it open again from the start.
        popupWindow.SetActive(false);
        popupWindow.SetActive(true);
    }
    // ポップアップ非表示設定
    public void closePopup()
    {
        // Only sets the Animator's "close" trigger.
        _popupAnim.SetTrigger("close");
        popupflag = false;
        // Unlocks upgrades, then checks whether the new level reached a goal.
        kyokabtntapflag = true;
		checkGoalList();
    }

	private void checkGoalList()
	{
		// Looks up the object by name on every call, so an object with that name must exist and be
		// active.
		tanmatu tmw = GameObject.Find ("tanmatuWindow").GetComponent<tanmatu> ();
		// Reads kindmode and mode as they are when the popup closes.
		if (kindmode == 0) {
			// 防具強化
			if( mode == 0 ){
				// バッテリー
				if( mainstatus.MAXbattery-5 == 2){
					// Battery level 2 (MAXbattery 7) gives goal 1, level 4 (9) gives goal 2, and
					// MAXbattery 12 gives goal 3.
					tmw.setGoalClearedList (1);
				}
				else if ( mainstatus.MAXbattery-5 == 4){
					tmw.setGoalClearedList (2);
				}
				else if ( mainstatus.MAXbattery-6 == 6){
					tmw.setGoalClearedList (3);
				}
			}else if( mode == 1 ){
				// システム急診
				if( mainstatus.MAXHP-5 == 2){
					// LIFE uses the same thresholds for goals 4, 5 and 6.
					tmw.setGoalClearedList (4);
				}
				else if ( mainstatus.MAXHP-5 == 4){
					tmw.setGoalClearedList (5);
				}
				else if ( mainstatus.MAXHP-6 == 6){
					tmw.setGoalClearedList (6);
				}
			}
		} else {
			//ナイフ強化
			if( knifelevel == 2){
					// Knife level 2 gives goal 7, and level 5 gives goal 8.
					tmw.setGoalClearedList (7);
			}else if ( knifelevel == 5){
					tmw.setGoalClearedList (8);
			}
		}
	}
}
