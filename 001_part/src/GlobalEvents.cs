/*
 * Holds scene-wide UnityEvents and a transition Animator, which other code reaches through the
 * static instance.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]

public class GlobalEvents : MonoBehaviour{
	[System.NonSerialized]
	public static GlobalEvents instance;

	public UnityEvent onFadeStart;
	public UnityEvent onFadeEnd;
	public UnityEvent onPause;
	public UnityEvent onUnpause;
	public UnityEvent onLevelComplete;
	public UnityEvent onPlayerTeleport;
	public UnityEvent onCutsceneStart;
	public UnityEvent onCutsceneEnd;

	public Animator transitionCanvas;
	
	public GlobalEvents(){}//init

    public void Awake (){
		MakeSingleton ();
	}

	void Start (){
	}
	
	// Update is called once per frame
	void Update (){
	}
	
	public virtual void MakeSingleton() {
		// The first instance to run Awake keeps the slot. Later ones stay alive but cannot be
		// reached through instance.
		if (instance == null)
			instance = this;
	}

}
