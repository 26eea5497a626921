using UnityEngine;

[System.Serializable]
[SelectionBase]
public class FloaterTag : MonoBehaviour{
	/// <summary>
	/// Marker component; with SelectionBase, clicking a child in the scene view selects this
	/// object.
	/// </summary>
	public FloaterTag(){}

	void Start (){
	}
	
	// Update is called once per frame
	void Update (){
	}
}
