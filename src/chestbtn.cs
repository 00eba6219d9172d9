using UnityEngine;

/// <summary>
/// One chest slot on the chest screen (souko): shown as a bag slot with the chest stock; pushing a
/// filled slot selects it for moving to the bag.
/// </summary>
public class chestbtn : bagbtn {

	protected override int count(itemdata d){
		return d.Sstock;
	}

	public override void push(){
		if(data.name == null){
			return;
		}
		souko s = GetComponentInParent<souko>();
		// Mode 1 moves from the chest to the bag.
		s.selectIndex = System.Array.IndexOf(s.chestbtn, gameObject);
		setForcus();
		s.detail(data,1);
	}
}
