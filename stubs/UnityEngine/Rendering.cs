// Stand-in for Unity's renderers, materials, meshes, lights, cameras, probes and textures (data only): not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
	public enum ReflectionProbeType { }
	public enum ReflectionProbeMode { Realtime = 1 }
	public enum ReflectionProbeRefreshMode { }
	public enum ReflectionProbeTimeSlicingMode { }
	public enum ReflectionProbeClearFlags { Skybox = 1 }
}

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32 }
	public enum ProceduralProcessorUsage { One, All = 2 }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity returns null when no shader of that name
		/// exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// <summary>
		/// The shader argument is dropped, and property values are only stored for the getters to
		/// read back, whereas Unity's material feeds them to its shader.
		/// </summary>
		public Material(Shader shader) { }
		T Get<T>(string n) { object v; return values.TryGetValue(n, out v) ? (T)v : default(T); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetTextureScale(string name, Vector2 value) { values["scale" + name] = value; }
	}

	public class ProceduralMaterial : Material
	{
		internal ProceduralMaterial() : base(null) { }
		public static ProceduralProcessorUsage substanceProcessorUsage;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0], normals = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		[SerializeField] Material mat;
		public Material material { get { return mat ?? (mat = new Material(null)); } set { mat = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }
	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
		public void SetPosition(int index, Vector3 position) { while (points.Count <= index) points.Add(Vector3.zero); points[index] = position; }
	}

	public class Light : Behaviour { public float intensity = 1f, range = 10f; public Color color = Color.white; }
	public class LensFlare : Behaviour { public float brightness = 1f; }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
	}

	public class ReflectionProbe : Behaviour
	{
		public ReflectionProbeType type;
		public ReflectionProbeMode mode;
		public ReflectionProbeRefreshMode refreshMode;
		public ReflectionProbeTimeSlicingMode timeSlicingMode;
		public ReflectionProbeClearFlags clearFlags = ReflectionProbeClearFlags.Skybox;
		public float blendDistance = 1f, intensity = 1f, shadowDistance = 100f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int importance = 1, resolution = 128, cullingMask = -1;
		public bool boxProjection, hdr = true;
		public Vector3 size = new Vector3(10f, 10f, 10f), center;
		public Color backgroundColor;
	}

	/// <summary>
	/// Nothing is copied here, whereas Unity draws the source into dest through the material.
	/// </summary>
	public static class Graphics { public static void Blit(Texture source, RenderTexture dest, Material mat) { } }

	/// <summary>
	/// None of these calls draws anything here, unlike Unity's gizmos in the Scene view.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
