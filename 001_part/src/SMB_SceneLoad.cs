/*
 * On entering an animator state, starts the scene load on the AutoLoadSceneV2 next to the
 * Animator.
 */
using UnityEngine;

[System.Serializable]
public class SMB_SceneLoad : StateMachineBehaviour{
	public SMB_SceneLoad(){}

	public override void OnStateEnter(Animator animator , AnimatorStateInfo stateInfo , int layerIndex ) {
		AutoLoadSceneV2 script = (AutoLoadSceneV2) animator.GetComponent(typeof(AutoLoadSceneV2));
		script.StartLoadScene();
	}
}
