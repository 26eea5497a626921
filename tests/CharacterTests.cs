/*
 * Xunit tests for character controllers, gamepad and mouse input, gravity zones, moving platforms
 * and debug tools, driven frame by frame. Shared builders make a floor, a MasterInput with two
 * pads, and a side-scrolling StandardCharacter2D whose camera prefab has named children. Tests set
 * axes and buttons, which stay held until the test changes them, then advance Host.Frame and check
 * positions, facing, velocities, animator parameters and controller state. Time is 1/60 s per
 * frame, so speeds of 5 give about 5 units per 60 frames.
 */
using OBVIVAN.TestScripts;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CharacterTests : World
{
	static MasterInput Gamepad()
	{
		MasterInput mi = Obj("MasterInput").AddComponent<MasterInput>();
		// Pad 2 is built with false and is expected to ignore its axes: J09 checks that its stick
		// stays at 0.
		mi.allControllers = new[] { Pad(1, true), Pad(2, false) };
		return mi;
	}

	static void Floor()
	{
		// A floor 100 wide and 1 thick, with its top surface at y = 0.
		Activate(Obj("Floor", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>()).size = new Vector3(100, 1, 10);
	}

	static GameObject Child(GameObject parent, string name)
	{
		// The child sits at the parent's origin and is switched on at once, so it is live without
		// a separate Activate.
		GameObject go = Obj(name, default(Vector3), parent.transform);
		go.SetActive(true);
		return go;
	}

	// A side-scroller character (layer 8) whose sensors see layer 0; its camera prefab has children Rig and Camera.
	static StandardCharacter2D Character(string name, Vector3 pos, string camName = "Camera")
	{
		GameObject cam = Prefab("LocalCam");
		Child(cam, "Rig"); Child(cam, "Camera");
		GameObject go = Obj(name, pos);
		// Layer 8 keeps the character out of its own sensors, whose mask 1 sees only layer 0.
		go.layer = 8;
		// Freezing z keeps the body on the side-scrolling plane.
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		go.AddComponent<CapsuleCollider>();
		StandardCharacter2D c = go.AddComponent<StandardCharacter2D>();
		c.localCam.cameraPrefab = cam;
		c.localCam.localCamName = camName;
		CharacterMovementSidescroller m = c.movement;
		m.active = true; m.moveStats.moveSpeed = 5; m.moveStats.jumpSpeed = 5;
		// These ray lengths and the layer-0 mask decide when the character counts as grounded or
		// against a wall.
		m.floorRaycast.isHitDistance = 0.6f; m.wallRaycast.isHitDistance = 0.3f;
		m.floorRaycast.mask = m.wallRaycast.mask = 1;
		return c;
	}

	[Fact]
	public void J09_MasterInput_reads_gamepad_into_virtual_controllers()
	{
		MasterInput mi = Activate(Gamepad());
		// A first frame with no input, before any axis or button is set.
		Host.Frame(1);
		Input.SetAxis("1 Left Stick X", 1); Input.SetAxis("2 Left Stick X", 1);
		Input.SetButton("1 A Button", true);
		Host.Frame(1);
		// controllers is static, and its entries are the same objects as allControllers.
		VirtualController p1 = MasterInput.controllers[0];
		Assert.Same(mi.allControllers[0], p1);
		// Pushing the stick right marks the stick as in use and also acts as a right button. Down
		// and stay are both true on the first frame.
		Assert.True(p1.ls.onStick && p1.ls.right_Button.onButtonDown && p1.A_Button.onButtonDown && p1.A_Button.onButtonStay);
		Assert.Equal(0f, MasterInput.controllers[1].ls.stickValues.x);
		Host.Frame(1);
		// Down lasts one frame. Stay continues while the input is held.
		Assert.False(p1.ls.right_Button.onButtonDown || p1.A_Button.onButtonDown);
		Assert.True(p1.ls.right_Button.onButtonStay && p1.A_Button.onButtonStay);
		Input.SetAxis("1 Left Stick X", 0); Input.SetButton("1 A Button", false);
		Host.Frame(1);
		// Releasing gives a one-frame up, and stay and onStick clear.
		Assert.True(p1.ls.right_Button.onButtonUp && p1.A_Button.onButtonUp);
		Assert.False(p1.ls.right_Button.onButtonStay || p1.A_Button.onButtonStay || p1.ls.onStick);
	}

	[Fact]
	public void J10_SidescrollerPlayer_jumps_walks_turns_from_a_wall_falls_off_a_ledge_and_feeds_animator()
	{
		// A ledge 8 wide centred at 0, with its top at y = 0 and its edges at x = ±4.
		Activate(Obj("Ledge", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>()).size = new Vector3(8, 1, 10);
		// A wall from x 3.5 to 4.5 standing on the ledge's right end, so walking right stops
		// before the edge.
		Activate(Obj("Wall", new Vector3(4, 1, 0)).AddComponent<BoxCollider>()).size = new Vector3(1, 2, 10);
		Activate(Gamepad());
		StandardCharacter2D c = Character("Player", new Vector3(0, 1, 0));
		c.movement.moveStats.rotateSpeed = 60; // turns within a frame
		c.gameObject.AddComponent<SCPlayerController>().character = c;
		Animator anim = c.anim.animator = c.gameObject.AddComponent<Animator>();
		c.anim.active = true;
		Activate(c);
		Transform t = c.transform;
		// Ten frames to settle onto the ledge.
		Host.Frame(10);
		Input.SetButton("1 A Button", true);
		Host.Frame(1);
		Assert.True(anim.GetBool("JumpButtonDown"));
		Host.Frame(10);
		// The character started at y = 1, so being above 1.3 after ten frames shows the jump took
		// off.
		Assert.True(t.position.y > 1.3f && !anim.GetBool("isGrounded"), "jump: " + t.position);
		Input.SetButton("1 A Button", false);
		Host.Frame(60);
		Input.SetAxis("1 Left Stick X", 1);
		Host.Frame(60);
		// The wall stops the walk short of x 4. The turn to face +x completes because rotateSpeed
		// is 60.
		Assert.True(t.position.x > 2 && t.forward.x > 0.9f, "right: " + t.position + " " + t.forward);
		Assert.True(anim.GetBool("stickMoving") && anim.GetBool("isGrounded"));
		Assert.Equal(1f, anim.GetFloat("leftStickTilt"));
		float x = t.position.x;
		Input.SetAxis("1 Left Stick X", -1);
		Host.Frame(60);
		// Walking left from the wall for a second at speed 5 covers between 1 and 6 units and
		// turns the character to face -x.
		Assert.True(t.position.x < x - 1 && t.position.x > x - 6 && t.forward.x < -0.9f, "left from the wall: " + t.position + " " + t.forward);
		BasicSensor sweep = new BasicSensor { isHitDistance = 9 };
		// Sweeps the body up to 9 units to the right. Hitting the wall more than 1 unit away
		// confirms the character has left it.
		sweep.SendRBSweep(c.GetComponent<Rigidbody>(), Vector3.right);
		Assert.True(sweep.isHit && sweep.hitInfo.collider.name == "Wall" && sweep.distance > 1, "sweep: " + sweep.distance);
		// Another second left carries the character past the ledge's left edge at -4, so it drops
		// below y 0.5 and is no longer grounded.
		Host.Frame(60);
		Assert.True(t.position.y < 0.5f && !anim.GetBool("isGrounded"), "off the ledge: " + t.position);
	}

	[Fact]
	public void J11_AIBot_walks_to_player_jumps_and_attacks_in_reach()
	{
		Floor();
		// The player stands 4 units left of the bot and is 3 tall. It is on layer 8, which
		// targetMask 1 << 8 selects.
		GameObject player = Obj("Player", new Vector3(-4, 1.5f, 0));
		player.tag = "Player"; player.layer = 8;
		Activate(player.AddComponent<BoxCollider>()).size = new Vector3(1, 3, 1);
		StandardCharacter2D c = Character("Bot", new Vector3(0, 1, 0));
		SCAIBotController bot = c.gameObject.AddComponent<SCAIBotController>();
		bot.character = c; bot.targetMask = 1 << 8;
		// Random behaviours are off, so the bot heads straight for its target.
		bot.randomDirectionChange.active = bot.randomSpeedChange.active = bot.randomStop.active = false;
		// The bot retargets every 0.1 s and jumps every 0.3 s, with no random spread on either.
		bot.updateTargetPosition.time = 0.1f; bot.updateTargetPosition.randomRange = 0;
		bot.jumpBehavior.time = 0.3f; bot.jumpBehavior.randomRange = 0;
		AIBotAnimatorEvents events = c.gameObject.AddComponent<AIBotAnimatorEvents>();
		events.character = c;
		events.meleeWeapon = Child(c.gameObject, "Claw");
		Weapon_Melee claw = events.meleeWeapon.AddComponent<Weapon_Melee>();
		claw.shootCooldown.duration = 1;
		Activate(c);
		float top = 0;
		// Runs up to 180 frames, stopping on the first frame the bot presses B. top keeps the
		// highest y reached, to prove the bot jumped on the way.
		for (int i = 0; i < 180 && !bot.controllerOutput.B_Button.onButtonDown; i++) { Host.Frame(1); top = Mathf.Max(top, c.transform.position.y); }
		Assert.True(bot.controllerOutput.B_Button.onButtonDown, "never reached: " + c.transform.position);
		// In reach means past x -1.5 and facing -x, after a jump above 1.3.
		Assert.True(c.transform.position.x < -1.5f && c.transform.forward.x < -0.9f && top > 1.3f, c.transform.position + " " + c.transform.forward + " " + top);
		// SendMessage calls these methods by name on the character's object, the way an animation
		// event would.
		c.gameObject.SendMessage("DisableMovement");
		c.gameObject.SendMessage("FireMelee");
		Assert.True(claw.isAttacking);
		Host.Frame(1);
		// After DisableMovement the bot still steers left (-1), but the character's local input
		// reads 0, so it stands still.
		Assert.Equal(-1f, bot.controllerOutput.ls.stickValues.x);
		Assert.Equal(0f, c.localInput.ls.stickValues.x);
	}

	[Fact]
	public void J12_FPSCharacter_turns_with_mouse_walks_where_it_looks_and_jumps()
	{
		Floor();
		GameObject cam = Prefab("FPSCam");
		// Pivot is child 0 and turns with the mouse. Spare is child 1 and keeps facing +z.
		Child(cam, "Pivot"); Child(cam, "Spare");
		GameObject ship = Obj("Ship");
		// The character starts under Ship, so the test can check the camera copy is not placed
		// under that parent.
		GameObject go = Obj("FPS", new Vector3(0, 1, 0), ship.transform);
		go.SetActive(true);
		// Built-in gravity is off. Gravity here comes from the GravityControllerScript assigned
		// below.
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<CapsuleCollider>();
		StandardCharacterFPS fps = go.AddComponent<StandardCharacterFPS>();
		fps.cameraPrefab = cam;
		fps.gControl = go.AddComponent<GravityControllerScript>();
		fps.floorRaycast.isHitDistance = 0.6f; fps.wallRaycast.isHitDistance = 0.3f;
		fps.floorRaycast.mask = fps.wallRaycast.mask = 1;
		fps.moveStats.moveSpeed = 5; fps.moveStats.jumpSpeed = 5;
		Activate(ship.transform);
		// Holding Mouse X at 0.25 for a second turns the view until the pivot faces +x.
		Input.SetAxis("Mouse X", 0.25f);
		Host.Frame(60);
		Input.SetAxis("Mouse X", 0);
		Transform copy = GameObject.Find("FPSCam(Clone)").transform;
		Assert.Null(copy.parent); // at the scene root, not under the character's parent
		Assert.True(copy.GetChild(0).forward.x > 0.99f);
		Assert.Equal(Vector3.forward, copy.GetChild(1).forward);
		Input.SetAxis("Vertical", 1);
		Host.Frame(60);
		Assert.True(go.transform.forward.x > 0.9f && go.transform.position.x > 2, "walk: " + go.transform.position);
		float x = go.transform.position.x;
		Input.SetAxis("Vertical", -1);
		Host.Frame(60);
		// Walking backward keeps the character facing +x while it moves toward -x.
		Assert.True(go.transform.forward.x > 0.9f && go.transform.position.x < x - 1, "back: " + go.transform.position);
		Input.SetAxis("Vertical", 0);
		Input.SetButton("Jump", true);
		Host.Frame(6);
		Assert.True(go.transform.position.y > 1.2f, "jump: " + go.transform.position);
	}

	[Fact]
	public void J13_Gravity_surface_pulls_toward_nearest_normal_and_orbital_zone_toward_centre()
	{
		GameObject zone = Obj("Wall Zone");
		zone.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		zone.GetComponent<BoxCollider>().isTrigger = true;
		GravitySurfaceNew surface = zone.AddComponent<GravitySurfaceNew>();
		surface.mesh = zone.AddComponent<MeshFilter>();
		// Two vertices: one at x -5 with normal right, one at y -5 with normal up. The body starts
		// at (-3, 0, 0), nearer the first vertex, so its target normal is right and it is pulled
		// toward -x.
		surface.mesh.mesh = new Mesh { vertices = new[] { new Vector3(-5, 0, 0), new Vector3(0, -5, 0) }, normals = new[] { Vector3.right, Vector3.up } };
		GameObject body = Obj("Body", new Vector3(-3, 0, 0));
		Rigidbody rb = body.AddComponent<Rigidbody>();
		rb.useGravity = false;
		body.AddComponent<SphereCollider>();
		GravityControllerScript g = body.AddComponent<GravityControllerScript>();
		GameObject orbital = Obj("Planet", new Vector3(20, 0, 0));
		// An orbital zone of radius 5 around (20, 0, 0). The ball at x 23 starts inside it, 3
		// units right of the centre.
		orbital.AddComponent<SphereCollider>().radius = 5;
		orbital.GetComponent<SphereCollider>().isTrigger = true;
		orbital.AddComponent<GravityZoneOrbital2>();
		GameObject ball = Obj("Ball", new Vector3(23, 0, 0));
		Rigidbody ballRb = ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		Activate(zone.transform); Activate(g); Activate(orbital.transform); Activate(ball.transform);
		Host.Frame(20);
		// Records vy so the next check can show the surface pull leaves the y velocity unchanged.
		float vy = rb.velocity.y;
		Host.Frame(5);
		Assert.Equal(Vector3.right, g.targetNormal);
		Assert.True(rb.velocity.x < -1 && rb.velocity.y == vy && body.transform.up.x > 0.3f, "surface: " + rb.velocity + " " + body.transform.up);
		// The orbital zone turns off the ball's built-in gravity and pulls it toward the centre at
		// x 20, while y stays near 0.
		Assert.True(!ballRb.useGravity && ball.transform.position.x < 22.5f && ball.transform.position.y > -0.3f, "orbital: " + ball.transform.position);
		Host.Frame(60);
		// Later the target normal switches to up, and the body is pulled toward -y.
		Assert.Equal(Vector3.up, g.targetNormal);
		Assert.True(rb.velocity.y < -1);
	}

	static PlatformParenting2 Platform(out GameObject rider)
	{
		GameObject plat = Obj("Platform");
		plat.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
		PlatformParenting2 pp = plat.AddComponent<PlatformParenting2>();
		// The crate drops from y 1.2 onto the platform, whose top is at 0.5. Within 30 frames it
		// lands and becomes the platform's child.
		rider = Obj("Crate", new Vector3(0, 1.2f, 0));
		rider.AddComponent<BoxCollider>();
		rider.AddComponent<Rigidbody>();
		Activate(pp); Activate(rider.transform);
		Host.Frame(30);
		Assert.Same(plat.transform, rider.transform.parent);
		return pp;
	}

	[Fact]
	public void J14_PlatformParenting_carries_riders_until_they_leave()
	{
		GameObject rider;
		PlatformParenting2 pp = Platform(out rider);
		// Moving the platform 3 units carries the parented crate with it in the same frame.
		pp.transform.position += new Vector3(3, 0, 0);
		Host.Frame(1);
		Assert.Equal(3f, rider.transform.position.x, 3);
		// An upward velocity of 5 lifts the crate off. Within 10 frames it is unparented and
		// newChildren is empty.
		rider.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 0);
		Host.Frame(10);
		Assert.Null(rider.transform.parent);
		Assert.Empty(pp.newChildren);
	}

	[Fact]
	public void J15_DebugTools_move_by_axes_teleport_by_dpad_and_event()
	{
		GameObject player = Obj("Player");
		player.tag = "Player";
		player.AddComponent<MoveTester>();
		player.AddComponent<ManualRootMotion>().rootObject = player.transform;
		GameObject bone = Child(player, "Bone");
		// The bone is turned 90 degrees about y, and the hat must take on that orientation.
		bone.transform.localRotation = Quaternion.Euler(0, 90, 0);
		ParentToBone hat = Obj("Hat").AddComponent<ParentToBone>();
		hat.parentObject = bone; hat.orientToTarget = bone.transform;
		GameObject points = Obj("Teleports");
		DebugTeleporter tp = points.AddComponent<DebugTeleporter>();
		tp.activated = true;
		Child(points, "A").transform.position = new Vector3(10, 0, 0);
		Child(points, "B").transform.position = new Vector3(20, 0, 0);
		// EventTester's event calls the teleporter's Teleport.
		points.AddComponent<EventTester>().@event.AddListener(tp.Teleport);
		Activate(player.transform); Activate(hat); Activate(tp);
		Input.SetAxis("Horizontal", 1);
		// Horizontal 1 held for a second moves the player 10 units, 10/60 per frame, which
		// ManualRootMotion reports as rootDelta.
		Host.Frame(60);
		Assert.Equal(10f, player.transform.position.x, 3);
		Assert.Equal(10f / 60, player.GetComponent<ManualRootMotion>().rootDelta.x, 3);
		Assert.Same(bone.transform, hat.transform.parent);
		Assert.True(Vector3.Distance(bone.transform.forward, hat.transform.forward) < 1e-3f);
		Input.SetAxis("Horizontal", 0);
		// The first teleport goes to point A at x 10, the same x the walk reached. D-pad up then
		// steps to B at 20. A fresh press after a release wraps back to A, while a press held over
		// two frames steps only once.
		Input.SetKey("space", true); Host.Frame(1);
		Assert.Equal(10f, player.transform.position.x, 3);
		Input.SetAxis("1 D-Pad Y", 1); Host.Frame(2);
		Assert.Equal(20f, player.transform.position.x, 3);
		Input.SetAxis("1 D-Pad Y", 0); Host.Frame(1);
		Input.SetAxis("1 D-Pad Y", 1); Host.Frame(1);
		Assert.Equal(10f, player.transform.position.x, 3);
	}

	[Fact]
	public void J15_RootMotionTest_aligns_root_ViewRootData_copies_Animator_StaticTester_takes_pad_1()
	{
		MasterInput mi = Activate(Gamepad());
		GameObject target = Obj("Target", new Vector3(5, 1, 2));
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject rig = Obj("Rig");
		Animator anim = rig.AddComponent<Animator>();
		ViewRootData view = rig.AddComponent<ViewRootData>();
		StaticTester st = rig.AddComponent<StaticTester>();
		RootMotionTest rm = rig.AddComponent<RootMotionTest>();
		Transform hips = Child(rig, "Hips").transform;
		// The hips sit 1 up and turned 30 degrees inside the rig. RootMotionTest must move the rig
		// so the hips land exactly on the target's position and facing.
		hips.localPosition = new Vector3(0, 1, 0); hips.localRotation = Quaternion.Euler(0, 30, 0);
		rm.targetRoot = target.transform; rm.thisRoot = hips;
		anim.bodyPosition = new Vector3(1, 2, 3); anim.deltaPosition = new Vector3(0, 0, 0.1f); anim.rootPosition = new Vector3(4, 0, 6);
		anim.deltaRotation = Quaternion.Euler(0, 45, 0); anim.rootRotation = Quaternion.Euler(0, 90, 0);
		Activate(target.transform); Activate(rm);
		Host.Frame(1);
		Assert.True(Vector3.Distance(target.transform.position, hips.position) < 1e-3f);
		Assert.True(Vector3.Distance(target.transform.forward, hips.forward) < 1e-3f);
		// ViewRootData copies the animator's values, with rotations stored as Euler angles.
		Assert.Equal(new[] { anim.bodyPosition, anim.deltaPosition, anim.rootPosition }, new[] { view.bodyPos, view.deltaPos, view.rootPos });
		Assert.Equal(45f, view.deltaRot.y, 3); Assert.Equal(90f, view.rootRot.y, 3);
		// A changed rootPosition shows up after the next frame, so the values are copied every
		// frame, not just once.
		anim.rootPosition = Vector3.zero; Host.Frame(1);
		Assert.Equal(Vector3.zero, view.rootPos);
		// StaticTester takes pad 1, which is the first entry of allControllers.
		Assert.Same(mi.allControllers[0], st.localController);
	}

	[Fact]
	public void J16_InterfacePlayerInput_writes_gamepad_into_ControlStruct()
	{
		GameObject go = Obj("Hero");
		InterfaceController ctrl = go.AddComponent<InterfaceController>();
		go.AddComponent<InterfacePlayerInput>().control = ctrl;
		Activate(ctrl);
		Input.SetAxis("1 Left Stick X", -0.5f); Input.SetAxis("1 Right Stick X", 0.25f); Input.SetAxis("1 Right Stick Y", 1);
		// A right trigger of 0.3 counts as shoot, and A counts as jump.
		Input.SetAxis("1 Right Trigger", 0.3f); Input.SetButton("1 A Button", true);
		Host.Frame(1);
		ControlStruct c = ctrl.GetControlStruct();
		Assert.Equal(new[] { -0.5f, 0.25f, 1f }, new[] { c.moveAxis, c.cameraMoveXaxis, c.cameraMoveYaxis });
		Assert.True(c.shoot && c.jump);
		// Only the trigger is released, yet jump also reads false, so jump reflects the press and
		// not a held button.
		Input.SetAxis("1 Right Trigger", 0);
		Host.Frame(1);
		c = ctrl.GetControlStruct();
		Assert.False(c.shoot || c.jump);
		Assert.Equal(-0.5f, c.moveAxis);
	}

	[Fact]
	public void J17_AICharacterControl_walks_to_target_and_stops_at_stopping_distance()
	{
		GameObject target = Obj("Target", new Vector3(4, 0, 3));
		AICharacterControl ai = Obj("Ethan").AddComponent<AICharacterControl>();
		ai.target = target.transform;
		ai.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		Activate(target.transform); Activate(ai);
		Host.Frame(150);
		float d = Vector3.Distance(ai.transform.position, target.transform.position);
		// The agent ends inside stoppingDistance 0.5 but no closer than 0.4, so it halts soon
		// after entering the range.
		Assert.True(d <= 0.5f && d > 0.4f, "distance " + d);
		Vector3 stopped = ai.transform.position;
		Host.Frame(30);
		// It then stays exactly where it stopped.
		Assert.Equal(stopped, ai.transform.position);
		target.transform.position = new Vector3(-4, 0, 3);
		Host.Frame(200);
		Assert.True(Vector3.Distance(ai.transform.position, target.transform.position) <= 0.5f);
	}

	[Fact]
	public void J10_LocalCameraSidescroller_copies_prefab_at_scene_root_and_takes_named_else_first_child()
	{
		Floor();
		GameObject squad = Obj("Squad");
		// B asks for a child named Missing, which the prefab does not have, so it falls back to
		// the first child.
		StandardCharacter2D named = Character("A", new Vector3(0, 1, 0)), unnamed = Character("B", new Vector3(3, 1, 0), "Missing");
		// Both characters go under Squad, to check that their camera copies are still made at the
		// scene root.
		named.transform.SetParent(squad.transform, true);
		unnamed.transform.SetParent(squad.transform, true);
		Activate(squad.transform); Activate(named); Activate(unnamed);
		Transform copy = named.localCam.localCameraParent;
		// The local camera parent is a copy, not the prefab itself.
		Assert.NotSame(named.localCam.cameraPrefab.transform, copy);
		Assert.Null(copy.parent);
		Assert.Same(copy.Find("Camera"), named.localCam.localCamera);
		Assert.Same(unnamed.localCam.localCameraParent.GetChild(0), unnamed.localCam.localCamera);
		Host.Frame(1);
		// After a frame the copy follows the character's position.
		Assert.Equal(named.transform.position, copy.position);
	}

	[Fact]
	public void J14_PlatformParenting2_disabled_releases_its_riders()
	{
		GameObject rider;
		PlatformParenting2 pp = Platform(out rider);
		// Disabling the platform releases its riders at once, without waiting a frame.
		pp.enabled = false;
		Assert.Null(rider.transform.parent);
		Assert.Empty(pp.newChildren);
	}
}
