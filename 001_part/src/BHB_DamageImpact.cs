using UnityEngine;

[System.Serializable]
public class BHB_DamageImpact : MonoBehaviour{
	public BHB_DamageImpact(){}
	public ParticleSystem ps;
	public AudioSource sound;

	// Use this for initialization
	void Start (){
	}
	
	// Update is called once per frame
	void Update (){
	
	}

	/// <summary>
	/// Both ps and sound must be assigned in the inspector before this is called.
	/// </summary>
	public void PlayDamage(){
		ps.Play ();
		sound.Play ();
	}
}
