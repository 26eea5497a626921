using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty world and its own data folder.</summary>
public abstract class World : IDisposable
{
	protected World()
	{
		Host.Reset();
		Host.dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.dataPath);
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Host.dataPath)) Directory.Delete(Host.dataPath, true);
	}

	/// <summary>An inactive object, as a scene holds it before it loads: add components, set their
	/// fields, then Activate it so that Awake sees the inspector's values.</summary>
	protected static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.position = position;
		return go;
	}

	protected static GameObject Prefab(string name)
	{
		return Host.MakePrefab(new GameObject(name));
	}

	protected static T Activate<T>(T c) where T : Component
	{
		c.gameObject.SetActive(true);
		return c;
	}

	protected static void Near(Vector3 want, Vector3 got, float tol = 1e-3f)
	{
		Assert.True(Vector3.Distance(want, got) < tol, "want " + want + " got " + got);
	}

	protected static void Press(string button) { Input.SetButton(button, true); Host.Frame(1); Input.SetButton(button, false); }

	static VirtualStick Stick()
	{
		return new VirtualStick { up_Button = new VirtualButton(), down_Button = new VirtualButton(), left_Button = new VirtualButton(), right_Button = new VirtualButton() };
	}

	// A slot of the MasterInput prefab.
	protected static VirtualController Pad(int number, bool active)
	{
		return new VirtualController { controllerNumber = number, active = active, ls = Stick(), rs = Stick(), dpad = Stick(),
			leftTrigger = Stick(), rightTrigger = Stick(), A_Button = new VirtualButton(), B_Button = new VirtualButton(),
			X_Button = new VirtualButton(), Y_Button = new VirtualButton(), lb_Button = new VirtualButton(), rb_Button = new VirtualButton(),
			back_Button = new VirtualButton(), start_Button = new VirtualButton(), lsClick_Button = new VirtualButton(), rsClick_Button = new VirtualButton() };
	}
}
