/*
 * Calls the character's attack1, attack2 or attack3 once per loop of the matching animator state,
 * when the loop's progress passes 0.7 for attack1 or 0.6 for the others.
 */
using UnityEngine;
using UnityEngine.UI;

public class animattack : StateMachineBehaviour

{
	private int a1;
	private int a2;
	private int a3;

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (stateInfo.IsName ("attack1")) {
			//======== 無理やり処理する ======
			if ((stateInfo.normalizedTime % 1) > 0.7f) {
				if (a1 == 0) {
					GameObject.Find ("character").GetComponent<attack> ().attack1 ();
				}

				a1 = 1;
			} else {
				a1 = 0;
			}
		}

		if (stateInfo.IsName ("attack2")) {
			if ((stateInfo.normalizedTime % 1) > 0.6f) {

				if (a2 == 0) {
					GameObject.Find ("character").GetComponent<attack> ().attack2 ();
				}
				a2 = 1;
			} else {
				a2 = 0;
			}
		}

		if (stateInfo.IsName ("attack3")) {
			if ((stateInfo.normalizedTime % 1) > 0.6f) {

				if (a3 == 0) {
					GameObject.Find ("character").GetComponent<attack> ().attack3 ();
				}
				a3 = 1;
			} else {
				a3 = 0;
			}
		}
	}
}
