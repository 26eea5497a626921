/*
 * Turns its GameObject off once duration seconds of frame time have passed since it was last
 * enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ac : MonoBehaviour{

	float currentTime = 0.0f;
	public float duration;

	public ac(){
		duration = 5.0f;
	}

	// Use this for initialization
	void Start (){
		
	}
	
	// Update is called once per frame
	void Update (){
		
	}

	void OnEnable(){
		// Stopping first means each re-enable restarts the countdown from zero rather than running
		// two at once.
		StopCoroutine("AutoDisable");
		StartCoroutine("AutoDisable");
	}

	public IEnumerator AutoDisable(){
		currentTime = 0.0f;
		while (currentTime < duration) {
			currentTime += Time.deltaTime;
			yield return null;
		}
		gameObject.SetActive (false);
	}

	
}
