/*
 * Draws three link buttons and an optional title image with the immediate-mode GUI, in edit mode
 * too. Positions come from a 1920×1080 layout that is scaled to the current screen.
 */
using UnityEngine;

[System.Serializable]

[ExecuteInEditMode]
public class GUILinks : MonoBehaviour{
	public bool open;
	public bool BHBTitleOpen;
	public Texture2D BHBTitle;
	public Texture2D BHB;
	public Texture2D facebook;
	public Texture2D indieDB;
	public Texture2D youtube;
	
	public GUILinks(){
		open = true;
		defaultWidth = 1920.0f;
		defaultHeight = 1080.0f;
	}
	

	float defaultWidth;
	float defaultHeight;
	Vector3 scale;
	
	void Start () {
		
	}
	
	void Update () {
	
	}

	void OnGUI(){
		SocialMediaLinks();
	}

	public void SocialMediaLinks(){
		//resize the GUI based on the window screen
		scale.x = Screen.width / defaultWidth;
		scale.y = Screen.height / defaultHeight;
		scale.z = 1;
		// The previous matrix is saved and restored at the end, so other OnGUI code does not
		// inherit this scaling.
		Matrix4x4 prevMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		float tempW = defaultWidth / 100.0f;
		float tempH = defaultHeight / 100.0f;

		// The buttons show only while open is true. Each one opens its link in the system browser
		// when clicked.
		if(this.open){
			//IndieDB
			if(GUI.Button(new Rect(tempW * 5.0f , tempH * 75.0f , 80,80), this.indieDB)){
				Application.OpenURL("http://www.indiedb.com/games/samplegame");
			}

			//FACEBOOK
			if(GUI.Button(new Rect(tempW * 10.0f , tempH * 75.0f , 80,80),this.facebook)){
				Application.OpenURL("https://www.facebook.com/SampleGame?ref=hl");
			}

			//YOUTUBE
			if(GUI.Button(new Rect(tempW * 15.0f , tempH * 75.0f ,80,80), this.youtube)){
				Application.OpenURL("http://www.youtube.com/user/SampleGame");
			}
		}

		if (this.BHBTitleOpen) {
			GUI.DrawTexture (new Rect (tempW * 5.0f , tempH * 0.0f , 450 , 450 ), this.BHBTitle, ScaleMode.ScaleToFit, true, 0);
		}

		GUI.depth = -2;

		GUI.matrix = prevMat;
	}

}
