/*
 * Spins the object each frame by rotationSpeed degrees per second on each local axis while
 * activated. The three public methods switch that flag.
 */
using UnityEngine;

[System.Serializable]
public class SimpleRotate2 : MonoBehaviour{

	public Vector3 rotationSpeed;
	public bool activated;

	public SimpleRotate2() {
		activated = true;
	}

	void Start (){
	}

	void Update (){
		if(activated)
			transform.localEulerAngles = this.transform.localEulerAngles + (Time.deltaTime * rotationSpeed);
	}

	public void Activated(bool act){
		activated = act;
	}

	public void Activate(){
		activated = true;
	}

	public void Deactivate(){
		activated = false;
	}
}
