/*
 * At start, tells the FadeControl on this same object to play its fade-in. That component must be
 * present.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOnStart : MonoBehaviour{
	public FadeInOnStart(){}
	
	void Start (){
		FadeControl script = (FadeControl) gameObject.GetComponent(typeof(FadeControl));
		script.PlayFadeIn();
	} 
	
	void Update (){
	
	}
}
