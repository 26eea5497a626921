// Stand-in for Unity's Application, Screen, QualitySettings, Cursor and Caching (values only): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Application
	{
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Host.dataPath; } }
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;
		/// <summary>
		/// Only records and logs the URL here; Unity opens it with the system's default handler.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag here; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit() { quitRequested = true; }

		// Puts this file's statics back to their start values (for Host.Reset).
		internal static void ResetAll()
		{
			openedURLs.Clear(); quitRequested = false; AudioListener.pause = false;
			Screen.currentResolution = new Resolution { width = 1920, height = 1080 }; Screen.fullScreen = true;
			QualitySettings.vSyncCount = 1; QualitySettings.level = 0;
			Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one); GUI.depth = 0;
			ProceduralMaterial.substanceProcessorUsage = default(ProceduralProcessorUsage);
		}
	}

	public struct Resolution { public int width, height; }

	public class Screen
	{
		public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static bool fullScreen = true;
		public static int width { get { return currentResolution.width; } }
		public static int height { get { return currentResolution.height; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			currentResolution = new Resolution { width = width, height = height };
			fullScreen = fullscreen;
		}
	}

	public class QualitySettings
	{
		internal static int level;
		public static int vSyncCount = 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public class Caching
	{
		/// <summary>
		/// Always returns true without clearing anything; Unity deletes its cached AssetBundles.
		/// </summary>
		public static bool CleanCache() { return true; }
	}
}
