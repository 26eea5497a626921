/*
 * Xunit tests that drive camera, billboard, light and rendering components through simulated
 * frames, then check transforms, camera rects and light values. Each test builds objects with Obj
 * and AddComponent, sets their fields directly, makes them live with Activate, and advances time
 * with Host.Frame before asserting. A frame is 1/60 s here: 30 frames at 90 degrees per second
 * give 45 degrees. Speeds of 60 are used so that eased values close the gap within about a frame,
 * which lets the tests compare them almost exactly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class CameraTests : World
{
	/// <summary>
	/// Adds the angle between the two forward vectors to the angle between the two up vectors. A
	/// difference in roll leaves forward unchanged but still shows up through up. Equal rotations
	/// give 0.
	/// </summary>
	static float Ang(Quaternion a, Quaternion b)
	{
		return Vector3.Angle(a * Vector3.forward, b * Vector3.forward) + Vector3.Angle(a * Vector3.up, b * Vector3.up);
	}

	[Fact]
	public void J48_CameraShaker_shakes_MainCameraRig2D_within_its_range()
	{
		GameObject player = Obj("Player", new Vector3(3, 2, 0));
		GameObject cam = Obj("Cam");
		MainCameraRig2D rig = cam.AddComponent<MainCameraRig2D>();
		rig.target = player.transform;
		// A lerp speed of 60 lets the rig settle on its target almost at once, so later positions
		// can be compared closely.
		rig.offsetLerpSpeed = 60;
		CameraShaker shaker = cam.AddComponent<CameraShaker>();
		shaker.rig = rig;
		// frequencyRange 0 takes the randomness out of the timing, and shakeSpeed 60 lets
		// rig.shake reach each new target within about a frame.
		shaker.frequency = 0.5f; shaker.frequencyRange = 0; shaker.shakeSpeed = 60;
		shaker.shakeRange.pos = new Vector3(1, 1, 0);
		Activate(player.transform); Activate(rig);
		Host.Frame(3);
		// No shake has started within the first three frames.
		Near(Vector3.zero, rig.shake.pos);
		Host.Frame(40);
		Assert.NotEqual(Vector3.zero, rig.shake.pos);
		// The rig has caught up with the shaker's target. Each axis stays within shakeRange.pos,
		// and z stays 0 because its range is 0.
		Near(shaker.targetShake, rig.shake.pos);
		Assert.True(Mathf.Abs(rig.shake.pos.x) <= 1 && Mathf.Abs(rig.shake.pos.y) <= 1 && rig.shake.pos.z == 0);
		// Player at (3, 2, 0) plus the rig offset (0, 1.8, -10) gives (3, 3.8, -10), then the
		// current shake is added on top.
		Near(new Vector3(3, 3.8f, -10) + rig.shake.pos, cam.transform.position);
		// With a range only on z, the shake adds roll. The camera rotation must then equal the
		// shake rotation alone, so the rig's base rotation adds nothing for this unrotated player.
		shaker.shakeRange.rot = new Vector3(0, 0, 10);
		Host.Frame(30);
		Assert.True(rig.shake.rot.z != 0 && Ang(Quaternion.Euler(rig.shake.rot), cam.transform.rotation) < 0.1f);
	}

	[Fact]
	public void J48_CameraRigSidescroller_rolls_with_gravity_clamps_orbit_and_leads_velocity()
	{
		GameObject player = Obj("Player", new Vector3(3, 2, 0));
		player.transform.rotation = Quaternion.Euler(0, 0, 90);
		Rigidbody rb = player.AddComponent<Rigidbody>();
		rb.useGravity = false; rb.velocity = new Vector3(2, 4, 0);
		MainCameraRig2D cam = Obj("Cam").AddComponent<MainCameraRig2D>();
		cam.target = player.transform; cam.offsetLerpSpeed = 60;
		cam.rig.offsetOrbit = new Vector3(90, 0, 0);
		Activate(player.transform); Activate(cam);
		Host.Frame(60);
		// Camera up follows the player's up (gravity), orbit pitch clamped to 60.
		Quaternion want = Quaternion.AngleAxis(60, Vector3.up) * Quaternion.Euler(0, 0, 90);
		Assert.True(Ang(want, cam.transform.rotation) < 0.1f);
		// Lead: (6, 12, 0) clamped to 3 per axis, y scaled 0.25, eased at 1/s over 60 frames.
		Vector3 lead = new Vector3(3, 0.75f, 0) * (float)(1 - System.Math.Pow(59.0 / 60, 60));
		Near(lead, cam.rig.velocityOffset);
		Near(player.transform.position + want * new Vector3(0, 1.8f, -10) + lead, cam.transform.position, 0.01f);
	}

	[Fact]
	public void J49_BasicCamControl_lerps_to_target_in_LateUpdate()
	{
		GameObject target = Obj("Target", new Vector3(12, 0, 0));
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		BasicCamControl cam = Obj("Cam").AddComponent<BasicCamControl>();
		Activate(target.transform); Activate(cam);
		cam.SetTarget(target.transform);
		Host.Frame(1);
		// After one frame the camera has covered a sixth of the 12 units to the target, which puts
		// it at x = 2.
		Near(new Vector3(2, 0, 0), cam.transform.position);
		Host.Frame(120);
		Near(target.transform.position, cam.transform.position);
		Assert.True(Ang(target.transform.rotation, cam.transform.rotation) < 0.5f);
		// Once deactivated the camera stops following. Moving the target back to the origin leaves
		// the camera at (12, 0, 0).
		cam.ToggleActivated(false);
		target.transform.position = Vector3.zero;
		Host.Frame(5);
		Near(new Vector3(12, 0, 0), cam.transform.position);
	}

	[Fact]
	public void J50_CameraSize_letterboxes_to_target_aspect_in_FixedUpdate()
	{
		GameObject go = Obj("Cam");
		Camera cam = go.AddComponent<Camera>();
		CameraSize size = go.AddComponent<CameraSize>();
		Activate(size);
		Host.Frame(3);
		// A 1920 x 1080 screen has an aspect of about 1.778. Shown at a 2.35 aspect, it keeps
		// 1.778 / 2.35, about 0.757 of the height. The bars split the rest evenly, so y is (1 -
		// 0.757) / 2, about 0.122.
		float h = (1920f / 1080f) / 2.35f;
		Assert.Equal(0f, cam.rect.x); Assert.Equal(1f, cam.rect.width);
		Assert.Equal((1 - h) / 2, cam.rect.y, 4);
		Assert.Equal(h, cam.rect.height, 4);
	}

	[Fact]
	public void J51_Wigglers_ease_to_new_random_targets()
	{
		CameraWiggler cw = Obj("CamWiggle").AddComponent<CameraWiggler>();
		FloaterWiggler fw = Obj("Floater").AddComponent<FloaterWiggler>();
		int updates = 0;
		fw.onUpdate.AddListener(() => updates++);
		// dynamic looks up the fields by name at run time, so both wiggler types get the same
		// settings even though they share no declared type here.
		foreach (var w in new dynamic[] { cw, fw })
		{
			// Targets change every 0.1 s, and speeds of 60 reach each target within about a frame.
			w.rateMin = w.rateMax = 0.1f; w.posSpeed = 60f; w.rotSpeed = 60f;
			w.posVar = new Vector3(1, 2, 0); w.rotVar = new Vector3(0, 0, 20);
		}
		Activate(cw); Activate(fw);
		// Nine frames are 0.15 s, which covers at least one new target at the 0.1 s rate.
		Host.Frame(9);
		Assert.True(updates >= 1);
		Assert.NotEqual(Vector3.zero, cw.targetPos); Assert.NotEqual(Vector3.zero, fw.targetPos);
		Near(cw.targetPos, cw.transform.localPosition); Near(fw.targetPos, fw.transform.localPosition);
		// Position targets stay within posVar, so |y| is at most 2, and z is 0 because its
		// variance is 0.
		Assert.True(Mathf.Abs(fw.targetPos.y) <= 2 && fw.targetPos.z == 0);
		// Steps six frames at a time, at most 20 times, until both z rotation targets are at least
		// 1 degree from zero. Otherwise a pick near zero would make the angle check below pass
		// trivially.
		for (int i = 0; i < 20 && (Mathf.Abs(cw.targetRot.z) < 1 || Mathf.Abs(fw.targetRot.z) < 1); i++) Host.Frame(6);
		foreach (var w in new dynamic[] { cw, fw })
		{
			Host.Frame(1); // eased at speed 60: there in a frame
			Assert.True(Mathf.Abs(w.targetRot.z) <= 20 && Ang(Quaternion.Euler(w.targetRot), w.transform.localRotation) < 0.5f);
		}
	}

	[Fact]
	public void J52_Billboards_face_the_main_camera()
	{
		GameObject camGo = Obj("Main Camera", new Vector3(0, 0, -10));
		camGo.tag = "MainCamera";
		camGo.transform.rotation = Quaternion.Euler(30, 45, 0);
		camGo.AddComponent<Camera>();
		LookAtCamera look = Obj("Look", new Vector3(0, 0, 0)).AddComponent<LookAtCamera>();
		FastBillboard fast = Obj("Fast").AddComponent<FastBillboard>();
		FastBillboard upright = Obj("Upright").AddComponent<FastBillboard>();
		upright.billboard = true;
		UVCameraFacingBillboard uv = Obj("UV").AddComponent<UVCameraFacingBillboard>();
		Activate(camGo.transform); Activate(look); Activate(fast); Activate(upright); Activate(uv);
		Host.Frame(1);
		Assert.Equal(camGo.transform, look.mainCamera);
		// LookAtCamera points at the camera's position. From the origin toward (0, 0, -10) that is
		// (0, 0, -1), whatever the camera's own rotation.
		Near(new Vector3(0, 0, -1), look.transform.forward);
		// By default FastBillboard copies the camera's rotation instead of aiming at its position.
		Assert.True(Ang(camGo.transform.rotation, fast.transform.rotation) < 0.1f);
		// With billboard set, the object stays upright: its forward is the camera's forward with y
		// removed, then normalised.
		Vector3 flat = camGo.transform.forward; flat.y = 0;
		Near(flat.normalized, upright.transform.forward);
		Near(camGo.transform.forward, uv.transform.forward);
	}

	[Fact]
	public void J53_Flashlight_toggles_lights_on_back_button_not_while_paused()
	{
		GameObject go = Obj("Player");
		Flashlight f = go.AddComponent<Flashlight>();
		Light direct = Obj("Direct", parent: go.transform).AddComponent<Light>();
		Light indirect = Obj("Indirect", parent: go.transform).AddComponent<Light>();
		f.directLights = new[] { direct }; f.indirectLights = new[] { indirect };
		f.toggleSoundSource = go.AddComponent<AudioSource>();
		f.toggleSound = new AudioClip { length = 1 };
		Activate(f);
		// Holding the button for one frame and then releasing it counts as one press.
		Input.SetButton("1 Back Button", true); Host.Frame(1); Input.SetButton("1 Back Button", false);
		Assert.True(f.flashlightState && direct.gameObject.activeSelf && indirect.gameObject.activeSelf);
		// The test never sets these light values, so they come from Flashlight switching on.
		Assert.Equal(7f, direct.range); Assert.Equal(0.25f, indirect.intensity); Assert.Equal(Color.yellow, indirect.color);
		Assert.True(f.toggleSoundSource.isPlaying);
		StateUtilities.pauseState = true;
		// While paused, a press must change nothing. The finally clears pauseState even if the
		// frame throws, so later tests do not start paused.
		try { Input.SetButton("1 Back Button", true); Host.Frame(1); Input.SetButton("1 Back Button", false); }
		finally { StateUtilities.pauseState = false; }
		Assert.True(f.flashlightState && direct.gameObject.activeSelf);
		// A third press, now unpaused, switches every light off.
		Input.SetButton("1 Back Button", true); Host.Frame(1);
		Assert.False(f.flashlightState || direct.gameObject.activeSelf || indirect.gameObject.activeSelf);
	}

	[Fact]
	public void J54_FireLightFlicker_and_TestCurveLensFlare_drive_their_lights()
	{
		Light fire = Obj("Fire").AddComponent<Light>();
		FireLightFlicker flicker = fire.gameObject.AddComponent<FireLightFlicker>();
		// Range and intensity speeds of 60 let the light reach each random target within a frame.
		// After 30 frames it therefore sits on d's current targets, inside the 2 to 4 and 1 to 3
		// bounds.
		LightFlickerData d = new LightFlickerData { light = fire, minRange = 2, maxRange = 4, minIntensity = 1, maxIntensity = 3, rangeSpeed = 60, intensitySpeed = 60 };
		flicker.lightList.Add(d);
		GameObject fx = Obj("Flash");
		TestCurveLensFlare flash = fx.AddComponent<TestCurveLensFlare>();
		flash.flare = fx.AddComponent<LensFlare>(); flash.mainLight = fx.AddComponent<Light>();
		// Both start disabled, so the test can see TestCurveLensFlare switch them on.
		flash.flare.enabled = flash.mainLight.enabled = false;
		// A linear 0-to-1 curve. Half a second in (frame 30), the light reads 4 and the flare 3.5,
		// half of the 8 and 7 reached once the curve has run out (checked after frame 70).
		flash.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		Activate(fire); Activate(flash);
		Host.Frame(30);
		Assert.True(fire.range >= 2 && fire.range <= 4 && fire.intensity >= 1 && fire.intensity <= 3);
		Assert.Equal(d.targetRange, fire.range, 3); Assert.Equal(d.targetIntensity, fire.intensity, 3);
		Assert.True(flash.flare.enabled && flash.mainLight.enabled);
		Assert.Equal(4f, flash.mainLight.intensity, 1); Assert.Equal(3.5f, flash.flare.brightness, 1);
		Host.Frame(40);
		Assert.Equal(8f, flash.mainLight.intensity, 3); Assert.Equal(7f, flash.flare.brightness, 3);
	}

	[Fact]
	public void J55_SimpleRotate2_spins_until_deactivated()
	{
		SimpleRotate2 spin = Obj("Spin").AddComponent<SimpleRotate2>();
		spin.rotationSpeed = new Vector3(0, 90, 0);
		Activate(spin);
		Host.Frame(30);
		// 90 degrees per second for 30 frames of 1/60 s gives 45 degrees about y.
		Assert.Equal(45f, spin.transform.localEulerAngles.y, 1);
		// After Deactivate the angle holds at 45 for another 30 frames.
		spin.Deactivate();
		Host.Frame(30);
		Assert.Equal(45f, spin.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void J56_ClampEffect_passes_cutoff_to_its_material_on_render()
	{
		GameObject cam = Obj("Cam");
		cam.AddComponent<Camera>();
		ClampEffect fx = cam.AddComponent<ClampEffect>();
		fx.shader = Shader.Find("Hidden/Clamp");
		fx.cutoff = 7.5f;
		Activate(fx);
		Host.Frame(1);
		// material is a non-public instance property, so it is read through reflection to see the
		// cutoff passed to it.
		Material mat = (Material)typeof(ClampEffect).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fx);
		Assert.Equal(7.5f, mat.GetFloat("_Cutoff"));
	}

	[Fact]
	public void J57_ReflectionProbeGrid_generates_centred_probes_copying_template()
	{
		GameObject go = Obj("Probes", new Vector3(100, 0, 0));
		ReflectionProbeGrid grid = go.AddComponent<ReflectionProbeGrid>();
		// ReflectionProbeGrid's object already carries a ReflectionProbe right after AddComponent.
		// The test uses that probe as the template the generated probes copy.
		ReflectionProbe template = go.GetComponent<ReflectionProbe>();
		template.intensity = 2.5f; template.resolution = 256; template.mode = ReflectionProbeMode.Realtime;
		grid.gridSize = new Vector3(2, 1, 3);
		Activate(grid);
		Host.Frame(1);
		Assert.False(template.enabled);
		// A 2 x 1 x 3 grid makes 6 children.
		Assert.Equal(6, go.transform.Cast<Transform>().Count());
		foreach (Transform t in go.transform)
		{
			ReflectionProbe p = t.GetComponent<ReflectionProbe>();
			Assert.Equal("World Probe", t.name);
			Assert.True(p.intensity == 2.5f && p.resolution == 256 && p.mode == ReflectionProbeMode.Realtime && p.size == template.size);
		}
		// The grid is centred on its object: two cells along x at -5 and 5, three along z at -10,
		// 0 and 10, so cells are 10 apart on both axes.
		Near(new Vector3(-5, 0, -10), go.transform.GetChild(0).localPosition);
		Near(new Vector3(5, 0, 10), go.transform.GetChild(5).localPosition);
		// Generating again replaces the probes instead of adding to them. After a frame, once the
		// old ones are destroyed, there are still 6.
		grid.GenerateGrid();
		Host.Frame(1);
		Assert.Equal(6, go.transform.Cast<Transform>().Count());
	}

	[Fact]
	public void J57_GreebleMeshRenderConfig_sets_shadows_on_inactive_children_too()
	{
		GameObject root = Obj("Greebles");
		GreebleMeshRenderConfig cfg = root.AddComponent<GreebleMeshRenderConfig>();
		MeshRenderer own = root.AddComponent<MeshRenderer>();
		MeshRenderer on = Obj("On", parent: root.transform).AddComponent<MeshRenderer>();
		// off is never activated, so SetMeshRenderSettings must also reach inactive children.
		MeshRenderer off = Obj("Off", parent: root.transform).AddComponent<MeshRenderer>();
		Activate(on); Activate(cfg);
		cfg.castShadows = ShadowCastingMode.Off;
		cfg.SetMeshRenderSettings();
		Assert.Equal(ShadowCastingMode.Off, own.shadowCastingMode);
		Assert.Equal(ShadowCastingMode.Off, on.shadowCastingMode);
		Assert.Equal(ShadowCastingMode.Off, off.shadowCastingMode);
	}
}
