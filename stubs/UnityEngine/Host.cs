// Stand-in for Unity's player loop (frames, lifecycle calls, coroutines, destruction, scenes) and the
// hooks a host (the example, the tests) uses to play Unity's part: not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		/// <summary>
		/// Stored but never read here; Unity uses priority to order pending asynchronous loads.
		/// </summary>
		public int priority { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Internal here; Unity's Time.frameCount is public and read-only.
		/// </summary>
		internal static int frameCount;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, with a text prefix for warnings and errors; Unity sends these
		/// to its Console and log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>The host's side of the engine: frames, prefabs, scenes, data folder, reset.</summary>
	public static class Host
	{
		public static float frameStep = 1f / 60f;
		public static string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int activeScene = -1, sceneToLoad = -1;
		static float fixedDue;
		static bool inFrame;

		/// <summary>Every component of every live object that is not a prefab, active or not.</summary>
		public static IEnumerable<Component> AllComponents
		{ get { return objects.Where(g => !g.destroyed && !g.InPrefab).SelectMany(g => g.components.Where(c => !c.destroyed)).ToList(); } }

		/// <summary>Marks an object (and its children) as a prefab: out of the scene, no lifecycle calls.
		/// Mark it before adding components so that none of them wakes.</summary>
		public static GameObject MakePrefab(GameObject go) { go.prefab = true; go.keep = true; return go; }

		/// <summary>Adds a scene to the build list; build creates its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Clears the whole world: objects, scenes, coroutines, time, input.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); routines.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); scenes.Clear(); loads.Clear();
			activeScene = sceneToLoad = -1; fixedDue = 0f; inFrame = false; frameStep = 1f / 60f;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			Input.ResetAll();
			Application.ResetAll();
			Physics.ResetAll();
		}

		/// <summary>Runs n frames.</summary>
		public static void Frame(int n = 1)
		{
			for (int i = 0; i < n; i++) OneFrame();
		}

		static void OneFrame()
		{
			inFrame = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = frameStep;
			// Each frame lasts exactly frameStep, 1/60 s unless changed, scaled by timeScale;
			// Unity measures the real time between frames.
			float dt = frameStep * Time.timeScale;
			Time.time += dt;
			foreach (AsyncOperation op in loads.ToList())
			{
				// Progress rises by 0.3 a frame, so a load takes three frames (0.3, 0.6, then 0.9)
				// and activates on the third if allowed. Unity reports real loading progress, and
				// like here it holds at 0.9 while activation is off.
				op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f && op.allowSceneActivation) { loads.Remove(op); LoadNow(op.scene); op.progress = 1f; op.isDone = true; }
			}
			RunStarts();
			fixedDue += dt;
			while (fixedDue >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0f)
			{
				fixedDue -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Resume(c => c.wait is WaitForFixedUpdate);
			}
			Time.deltaTime = dt;
			Each("Update");
			Resume(c => c.wait == null && c.frame < Time.frameCount
				|| c.wait is WaitForSeconds && Time.time >= c.until && c.frame < Time.frameCount
				|| c.wait is Coroutine && ((Coroutine)c.wait).done
				|| c.wait is AsyncOperation && ((AsyncOperation)c.wait).isDone);
			Each("LateUpdate");
			Render();
			// OnGUI runs once per frame here; Unity can call it several times a frame, once for
			// each GUI event.
			Each("OnGUI");
			EndFrame();
			inFrame = false;
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (sceneToLoad >= 0) { int s = sceneToLoad; sceneToLoad = -1; LoadNow(s); }
		}

		// As the renderer does after each enabled camera draws: its object's effects get the picture.
		static void Render()
		{
			foreach (Camera cam in AllComponents.OfType<Camera>().Where(c => c.Runs).ToList())
			{
				// Each effect gets two new textures with nothing drawn in them; in Unity the
				// source holds the camera's rendered picture.
				object[] images = { new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32), new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32) };
				foreach (Component c in cam.gameObject.components.Where(c => c is Behaviour && c.Runs && c.awoken).ToList())
				{
					MethodInfo m = Find(c.GetType(), "OnRenderImage", 2);
					if (m != null) m.Invoke(c, images);
				}
			}
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				List<Component> now = pendingStart.ToList();
				pendingStart.Clear();
				foreach (Component c in now)
					if (!c.started && c.Runs) { c.started = true; Call(c, "Start", null, false); }
			}
		}

		static void Each(string method)
		{
			foreach (Component c in AllComponents)
				if (c.Runs && c.awoken)
				{
					if (!c.started) { c.started = true; Call(c, "Start", null, false); }
					if (c.Runs) Call(c, method, null, false);
				}
		}

		// ---- lifecycle ----

		internal static void Wake(List<Component> list)
		{
			foreach (Component c in list)
				if (!c.awoken && !c.destroyed && c.gameObject.Live) { c.awoken = true; Call(c, "Awake", null, false); }
			foreach (Component c in list)
				if (c.awoken && c.Runs) Enable(c);
		}

		internal static void Enable(Component c)
		{
			if (!c.started && !pendingStart.Contains(c)) pendingStart.Add(c);
			Call(c, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool wasLive)
		{
			if (!wasLive && go.Live) Wake(go.Tree().SelectMany(g => g.components).Where(c => c.gameObject.Live).ToList());
			else if (wasLive && !go.Live)
				foreach (Component c in ActiveTree(go).SelectMany(g => g.components).ToList())
				{
					if (c is MonoBehaviour) Stop((MonoBehaviour)c, r => true);
					if (c.awoken && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "OnDisable", null, false);
				}
		}

		// go and the descendants that were active below it
		static IEnumerable<GameObject> ActiveTree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				if (c.gameObject.active) foreach (GameObject g in ActiveTree(c.gameObject)) yield return g;
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
			return methods[key] = m;
		}

		/// <summary>Calls a method by name (0 or 1 parameter, any access); IEnumerator ones start as coroutines.</summary>
		internal static bool Call(object target, string name, object arg, bool withArg)
		{
			MethodInfo m = withArg ? Find(target.GetType(), name, 1) : null;
			if (m != null && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) m = null;
			if (m == null && (m = Find(target.GetType(), name, 0)) == null) return false;
			object r;
			try { r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is IEnumerator && target is MonoBehaviour) Start((MonoBehaviour)target, (IEnumerator)r, name);
			return true;
		}

		// ---- coroutines ----

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, method = method, root = routine, frame = Time.frameCount };
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in routines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; routines.Remove(c); }
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in routines.ToList())
				if (!c.done && ready(c)) Step(c);
		}

		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext())
				{
					c.stack.Pop();
					continue;
				}
				if (c.done) return;
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool wasLive = go.Live;
				if (wasLive) { go.active = false; ActiveChanged(go, true); go.active = true; }
				foreach (GameObject g in go.Tree().ToList())
				{
					foreach (Component c in g.components.ToList())
					{
						if (c is MonoBehaviour) Stop((MonoBehaviour)c, r => true);
						if (c.awoken) Call(c, "OnDestroy", null, false);
					}
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is MonoBehaviour) Stop((MonoBehaviour)comp, r => true);
				if (comp.awoken && comp.Runs) Call(comp, "OnDisable", null, false);
				if (comp.awoken) Call(comp, "OnDestroy", null, false);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent, bool world, Action<Transform> place)
		{
			if (original is ScriptableObject)
			{
				Object so = (Object)Serializer.Copy(original, new Dictionary<object, object>());
				so.name = original.name + "(Clone)";
				return so;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> srcTree = src.Tree().ToList();
			foreach (GameObject g in srcTree)
			{
				GameObject copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
				map[g] = copy;
				map[g.transform] = copy.transform;
				foreach (Component c in g.components)
					if (!(c is Transform))
					{
						Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
						cc.Attach(copy);
						map[c] = cc;
					}
			}
			GameObject root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			foreach (GameObject g in srcTree)
			{
				GameObject copy = (GameObject)map[g];
				if (g != src) copy.transform.SetParent((Transform)map[g.transform.parent], false);
				copy.transform.localPosition = g.transform.localPosition;
				copy.transform.localRotation = g.transform.localRotation;
				copy.transform.localScale = g.transform.localScale;
				foreach (Component c in g.components)
					if (!(c is Transform))
					{
						Component cc = (Component)map[c];
						Serializer.CopyFields(c, cc, map);
						Serializer.Fill(cc);
						copy.components.Add(cc);
					}
			}
			if (src.transform.parent != null && parent == null)
			{ root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
			if (parent != null) root.transform.SetParent(parent, false);
			if (place != null) place(root.transform);
			if (root.Live) Wake(root.Tree().SelectMany(g => g.components).ToList());
			return original is GameObject ? (Object)root : (Object)map[original];
		}

		// ---- scenes ----

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static void LoadLater(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " is not in the build list"); return; }
			// Outside a frame the scene loads at once here; Unity's LoadScene always finishes in
			// the next frame.
			if (inFrame) sceneToLoad = index; else LoadNow(index);
		}

		internal static void LoadNow(int index)
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep && !g.destroyed).ToList()) DestroyNow(g);
			activeScene = index;
			scenes[index].Value();
			foreach (Component c in AllComponents.ToList())
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Call(c, "OnLevelWasLoaded", index, true);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only Single exists here and the mode argument is ignored; Unity also offers Additive
	/// loading.
	/// </summary>
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		internal int index;
		public string name { get { return index < 0 ? "" : Host.scenes[index].Key; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { index = Host.activeScene }; }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Host.LoadLater(sceneBuildIndex); }
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.LoadLater(Host.SceneIndex(sceneName)); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneBuildIndex };
			if (sceneBuildIndex >= 0 && sceneBuildIndex < Host.scenes.Count) Host.loads.Add(op);
			else Debug.LogError("Scene " + sceneBuildIndex + " is not in the build list");
			return op;
		}
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return LoadSceneAsync(Host.SceneIndex(sceneName), mode); }
	}
}
