	/*
	 * Holds a scene array and an untyped field; Start and Update are empty.
	 */
	using UnityEngine;
	using UnityEngine.SceneManagement;

	[System.Serializable]
	public class SceneManagerTest : MonoBehaviour {
		public Scene[] scenes;
		public object scenes1;
		
		public virtual void Start () {}
		
		public virtual void Update () {}
	}
