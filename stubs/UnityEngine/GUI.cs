// Stand-in for Unity's immediate-mode GUI (no drawing; Button answers the host's clicks): not Unity's code.
namespace UnityEngine
{
	public enum ScaleMode { ScaleToFit = 2 }

	public class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		public static int depth;

		// True when mouse button 0 went down this frame inside the rect (after matrix).
		public static bool Button(Rect position, Texture image)
		{
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0f));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0f));
			float x = Input.mousePos.x, y = Screen.height - Input.mousePos.y;
			return x >= Mathf.Min(a.x, b.x) && x <= Mathf.Max(a.x, b.x) && y >= Mathf.Min(a.y, b.y) && y <= Mathf.Max(a.y, b.y);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}
