/*
 * Returns the lines of one scripted monologue, chosen by number and by the current language, and
 * stores that number in SetStory.messageNumber as a side effect. Each branch builds a new array,
 * and Message shows its elements one per tap. The array length therefore sets how many taps a
 * scene takes. Japanese is used only when SystemScript.language is LANGUAGE.jp, and every other
 * value gets the English text. A number with no branch yields an empty array.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// メッセージリストクラス
/// </summary>
public class MessageList : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// メッセージ内容リストの取得
	/// </summary>
	/// <returns>メッセージ配列</returns>
	/// <param name="messageNumber">Message number.</param>
	public string[] getMessageList(int messageNumber)
	{

		//ストーリーメッセージ構造体に、メッセージ番号
		SetStory.messageNumber = messageNumber;

		// Any number without a branch below, such as 0 or 29, returns this empty array.
		// SetStory.messageNumber has already been set by then. Message.setMessage reads element 0
		// straight away, so callers must pass one of the listed numbers.
		string[] message = new string[]{};

//--直接セリフの文章を表記--
		
		//１つのセリフ毎に「"」を付けたら、「,」で区切る
		//主にプレイヤーの一人語り時の使用します
		
		//掛け合いの場合は、{}を付けて、
		//向かって左則者が1番目になる順で人数分書き込みます。
		//掛け合いは複数人での会話
		
		if(messageNumber == 1){
			// Only LANGUAGE.jp selects Japanese, and every other language value falls through to
			// the English array. Supporting another language means adding a third case to each of
			// these pairs.
			if(SystemScript.language == LANGUAGE.jp){
				// Two lines: setMessage types the first by itself, one tap shows the second, and
				// the next tap ends the run.
				message = new string[]{"調査員３人の通信が途絶えてから数日経っている。星の調査よりも３人の捜索から開始した方がいいな。",
					"船外活動は慎重に。バッテリーは復路の分も考えて行動するのがいいだろう。"};
			}else{
				message = new string[]{"It's been a few days since I lost contact with 3 investigators. It is better to precede to look for them than planet of the investigation.",
					"Be careful when explore the outside. I must consider consumption of battery when return in the spaceship base."};
			}

		}else if(messageNumber == 2){
			// Numbers 2 and 27 share their first line and differ only in which investigator the
			// second line names. A change to the shared line has to be made in both branches and
			// in both languages.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{"まさか。…いや、薄々は想像できていたことだ。しかし…実際に立ち会うと心が痛む。これならもっと、もっと早く探しに行けばよかった。",
					"…キール・ダニーロヴィチ・ヴァロフの死亡を確認。これより遺体を回収し、宇宙船へ帰還する。"};
			}else{
				message = new string[]{"No way... No, I was able to guessed this accidents. Since my heart hurts... I should got to looking for him more quickly.",
					"...confirmed the death of the Kir-Daniilovich-Valov. I will recover him bodies, and return from spaceship base now."};
			}
		}else if(messageNumber == 27){
			// Branch 27 sits between 2 and 3 in the chain. Each test compares for equality, so the
			// position in the chain does not change which branch matches.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{"まさか。…いや、薄々は想像できていたことだ。しかし…実際に立ち会うと心が痛む。これならもっと、もっと早く探しに行けばよかった。",
					"…デニス・ブリンクマンの死亡を確認。これより遺体を回収し、宇宙船へ帰還する。"};
			}else{
				message = new string[]{"No way... No, I was able to guessed this accidents. Since my heart hurts... I should got to looking for him more quickly.",
					"...confirmed the death of the Dennis Brinkmann. I will recover him bodies, and return from spaceship base now."};
			}
		}else if(messageNumber == 3){
			// Numbers 3, 4 and 28 share five of their six lines. Numbers 3 and 4 differ in the
			// investigator named in the first line, and 28 drops the name from that sentence.
			if(SystemScript.language == LANGUAGE.jp){
			message = new string[]{"キール・ダニーロヴィチ・ヴァロフの死亡を確認。これでデニス、キールの遺体を確認した。",
				"リーダーの遺体が見つからないのは、長細い生命体とやらに持ち去られたか、まだ探していない場所にあるかのどちらかだな。",
				"俺はこの星で一人じゃないか。会社との連絡も、この星では電波が届かない。",
				"会社…？待てよ。もし調査員の死亡報告のみ持ち帰ってみろ？",
				"俺は任務失敗の損害賠償付きでクビになり路頭に迷うだろうな。",
				"今帰ればここで死ぬのと同じだ。だが…そんなことを言っている状態なのか？これからどうするべきなんだ。"};
			}else{
				// The English split differs from the Japanese one: the fourth and fifth Japanese
				// sentences are merged into one line, and the last question is split off. The
				// count stays at six lines, so both languages take the same number of taps.
				message = new string[]{"I confirmed the death of the Kir-Daniilovich-Valov. Therefore, i was confirmed the bodies of Dennis and Kir.",
					"Not find the body of the leader, i guess he taken away by the elongated creature, or be yet in somewhere place.",
					"I'm alone on this planet. I can't contact to the company here, because radio waves can't receive and send it.",
					"Company...? Wait. If I were return to the company with death report only, get the boot with damage claim and i might live on the streets.",
					"If go home now, it's same sense as die here. But... i don't know the good idea now.",
					"So what is the best thing for me to do in this situation?"};
			}
		}else if(messageNumber == 4){
			// Same six-line shape as number 3, with only the name in the first line changed.
			if(SystemScript.language == LANGUAGE.jp){
			message = new string[]{"デニス・ブリンクマンの死亡を確認。これでデニス、キールの遺体を確認した。",
				"リーダーの遺体が見つからないのは、長細い生命体とやらに持ち去られたか、まだ探していない場所にあるかのどちらかだな。",
				"俺はこの星で一人じゃないか。会社との連絡も、この星では電波が届かない。",
				"会社…？待てよ。もし調査員の死亡報告のみ持ち帰ってみろ？",
				"俺は任務失敗の損害賠償付きでクビになり路頭に迷うだろうな。",
				"今帰ればここで死ぬのと同じだ。だが…そんなことを言っている状態なのか？これからどうするべきなんだ。"};
			}else{
				// From the second line on this matches the English of number 3, so edits to those
				// lines belong in 3, 4 and 28 together.
				message = new string[]{"I confirmed the death of the Dennis Brinkmannv.  Therefore, i was confirmed the bodies of Dennis and Kir.",
					"Not find the body of the leader, i guess he taken away by the elongated creature, or be yet in somewhere place.",
					"I'm alone on this planet. I can't contact to the company here, because radio waves can't receive and send it.",
					"Company...? Wait. If I were return to the company with death report only, get the boot with damage claim and i might live on the streets.",
					"If go home now, it's same sense as die here. But... i don't know the good idea now.",
					"So what is the best thing for me to do in this situation?"};
			}
		}else if(messageNumber == 28){
			// Number 28 keeps only the closing clause of the first line used by 3 and 4.
			if(SystemScript.language == LANGUAGE.jp){
			message = new string[]{"これでデニス、キールの遺体を確認した。",
				"リーダーの遺体が見つからないのは、長細い生命体とやらに持ち去られたか、まだ探していない場所にあるかのどちらかだな。",
				"俺はこの星で一人じゃないか。会社との連絡も、この星では電波が届かない。",
				"会社…？待てよ。もし調査員の死亡報告のみ持ち帰ってみろ？",
				"俺は任務失敗の損害賠償付きでクビになり路頭に迷うだろうな。",
				"今帰ればここで死ぬのと同じだ。だが…そんなことを言っている状態なのか？これからどうするべきなんだ。"};
			}else{
				message = new string[]{"Therefore, i was confirmed the bodies of Dennis and Kir.",
					"Not find the body of the leader, i guess he taken away by the elongated creature, or be yet in somewhere place.",
					"I'm alone on this planet. I can't contact to the company here, because radio waves can't receive and send it.",
					"Company...? Wait. If I were return to the company with death report only, get the boot with damage claim and i might live on the streets.",
					"If go home now, it's same sense as die here. But... i don't know the good idea now.",
					"So what is the best thing for me to do in this situation?"};
			}
		}else if(messageNumber == 5){
			// Message.select1BtnTap requests number 5 when skey is STORYKEY.secondItai. That path
			// sets endingflag and endingKind 2, so the tap after the last of these three lines
			// saves progress and loads the ending scene.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"そうだ。監視者が誰もいないなら、このままどこかの居住惑星へ逃げて、俺も死んだことにすれば…。",
					"一生隠れて生活することになるかもしれない。だがあの会社に帰るよりはマシだ。",
					"人間のいる星へ帰ろう。"
				};
			}else{
				// Three English lines match the three Japanese ones, and the run ends on the tap
				// after the third.
				message = new string[]{
					"that is so. If my observer isn't nobody, i might be a good idea to drop out somewhere. And disguise as own dead....",
						"I might have to be sneakily life forever. But it's better idea than going back to that company.",
					"i go home to the place to live human. "
				};
			}
		}else if(messageNumber == 6){
			// Message.select2BtnTap requests number 6 for the same STORYKEY.secondItai event.
			// endingflag stays unset there, so play resumes after these lines. With skey now
			// STORYKEY.secondItaiSelect, Message also calls SetStory.setMessage and clears tanmatu
			// goal 14.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"まだ調査が残っている。俺は、地図を完成させなければ帰れないんだ。",
					"憧れだった宇宙での仕事を続けていくために。"
				};
			}else{
				message = new string[]{
					"There are still investigation. I can go home if made the completed map.",
						"Because i longing to the work in the universe. "
				};
			}
		}else if(messageNumber == 7){
			// Number 7 is a single line, so the run ends on the first tap after it finishes
			// typing.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この惑星で歩行可能な箇所はすべて調査できたようだな。…これからどうする？俺はもう疲れた。"
				};
			}else{
				message = new string[]{
					"I finished survey all walking where possible in this planet. What is the best thing for me to do in this situation? I'm fed up."
				};
			}
		}else if(messageNumber == 8){
			// Message.select1BtnTap requests number 8 for STORYKEY.mapComp after storing
			// endingKind 1. These lines therefore end in the ending scene.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"調査結果を持って本部へ帰還する。それで俺は生き延びていけるんだ。これでいい。これからもずっと、な…。"
				};
			}else{
				message = new string[]{
					"I will return to headquarters have a survey results. So I'm survived. All right. Always will be, I...."
				};
			}
		}else if(messageNumber == 9){
			// Message.select2BtnTap requests number 9 for STORYKEY.mapComp after storing
			// endingKind 3. Each of its four lines is shown on its own tap before the ending scene
			// loads.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"これだけ会社のためにやってきたが、もうたくさんだ。人と関わるくらいなら、静かなこの星に居る方がずっといい。",
						"この星の危険区域は把握できたし、活動範囲を決めれば生活できるだろう。",
						"幸いこの星にはエネルギー源となる資源が存在している。食料も居住惑星に遠征して調達すればいい。",
						"一人は寂しいが、ここからは地球が見える。俺にはそれだけでいい。"
				};
			}else{
				message = new string[]{
					"Enough is enough that I work for only this company. I think best to live in this quiet planet than talk with people.",
						"I was able grasp about danger zone in this star. So if i determine the scope of activities, i might live in planet.",
						"Actually, there are resources to live energy source on this ground. also food can procure by go on expedition at the residence planet.",
						"It's lonely being alone..., but i can look at the earth here. That's all for now."
				};
			}
		}else if(messageNumber == 10){
			// Numbers 10 through 26 are short remarks of one or two lines each, with the same line
			// count in both languages.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"今の生命体はなんだ。とっさに応戦したが…他の調査員は無事だろうか…。"
				};
			}else{
				message = new string[]{
					"I don't know about just now fought creature. Does they safe now....?"
				};
			}
		}else if(messageNumber == 11){
			// Number 11 is the cold-area text and 12 the heat-area text. Their jelly counterparts
			// are 26 for cold resistance and 25 for heat resistance.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"雪か…。温度調節でバッテリーを多く消費するだろうし、長くは探索できないだろう。",
					"耐寒素材になるものがあれば話は別だが…。"
				};
			}else{
				message = new string[]{
					"It's snowing…. I think can’t long search, because Battery consume a lot of energy at a temperature adjustment here.",
						"If i have heat material, this place seach is easy..."
				};
			}
		}else if(messageNumber == 12){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"温度計の数値が異常に高いな。冷却機能でバッテリーを多く消費するだろう。",
					"耐熱素材になるものがあればな…。"
				};
			}else{
				message = new string[]{
					"it's an unusually heat, so the thermometer is high number. It will consume a lot of battery in the cooling function.",
						"If i have cold material, this place seach is easy..."
				};
			}
		}else if(messageNumber == 13){
			// Two lines in each language; the English keeps the Japanese order of remark first and
			// question second.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この柱は…何者かの手によって組み上げられているようだな。遺跡みたいなものか？",
						"この星にそんなことができる知的生命体が存在していた…あるいは、今も存在しているのか…？"
				};
			}else{
				message = new string[]{
					"I speculate this pillar... It was made by someone. Might be like ruins.",
						"creature was able to be built this pillar in this planet... or they exist here now...?"
				};
			}
		}else if(messageNumber == 14){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この化け物…今までのものより段違いに大きくないか？下手に刺激すると俺の命が危ない。"
				};
			}else{
				message = new string[]{
					"This monster is really biggest than other monsters. It's dangerous action in my life when attack that."
				};
			}
		}else if(messageNumber == 15){
			// The second line refers back to an investigator's record, with matching line counts
			// in Japanese and English.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この化け物の大きさ、キールの記録にあった生命体か？",
					"調査によれば、何かの血の匂いで敵対しなくなる…だったか。試してみるか？"
				};
			}else{
				message = new string[]{
					"This big monster, perhaps written by kir's record?",
				    "According to the survey,it ignore us when have something blood smell... was that? Try it now?"
				};
			}
		}else if(messageNumber == 16){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"なんだ、急に気分が悪くなってきた。遠くに長細い生命体が見える…引き返した方がいい気がする。"
				};
			}else{
				message = new string[]{
					"What? I’m not feeling so well suddenly.. can see Elongated creature... I think to better idea that turn back far away."
				};
			}
		}else if(messageNumber == 17){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"これがデニスの記録にあった「細長い生命体」か…。確か…リーダーの遺体を置いて逃げたと書いていたな…",
						"だめだ、ここにいると頭がおかしくなりそうだ。一度引いた方がいい。"
				};
			}else{
				// The escaped quotes keep the inner quotation marks inside the string literal. The
				// Japanese text uses 「」 brackets and needs no escaping.
				message = new string[]{
					"This \" elongated creature \" was written in the Dennis's record.... Sure... he ran away when left leader behind there...",
						"Yack, It's driving me crazy here. I want to run away."
				};
			}
		}else if(messageNumber == 18){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"これは仲間が使っていた水陸両用バギーだな。",
						"バッテリーを入れたらまだ動きそうだ。ここでエネルギーが無くなったんだろうか。"
				};
			}else{
				message = new string[]{
					"This is a amphibious buggy of members. ",
						"If i charged the battery, it may be move. I think energy of buggy was lost here."
				};
			}
		}else if(messageNumber == 19){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この物質転送装置は、バッテリーを使えば装置間を瞬時に移動できる。仲間が中継地点として設置したんだろう。"
				};
			}else{
				message = new string[]{
					"This substance transfer device, if i used the battery, can be moved between devices in an instant. Member might have set up as a relay point."
				};
			}
		}else if(messageNumber == 20){
			// Numbers 20 and 21 mirror each other, and each names a different investigator in its
			// second line.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"遺体を持って行って消えていった…。死体に興味を持つ習性は本当だったんだ。生贄ということか？",
						"デニス、許してくれ…。"
				};
			}else{
				message = new string[]{
					"Elongated creature vanished with bodies.... Does It mean for sacrifice? Rumor were true that interested in corpse. That overlooked me...?",
						"Dennis, please forgive me!"
				};
			}
		}else if(messageNumber == 21){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"遺体を持って行って消えていった…。生贄ということか？俺は助かったのか…？",
						"キール、許してくれ…。"
				};
			}else{
				message = new string[]{
					"Elongated creature disappeared with bodies.... Does It mean for sacrifice ? That overlooked me...?",
						"Kir, please forgive me!"
				};
			}
		}else if(messageNumber == 22){
			// Number 22 is the general return text. Numbers 23 and 24 say which body was carried
			// back.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"他の調査員の安否は未だに分からない。引き続き準備を整えて捜索しよう。"
				};
			}else{
				message = new string[]{
					"The safety of other investigators don't know yet. I should continue search after prepare."
				};
			}
		}else if(messageNumber == 23){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"キールを運んで宇宙船に戻ってきたが、他の調査員の安否は未だに分からない。",
						"引き続き準備を整えて捜索しよう。"
				};
			}else{
				message = new string[]{
					"Even though i came back to the spaceship carrying Kir, the safety of other investigators don't know yet.",
						"I should continue search after prepare."
				};
			}
		}else if(messageNumber == 24){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"デニスを運んで宇宙船に戻ってきたが、他の調査員の安否は未だに分からない。",
					"引き続き準備を整えて捜索しよう。"
				};
			}else{
				message = new string[]{
					"Even though i came back to the spaceship carrying Dennis, the safety of other investigators don't know yet.",
						"I should continue search after prepare."
				};
			}
		}else if(messageNumber == 25){
			// Numbers 25 and 26 are one line each and differ only in heat resistance versus cold
			// resistance.
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この生命体のゼリーは、耐熱強化に使えそうな気がする。回収しておこう。"
				};
			}else{
				message = new string[]{
					"Jelly of monster's body, I think I can use as the heat-resistant material. I should collect it."
				};
			}
		}else if(messageNumber == 26){
			if(SystemScript.language == LANGUAGE.jp){
				message = new string[]{
					"この生命体のゼリーは、耐寒強化に使えそうな気がする。回収しておこう。"
				};
			}else{
				message = new string[]{
					"Jelly of monster's body, I think I can use as the cold-resistant material. I should collect it."
				};
			}
		}
		// Returns the array from the matching branch, or the empty one set above. Every call
		// builds a new array, so a caller can keep or change it without affecting later calls.
		return message;
	}

}
