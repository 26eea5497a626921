/*
 * Opens the configured url in the system browser when OpenWebsiteLink is called.
 */
using UnityEngine;

[System.Serializable]
public class OpenLink : MonoBehaviour{
	public string url;

	public OpenLink(){
		url = "http://www.studio.example/";
	}
	
	public void OpenWebsiteLink(){
		Application.OpenURL(url);
	}
}
