using UnityEngine;

[System.Serializable]
public class EditorNotes : MonoBehaviour{
	public EditorNotes(){}

	/// <summary>
	/// Text shown only in the inspector; it has no effect at runtime.
	/// </summary>
	[Multiline]
	public string note;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
