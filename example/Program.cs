// Plays Unity's part for one short run: the main menu's Start button loads L_Level1, where the
// player walks, shoots the floater until it dies and the LevelGoal reports the mission complete.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Main drives the frames and the input; BuildMenu and BuildLevel are the scene builds the host
/// runs when each scene loads.
/// </summary>
static class Program
{
	/// <summary>
	/// Solid is every layer except the player's and the shots': (1 &lt;&lt; 8) | (1 &lt;&lt; 9) is
	/// 768, and ~768 clears only bits 8 and 9.
	/// </summary>
	const int PlayerLayer = 8, ShotLayer = 9, Solid = ~((1 << PlayerLayer) | (1 << ShotLayer));
	/// <summary>
	/// Set by the level goal's mission-complete listener; it ends the frame loop and makes the exit
	/// code 0.
	/// </summary>
	static bool complete;

	static int Main()
	{
		Host.Reset();
		// Application.persistentDataPath returns Host.dataPath, so files written there go to this
		// temporary folder.
		Host.dataPath = Path.Combine(Path.GetTempPath(), "game-example");
		// Build indexes follow the order of adding: MainMenu is 0 and L_Level1 is 1.
		Host.AddScene("MainMenu", BuildMenu);
		Host.AddScene("L_Level1", BuildLevel);
		// Called outside a frame, so the host builds MainMenu at once instead of at the end of a
		// frame.
		SceneManager.LoadScene("MainMenu");
		Host.Frame(2);
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ": clicking Start");
		Object.FindObjectOfType<MenuMain>().buttonStart.onClick.Invoke();
		Host.Frame(1);
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ": walking right, then firing");
		Transform player = GameObject.Find("Player Avatar").transform;
		HealthScript floater = Object.FindObjectOfType<FloaterTag>().GetComponent<HealthScript>();
		LevelGoal goal = LevelGoal.instance;
		string last = null;
		// At most 1200 frames, which is 20 seconds at the default 1/60 s step, stopping as soon as
		// the goal reports completion.
		for (int f = 0; f < 1200 && !complete; f++)
		{
			// Holds the stick right for the first 40 frames, about 0.67 s, then lets go.
			Input.SetAxis("1 Left Stick X", f < 40 ? 1f : 0f);
			// From frame 60 the trigger is held for 10 frames out of every 20: down for frames 60
			// to 69, up for 70 to 79, down again for 80 to 89.
			Input.SetAxis("1 Right Trigger", f >= 60 && f % 20 < 10 ? 1f : 0f);
			Host.Frame();
			HealthBasic h = floater.healthBasic;
			// Remaining health is clamped at 0: a floater with health 3 and damage 2 shows 1/3.
			string line = string.Format("player x={0:F0} y={1:F0} | floater health {2}/{3} | HUD \"{4}\" \"{5}\" | mission {6}",
				player.position.x, player.position.y, Mathf.Max(0f, h.health - h.damage), h.health,
				goal.hudDisplayFloaters.text, goal.hudDisplayLives.text, complete ? "complete" : "in progress");
			// The assignment inside the call updates last, so a line prints only when some shown
			// value has changed.
			if (line != last) Console.WriteLine(string.Format("t={0:F2}s  {1}", Time.time, last = line));
		}
		// Exit code 0 when the mission completed, 1 when all 1200 frames ran out first.
		return complete ? 0 : 1;
	}

	// An object as a scene holds it before load: a root starts inactive (add components, set fields, then activate it).
	static GameObject Obj(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// Children stay active, so they wake along with their root; false keeps the given position
		// local to the parent.
		if (parent == null) go.SetActive(false); else go.transform.SetParent(parent, false);
		go.transform.localPosition = position;
		return go;
	}

	static VirtualStick Stick()
	{
		return new VirtualStick { up_Button = new VirtualButton(), down_Button = new VirtualButton(), left_Button = new VirtualButton(), right_Button = new VirtualButton() };
	}

	// A gamepad slot as the MasterInput prefab holds it; only player 1's is active.
	static VirtualController Pad(int number)
	{
		return new VirtualController { controllerNumber = number, active = number == 1, ls = Stick(), rs = Stick(), dpad = Stick(),
			leftTrigger = Stick(), rightTrigger = Stick(), A_Button = new VirtualButton(), B_Button = new VirtualButton(),
			X_Button = new VirtualButton(), Y_Button = new VirtualButton(), lb_Button = new VirtualButton(), rb_Button = new VirtualButton(),
			back_Button = new VirtualButton(), start_Button = new VirtualButton(), lsClick_Button = new VirtualButton(), rsClick_Button = new VirtualButton() };
	}

	static void BuildMenu()
	{
		GameObject state = Obj("GameState", Vector3.zero);
		state.AddComponent<FileGameSave>().fileName = "Profile";
		state.AddComponent<StateMainMenu>().dataKey = "MainMenu";
		state.SetActive(true);
		GameObject canvas = Obj("Canvas", Vector3.zero);
		MenuMain menu = canvas.AddComponent<MenuMain>();
		menu.panel = Obj("Main Panel", Vector3.zero, canvas.transform);
		menu.buttonStart = Obj("Start", Vector3.zero, menu.panel.transform).AddComponent<Button>();
		menu.buttonQuit = Obj("Quit", Vector3.zero, menu.panel.transform).AddComponent<Button>();
		canvas.SetActive(true);
	}

	static void BuildLevel()
	{
		GameObject input = Obj("MasterInput", Vector3.zero);
		input.AddComponent<MasterInput>().allControllers = new[] { Pad(1), Pad(2), Pad(3), Pad(4) };
		input.SetActive(true);

		GameObject floor = Obj("Floor", new Vector3(0, -0.5f, 0));
		// Centred at y -0.5 with a height of 1, the floor's top is at y 0, and it spans x from -50
		// to 50.
		floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 10);
		floor.SetActive(true);

		// Prefabs: the player's local camera rig and the blaster's projectile.
		GameObject cam = Host.MakePrefab(new GameObject("LocalCam"));
		Obj("Camera", Vector3.zero, cam.transform);
		GameObject shot = Host.MakePrefab(new GameObject("Projectile"));
		shot.layer = ShotLayer;
		shot.AddComponent<SphereCollider>().radius = 0.2f;
		shot.GetComponent<SphereCollider>().isTrigger = true;
		shot.AddComponent<Rigidbody>().useGravity = false;
		GenericProjectile projectile = shot.AddComponent<GenericProjectile>();
		projectile.limitLife = true;
		projectile.limitLifeTimer.duration = 3;
		GenericTrigger trigger = shot.AddComponent<GenericTrigger>();
		trigger.layerMask = Solid;
		trigger.OnEnter.AddListener(projectile.TriggerDeath);

		GameObject player = Obj("Player Avatar", new Vector3(0, 1, 0));
		player.tag = "Player";
		player.layer = PlayerLayer;
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		player.AddComponent<CapsuleCollider>();
		StandardCharacter2D character = player.AddComponent<StandardCharacter2D>();
		character.localCam.cameraPrefab = cam;
		// Must match the name of the child added to the camera prefab above.
		character.localCam.localCamName = "Camera";
		character.movement.active = true;
		character.movement.moveStats.moveSpeed = 5;
		// Both masks leave out the player's own layer, so these casts do not hit its own capsule.
		character.movement.floorRaycast.mask = Solid;
		character.movement.floorRaycast.isHitDistance = 0.6f;
		character.movement.wallRaycast.mask = Solid;
		character.movement.wallRaycast.isHitDistance = 0.3f;
		player.AddComponent<SCPlayerController>().character = character;
		player.AddComponent<HealthScript>().healthBasic.health = 10;
		GameObject weapons = Obj("Weapons", Vector3.zero, player.transform);
		Weapon_Selector selector = weapons.AddComponent<Weapon_Selector>();
		GameObject gun = Obj("Blaster", new Vector3(0, 0.3f, 0.7f), weapons.transform);
		Weapon_Blaster blaster = gun.AddComponent<Weapon_Blaster>();
		blaster.launcher.firespot = gun.transform;
		blaster.launcher.projectile.prefab = shot;
		// ObjectPool.Spawn returns null while all 5 copies are active, so no more than 5 shots
		// exist at once.
		blaster.launcher.projectile.amount = 5;
		blaster.launcher.randomOffset = 0.1f;
		blaster.launcher.randomRotation = 0.5f;
		blaster.shootCooldown.duration = 0.25f;
		blaster.damage.damage = 1;
		selector.allWeapons.Add(new WeaponSlot { name = "Blaster", weaponObject = gun, unlockState = true });
		player.SetActive(true);

		GameObject spawner = Obj("Player Spawner", new Vector3(0, 1, 0));
		PlayerSpawn spawn = spawner.AddComponent<PlayerSpawn>();
		spawn.spawnPoint = spawner.transform;
		// The pool holds the existing player, not copies: with no prefab, Start adds nothing, and
		// Spawn can only reuse the player once it is inactive.
		spawn.pool.pooledObjects.Add(player);
		spawner.SetActive(true);

		GameObject floater = Obj("Floater", new Vector3(8, 1.3f, 0));
		floater.AddComponent<FloaterTag>();
		// At x 8, the 1.5-unit box spans x 7.25 to 8.75 and y 0.55 to 2.05.
		floater.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1.5f);
		HealthScript health = floater.AddComponent<HealthScript>();
		// Damage accumulates, so at the blaster's damage of 1, three hits bring it to this health
		// of 3.
		health.healthBasic.health = 3;
		health.healthBasic.damageCooldown.duration = 0.1f;
		floater.SetActive(true);

		GameObject hud = Obj("HUD", Vector3.zero);
		Text floatersText = Obj("Floaters", Vector3.zero, hud.transform).AddComponent<Text>();
		Text livesText = Obj("Lives", Vector3.zero, hud.transform).AddComponent<Text>();
		hud.SetActive(true);
		GameObject goalObject = Obj("Level Goal", Vector3.zero);
		LevelGoal goal = goalObject.AddComponent<LevelGoal>();
		goal.required = 1;
		goal.hudDisplayFloaters = floatersText;
		goal.hudDisplayLives = livesText;
		goal.onMissionComplete.AddListener(() => complete = true);
		goalObject.SetActive(true);
	}
}
