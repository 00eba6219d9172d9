using UnityEngine;

/// <summary>
/// The character's strikes, fired by animattack partway through each attack state on the enemy
/// move.nearObj holds: attack1 the gun, attack2 the knife, attack3 the stone (weaponbtn modes 1, 2
/// and 3).
/// </summary>
public class attack : MonoBehaviour {

	void Start () {
		// The knife level is saved by kyoka along with MAXKnife, so it is read back here, as HP and
		// battery read back their levels.
		mainstatus.MAXKnife = SaveData.GetInt (KeyHelper.getKey (KEY.initKnifeLevel), 1);
	}

	//銃
	public void attack1 () {
		GameObject enemy = GetComponent<move> ().nearObj;
		if (enemy) {
			// Each shot uses the suit battery.
			battery.BatteryDM (1);
			enemy.GetComponent<enemyAI> ().enemyHP -= 1;
		}
	}

	//ナイフ
	public void attack2 () {
		GameObject enemy = GetComponent<move> ().nearObj;
		if (enemy) {
			// The knife hits as hard as its level.
			enemy.GetComponent<enemyAI> ().enemyHP -= mainstatus.MAXKnife;
		}
	}

	//石
	public void attack3 () {
		GameObject enemy = GetComponent<move> ().nearObj;
		if (enemy) {
			// Each throw uses one stone (id 17); with none left nothing is thrown.
			foreach (itemdata itemdata in itemlist.item) {
				if (itemdata.id == 17 && itemdata.Istock > 0) {
					Inventory.itemupdate (itemdata, 2, new int[] { 1 });
					enemy.GetComponent<enemyAI> ().enemyHP -= 1;
					break;
				}
			}
		}
	}
}
