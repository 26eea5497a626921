/*
 * Xunit scenarios for the weapon, selector, launcher and pooling components, driven through the
 * World base class, which resets Host and creates a fresh data folder for each test. The static
 * helpers at the top build each rig from inactive objects, set its fields and hand it back, and
 * each test composes them. The test then calls Activate, so the components wake with those values,
 * steps Host.Frame or presses virtual input, and asserts on enemy damage, live pool entries,
 * selection indices and fire state. Field setup must come before activation, and a test's objects
 * only interact within that test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : World
{
	// A player whose Weapon_Selector holds the given weapons (children, active in the scene), and a gamepad.
	static Weapon_Selector Armed(params Component[] weapons)
	{
		// One active pad with controller number 1 backs the "1 Right Trigger", "1 D-Pad X" and
		// bumper axes that the tests set. The player object is left inactive so callers can still
		// wire fields, such as gl.weaponSelector, before activating it.
		MasterInput mi = Obj("MasterInput").AddComponent<MasterInput>();
		mi.allControllers = new[] { Pad(1, true) };
		Activate(mi);
		Weapon_Selector sel = Obj("Player").AddComponent<Weapon_Selector>();
		foreach (Component w in weapons)
		{
			// Passing false keeps each weapon's local transform, so a weapon parented at the
			// origin still fires from the origin.
			w.transform.SetParent(sel.transform, false);
			w.gameObject.SetActive(true);
			// Every slot starts unlocked and named after its object; the lock test clears
			// unlockState on chosen slots afterwards, before activation.
			sel.allWeapons.Add(new WeaponSlot { name = w.name, weaponObject = w.gameObject, unlockState = true });
		}
		return sel;
	}

	static Weapon_Melee[] Melees(int n)
	{
		Weapon_Melee[] m = new Weapon_Melee[n];
		// A 0.2 s cooldown bounds each swing, so that after it lapses isAttacking can be checked
		// as cleared.
		for (int i = 0; i < n; i++) { m[i] = Obj("Melee" + i).AddComponent<Weapon_Melee>(); m[i].shootCooldown.duration = 0.2f; }
		return m;
	}

	static HealthScript Enemy(Vector3 at, bool trigger = false)
	{
		GameObject go = Obj("Enemy", at);
		// Only the blaster test asks for a trigger collider; the other tests hit a solid box one
		// unit wide, centred on the given point.
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return Activate(go.AddComponent<HealthScript>());
	}

	static void Arm(ProjectileLauncher l, Transform at, GameObject prefab, int n)
	{
		// Zeroing the random spread and rotation makes every shot leave exactly from the firespot,
		// which the position asserts rely on. The amount n also sets the pool size, for example
		// one bolt in the blaster test, so a later shot must reuse the same instance.
		l.firespot = at; l.projectile.prefab = prefab; l.projectile.amount = n; l.randomOffset = l.randomRotation = 0;
	}

	/// <summary>
	/// Counts pooled instances that are active, so a projectile counts while it is in flight and
	/// drops out once it is deactivated.
	/// </summary>
	static int Live(ProjectileLauncher l) { return l.projectile.pooledObjects.Count(o => o.activeSelf); }

	/// <summary>
	/// The prefab is named after the component type and carries just that component, filling one
	/// slot of LaserSparksControl.
	/// </summary>
	static GameObject Fx<T>() where T : Component { GameObject p = Prefab(typeof(T).Name); p.AddComponent<T>(); return p; }

	static Weapon_EnergyMelee EnergyMelee(string name)
	{
		Weapon_EnergyMelee m = Obj(name).AddComponent<Weapon_EnergyMelee>();
		Arm(m.launcher, m.transform, Prefab("Slash"), 3);
		// Each energy melee gets a pool of three slashes, with infinite set and a 0.1 s cooldown.
		// The added Animator is what the semi-automatic test reads to check for the "Melee Attack"
		// state.
		m.infinite = true; m.shootCooldown.duration = 0.1f;
		m.animator = m.gameObject.AddComponent<Animator>();
		return m;
	}

	static Weapon_LaserBeam Laser()
	{
		GameObject go = Obj("Laser"), end = Obj("LaserEnd", parent: go.transform);
		// The child is active in itself, so it becomes live together with its parent once the
		// laser is activated.
		end.SetActive(true);
		Weapon_LaserBeam l = go.AddComponent<Weapon_LaserBeam>();
		l.firespot = l.laserStart = go.transform; l.laserEnd = end.transform;
		l.laser = go.AddComponent<LineRenderer>(); l.flareStart = go.AddComponent<LensFlare>(); l.laserSound = go.AddComponent<AudioSource>();
		LaserSparksControl s = l.laserSparksControl = end.AddComponent<LaserSparksControl>();
		s.sparkParticles = Fx<ParticleSystem>(); s.sparkLight = Fx<Light>(); s.sound = Fx<AudioSource>(); s.flare = Fx<LensFlare>();
		// A layer mask of -1 covers every layer, and the 5 damage per hit is what the laser
		// assertions count in steps of.
		l.layerMask = -1; l.infinite = true; l.damager.damage = 5;
		return l;
	}

	static Weapon_GrenadeLauncher Launcher(int pool)
	{
		GameObject nade = Prefab("Grenade");
		GenericProjectile gp = nade.AddComponent<GenericProjectile>();
		gp.minDetonateTime.duration = 0.1f;
		Explosion e = gp.destruction.explosion;
		// A falloff curve with a single key of 1 at time 0 makes damage independent of distance,
		// so an enemy 2 m away inside the 4 m radius takes the full 10.
		e.mask = -1; e.radius = 4; e.damage = 10; e.damageFalloff = new AnimationCurve(new Keyframe(0, 1));
		Weapon_GrenadeLauncher gl = Obj("GrenadeLauncher").AddComponent<Weapon_GrenadeLauncher>();
		Arm(gl.launcher, gl.transform, nade, pool);
		// A zero cooldown lets several FirePrimaryStart calls in the same frame each count as a
		// press.
		gl.shootCooldown.duration = 0;
		return gl;
	}

	static ObjectPoolSystem PoolSystem(out ObjectPoolConfig asset)
	{
		asset = ScriptableObject.CreateInstance<ObjectPoolConfig>();
		// Categories 0 ("A") and 1 ("B") each pre-spawn one instance and are capped at two.
		foreach (string n in new[] { "A", "B" }) asset.allCategories.Add(new PoolCategory { prefab = Prefab(n), preSpawnAmount = 1, maxAmount = 2 });
		ObjectPoolSystem sys = Obj("Pool").AddComponent<ObjectPoolSystem>();
		sys.config = asset;
		return Activate(sys);
	}

	[Fact]
	public void J18_Weapon_Selector_switches_with_number_keys_and_the_trigger_fires_only_the_held_weapon()
	{
		Weapon_Melee[] m = Melees(3);
		Weapon_Selector sel = Armed(m);
		Activate(sel);
		// One frame lets the selector settle before key "2" is pressed.
		Host.Frame(1);
		Input.SetKey("2", true); Host.Frame(1); Input.SetKey("2", false);
		Input.SetAxis("1 Right Trigger", 1); Host.Frame(3);
		Assert.True(m[2].isAttacking);
		Assert.False(m[0].isAttacking || m[1].isAttacking);
		Input.SetAxis("1 Right Trigger", 0);
		// Selecting "1" then "2" puts the held weapon away mid-swing and takes it up again.
		foreach (string k in new[] { "1", "2" }) { Input.SetKey(k, true); Host.Frame(1); Input.SetKey(k, false); }
		Assert.False(m[2].isAttacking); // put away mid-swing, taken up again reset
		Input.SetAxis("1 Right Trigger", 1); Host.Frame(2);
		Assert.True(m[2].isAttacking);
		// The trigger is released and 30 frames let the swing and its cooldown run out before
		// safety is engaged.
		Input.SetAxis("1 Right Trigger", 0); Host.Frame(30);
		sel.SetSafety(true);
		Input.SetAxis("1 Right Trigger", 1); Host.Frame(3);
		Assert.False(m[2].isAttacking);
		Input.SetAxis("1 D-Pad X", 1); Host.Frame(3);
		Assert.Same(sel.allWeapons[1], sel.selectedWeapon); // next wraps past the last onto 1
	}

	[Fact]
	public void J19_Weapon_Blaster_shot_from_its_pool_flies_into_an_enemy_trigger_and_damages_it()
	{
		HealthScript enemy = Enemy(new Vector3(0, 0, 5), true);
		GameObject bolt = Prefab("Bolt");
		bolt.AddComponent<Rigidbody>().useGravity = false;
		bolt.AddComponent<SphereCollider>().radius = 0.1f;
		GenericProjectile gp = bolt.AddComponent<GenericProjectile>();
		GenericTrigger gt = bolt.AddComponent<GenericTrigger>();
		// The trigger's OnEnter calls TriggerDeath, which is what returns the bolt to its pool on
		// contact with the enemy.
		gt.layerMask = -1; gt.OnEnter.AddListener(gp.TriggerDeath);
		bolt.AddComponent<TrailRenderReset>().GetComponent<TrailRenderer>().time = 2;
		Weapon_Blaster gun = Obj("Blaster").AddComponent<Weapon_Blaster>();
		Arm(gun.launcher, gun.transform, bolt, 1);
		gun.launcher.velocity = 20; gun.damage.damage = 4; gun.shootCooldown.duration = 0.1f;
		Activate(gun);
		gun.FirePrimaryStart();
		GameObject shot = gun.launcher.projectile.pooledObjects[0];
		Assert.True(shot.activeSelf);
		// Right after firing the trail time reads 0, and 30 frames later it reads its configured
		// 2, so no streak is drawn from where the pooled bolt last was.
		Assert.Equal(0f, shot.GetComponent<TrailRenderer>().time);
		Host.Frame(30);
		Assert.Equal(2f, shot.GetComponent<TrailRenderer>().time);
		Assert.Equal(4f, enemy.healthBasic.damage);
		Assert.False(shot.activeSelf);
		gun.FirePrimaryStart(); // the freed pool slot fires again from the firespot
		Assert.True(shot.activeSelf);
		Assert.Equal(Vector3.zero, shot.transform.position);
	}

	[Fact]
	public void J20_Weapon_EnergyBlaster_heats_per_shot_overheats_and_regenerates()
	{
		Weapon_EnergyBlaster gun = Obj("EnergyBlaster").AddComponent<Weapon_EnergyBlaster>();
		Arm(gun.launcher, gun.transform, Prefab("Bolt"), 5);
		// Each shot adds 5 to a maximum of 10, so the second shot reaches 10 and overheats the
		// gun.
		gun.ammoMax = 10; gun.ammoConsumeRate = 5; gun.ammoTimer.duration = 0.25f; gun.shootCooldown.duration = 0.05f;
		int overheats = 0, ends = 0;
		gun.onOverheatStart.AddListener(() => overheats++);
		gun.onOverheatEnd.AddListener(() => ends++);
		Activate(gun);
		for (int i = 0; i < 3; i++) { gun.FirePrimaryStart(); gun.FirePrimaryStop(); Host.Frame(5); }
		Assert.Equal(2, Live(gun.launcher)); // the third press finds it overheated
		Assert.True(gun.overheated);
		Assert.Equal(1, overheats);
		Host.Frame(10);
		Assert.True(gun.overheated);
		// Ten frames into the overheat, ammoSpent is partly drained, between 2.5 and 7.5, while
		// overheated is still set.
		Assert.InRange(gun.ammoSpent, 2.5f, 7.5f);
		Host.Frame(60);
		Assert.False(gun.overheated);
		Assert.Equal(0f, gun.ammoSpent);
		Assert.Equal(1, ends); // not on idle regen steps
		gun.FirePrimaryStart();
		Assert.Equal(3, Live(gun.launcher));
		// With automatic on, holding the trigger for one frame after a 30-frame rest must leave
		// ammoSpent at exactly one shot's 5.
		gun.automatic = true; gun.FirePrimaryStop(); Host.Frame(30);
		gun.FirePrimaryStart(); Host.Frame(1);
		Assert.Equal(5f, gun.ammoSpent); // an automatic shot heats once
	}

	[Fact]
	public void J21_Weapon_Flamethrower_burns_what_its_particles_reach_only_while_firing()
	{
		HealthScript enemy = Enemy(new Vector3(0, 0, 2));
		GameObject fire = Prefab("Fire");
		ParticleSystem ps = fire.AddComponent<ParticleSystem>();
		ps.emissionRate = 30; ps.startLifetime = 1;
		GameObject go = Obj("Flamethrower");
		Weapon_Flamethrower f = go.AddComponent<Weapon_Flamethrower>();
		f.firespot = go.transform; f.firePS = fire; f.fireSound = go.AddComponent<AudioSource>();
		f.fireLight = new[] { go.AddComponent<Light>() };
		f.damage.damageMask = -1; f.damage.damage.damage = 2; f.damageDelay.duration = 0.1f;
		Activate(f);
		// Sixty frames with the fire idle must leave the enemy at 2 m untouched.
		Host.Frame(60);
		Assert.Equal(0f, enemy.healthBasic.damage);
		f.FirePrimaryStart();
		Host.Frame(60);
		// Sixty frames of firing with a 0.1 s damageDelay still total exactly 2, one damage
		// amount.
		Assert.Equal(2f, enemy.healthBasic.damage);
		Assert.True(f.fireLight[0].enabled && f.GetComponentInChildren<ParticleSystem>().isPlaying);
		f.FirePrimaryStop(); Host.Frame(1);
		Assert.False(f.fireLight[0].enabled || f.GetComponentInChildren<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void J22_LaserTrap_fires_its_beams_that_damage_what_they_hit_until_switched_off()
	{
		HealthScript enemy = Enemy(new Vector3(0, 0, 5));
		Weapon_LaserBeam beam = Laser();
		LaserTrap trap = Obj("Trap").AddComponent<LaserTrap>();
		trap.lasers = new[] { beam }; trap.activated = true;
		Activate(beam); Activate(trap);
		Host.Frame(30);
		Assert.Equal(5f, enemy.healthBasic.damage);
		Assert.True(beam.laser.enabled && beam.laserSparksControl.lght.enabled);
		// The laser sits at the origin and the enemy's unit box is centred at z = 5, so the beam
		// ends on its near face at z = 4.5.
		Assert.Equal(new Vector3(0, 0, 4.5f), beam.laserEnd.position);
		trap.Toggle(false); Host.Frame(1);
		Assert.False(beam.laser.enabled || beam.laserSparksControl.lght.enabled);
	}

	[Fact]
	public void J23_Weapon_GrenadeLauncher_holds_maxGrenades_and_the_bumpers_detonate_them()
	{
		HealthScript enemy = Enemy(new Vector3(0, 0, 2));
		Weapon_GrenadeLauncher gl = Launcher(5);
		Weapon_Selector sel = Armed(Obj("Fist").AddComponent<Weapon_Melee>(), gl);
		gl.weaponSelector = sel;
		Activate(sel); Host.Frame(1);
		// maxGrenades keeps its default here, and four presses with five pool slots leave three
		// grenades live.
		for (int i = 0; i < 4; i++) gl.FirePrimaryStart();
		Assert.Equal(3, Live(gl.launcher));
		Host.Frame(10);
		// The right bumper detonates only the oldest grenade, pooled slot 0, whose explosion deals
		// the full 10 to the enemy at z = 2.
		Input.SetButton("1 Right Bumper", true); Host.Frame(2);
		Assert.False(gl.launcher.projectile.pooledObjects[0].activeSelf); // the oldest
		Assert.Equal(2, Live(gl.launcher));
		Assert.Equal(10f, enemy.healthBasic.damage);
		// The left bumper, held for 20 frames, clears every remaining grenade.
		Input.SetButton("1 Left Bumper", true); Host.Frame(20);
		Assert.Equal(0, Live(gl.launcher));
	}

	[Fact]
	public void J24_Melee_weapons_hit_only_when_swung()
	{
		HealthScript a = Enemy(new Vector3(0, 0, 1));
		// With no damage cooldown every overlap frame can land, so the swing's total is only
		// checked as positive and then as unchanged.
		a.healthBasic.damageCooldown.duration = 0;
		GameObject sword = Obj("Sword");
		BoxCollider bc = sword.AddComponent<BoxCollider>();
		// A 1 × 1 × 2 trigger box at the origin reaches z = 1, overlapping the enemy there, but
		// deals damage only while a swing is open.
		bc.isTrigger = true; bc.size = new Vector3(1, 1, 2);
		sword.AddComponent<Rigidbody>().isKinematic = true;
		Weapon_Melee wm = sword.AddComponent<Weapon_Melee>();
		wm.damager.damage = 2; wm.shootCooldown.duration = 0.2f;
		GenericTrigger gt = sword.AddComponent<GenericTrigger>();
		gt.layerMask = -1; gt.OnStay.AddListener(wm.DamageCheck);
		Activate(wm); Host.Frame(10);
		Assert.Equal(0f, a.healthBasic.damage);
		wm.FirePrimaryStart(); Host.Frame(30);
		float hit = a.healthBasic.damage;
		Assert.True(hit > 0);
		Host.Frame(30);
		Assert.Equal(hit, a.healthBasic.damage); // the swing window has closed

		HealthScript b = Enemy(new Vector3(10, 0, 1.5f));
		Weapon_MeleeCharacter fist = Obj("Fist", new Vector3(10, 0, 0)).AddComponent<Weapon_MeleeCharacter>();
		// The hit sphere centre is the fist position plus the offset, (10, 0, 1), with radius 0.5.
		// It overlaps the enemy box centred at z = 1.5, whose near face is at z = 1, and the
		// impact effect is placed at that centre.
		fist.offset = Vector3.forward; fist.radius = 0.5f; fist.mask = -1; fist.damager.damage = 3;
		fist.impact.prefab = Prefab("Impact"); fist.impact.amount = 1;
		MeleeAttackSMBTrigger smb = Obj("Character").AddComponent<MeleeAttackSMBTrigger>();
		smb.meleeWeapon = fist.gameObject; smb.weaponMessage = "FirePrimaryStart";
		Activate(fist); Activate(smb);
		// No frame is stepped, so the 3 damage must be applied synchronously by the forwarded
		// FirePrimaryStart message.
		smb.SendMessage("FireMelee"); // the attack animation's event
		Assert.Equal(3f, b.healthBasic.damage);
		Assert.Equal(new Vector3(10, 0, 1), fist.impact.pooledObjects[0].transform.position);
	}

	[Fact]
	public void J25_PhysicsLauncher_launches_instantly_and_holds_up_in_anti_gravity()
	{
		Func<float, physicsType, float, Rigidbody> padAndBall = (x, type, ballY) =>
		{
			GameObject pad = Obj("Pad", new Vector3(x, 0, 0));
			BoxCollider box = pad.AddComponent<BoxCollider>();
			// A 4 × 2 × 4 trigger box centred at y = 0 spans y from -1 to 1, so the floater starts
			// inside it and the jumper falls into it from 4.
			box.isTrigger = true; box.size = new Vector3(4, 2, 4);
			PhysicsLauncher pl = pad.AddComponent<PhysicsLauncher>();
			pl.forceType = type; pl.force = 10;
			Activate(pl);
			GameObject ball = Obj("Ball", new Vector3(x, ballY, 0));
			ball.AddComponent<SphereCollider>();
			return Activate(ball.AddComponent<Rigidbody>());
		};
		Rigidbody jumper = padAndBall(0, physicsType.Instant, 4), floater = padAndBall(20, physicsType.AntiGravity, 0.5f);
		float top = 0;
		// The jumper's peak height is tracked each frame, because its final height after 120
		// frames says nothing about the launch.
		for (int i = 0; i < 120; i++) { Host.Frame(1); top = Mathf.Max(top, jumper.transform.position.y); }
		Assert.True(top > 6, "peak " + top); // dropped from 4, sent up at 10 m/s from the pad's top
		Assert.InRange(floater.transform.position.y, 0f, 2.5f);
	}

	[Fact]
	public void J26_TestSpawnController_keys_spawn_category_objects_from_the_ObjectPoolSystem()
	{
		ObjectPoolConfig asset;
		ObjectPoolSystem sys = PoolSystem(out asset);
		Activate(Obj("Spawner", new Vector3(3, 0, 0)).AddComponent<TestSpawnController>());
		// Each key is held for one frame and then released for one, so every press is read as a
		// separate key down.
		foreach (string k in new[] { "h", "h", "h", "j" }) { Input.SetKey(k, true); Host.Frame(1); Input.SetKey(k, false); Host.Frame(1); }
		PooledObject[] a = sys.pool.Where(p => p.index == 0).ToArray();
		Assert.Equal(2, a.Length); // maxAmount 2: the third h restarts the oldest
		Assert.True(a.All(p => p.instance.activeSelf && p.instance.transform.position == new Vector3(3, 0, 0)));
		Assert.True(sys.pool.Single(p => p.index == 1).instance.activeSelf);
		Assert.Equal(0, asset.allCategories[0].currentAmount); // counts go to the pool's copy of the asset
	}

	[Fact]
	public void Weapon_Selector_SelectWeapon_activates_only_the_held_weapon_so_only_it_reads_the_mouse()
	{
		Weapon_EnergyMelee[] m = { EnergyMelee("M0"), EnergyMelee("M1"), EnergyMelee("M2") };
		Weapon_Selector sel = Armed(m);
		Activate(sel); Host.Frame(1);
		// On activation only slot 1 is left active, even though Armed switched every weapon on.
		Assert.Equal(new[] { false, true, false }, m.Select(w => w.gameObject.activeSelf).ToArray());
		// The click fires the held M1; after SelectWeapon(2), a second click fires M2 only.
		Input.SetMouseButton(0, true); Host.Frame(1); Input.SetMouseButton(0, false);
		sel.SelectWeapon(2);
		Input.SetMouseButton(0, true); Host.Frame(1);
		Assert.Equal(new[] { 0, 1, 1 }, m.Select(w => Live(w.launcher)).ToArray());
	}

	[Fact]
	public void Weapon_Selector_locking_and_unlocking_keep_the_held_weapon_indexed_and_locked_ones_off()
	{
		Weapon_EnergyMelee[] m = Enumerable.Range(0, 4).Select(i => EnergyMelee("M" + i)).ToArray();
		foreach (Weapon_EnergyMelee w in m) w.gameObject.AddComponent<WeaponUnlockState>();
		Weapon_Selector sel = Armed(m);
		sel.allWeapons[1].unlockState = sel.allWeapons[3].unlockState = false;
		Activate(sel);
		// With slots 1 and 3 locked, activation leaves only slot 2 live.
		Assert.Equal(new[] { false, false, true, false }, m.Select(w => w.gameObject.activeSelf).ToArray());
		sel.UnlockAllWeapons();
		Assert.True(m.All(w => w.GetComponent<WeaponUnlockState>().unlocked));
		// After any lock or unlock, availableWeapons at currentSelection must still be the
		// selected slot.
		Assert.Same(sel.availableWeapons[sel.currentSelection], sel.selectedWeapon);
		sel.SelectWeapon(3);
		sel.LockWeapon(1);
		Assert.Same(sel.availableWeapons[sel.currentSelection], sel.selectedWeapon);
		// M3 is firing when it is locked, so its fire state must be cleared along with
		// deactivation and its unlock flag.
		m[3].FirePrimaryStart();
		sel.LockWeapon(3);
		Assert.Same(sel.allWeapons[2], sel.selectedWeapon);
		Assert.True(m[2].gameObject.activeSelf);
		Assert.False(m[3].gameObject.activeSelf || m[3].fireState || m[3].GetComponent<WeaponUnlockState>().unlocked);
	}

	[Fact]
	public void J20_semi_automatic_energy_weapons_fire_once_per_FirePrimaryStart_shots_dealing_their_Damager_damage()
	{
		HealthScript enemy = Enemy(Vector3.zero);
		enemy.healthBasic.damageCooldown.duration = 0;
		GameObject mine = Prefab("Mine");
		// The mine is a kinematic trigger carrying SimpleDamageTrigger, so a pooled shot landing
		// on the enemy at the origin deals the firing weapon's Damager amount.
		mine.AddComponent<BoxCollider>().isTrigger = true;
		mine.AddComponent<Rigidbody>().isKinematic = true;
		mine.AddComponent<SimpleDamageTrigger>();
		Weapon_EnergyMelee melee = EnergyMelee("Sword");
		Arm(melee.launcher, melee.transform, mine, 3);
		melee.damager.damage = 3;
		Weapon_EnergyBlaster gun = Obj("Gun").AddComponent<Weapon_EnergyBlaster>();
		Arm(gun.launcher, gun.transform, mine, 3);
		gun.shootCooldown.duration = 0.1f; gun.damager.damage = 4;
		Activate(melee); Activate(gun);
		foreach (IWeapon w in new IWeapon[] { melee, gun }) w.FirePrimaryStart();
		Host.Frame(30); // still held: no more swings or shots
		// The total of 7 is one melee hit of 3 plus one shot of 4 while the trigger is still held.
		Assert.Equal(7f, enemy.healthBasic.damage);
		Assert.True(melee.animator.GetCurrentAnimatorStateInfo(0).IsName("Melee Attack"));
	}

	[Fact]
	public void GrenadeLauncher_OnDisable_detonates_every_live_grenade()
	{
		Weapon_GrenadeLauncher gl = Launcher(5);
		// Raising maxGrenades to 5 lets all five pool slots be live before the switch.
		gl.maxGrenades = 5;
		Weapon_Selector sel = Armed(Obj("Fist").AddComponent<Weapon_Melee>(), gl);
		Activate(sel);
		for (int i = 0; i < 5; i++) gl.FirePrimaryStart();
		Host.Frame(10);
		sel.SelectWeapon(0); // switching away disables the launcher
		Assert.Equal(0, Live(gl.launcher));
	}

	[Fact]
	public void ObjectPoolSystem_Spawn_keeps_the_most_recently_used_entry_first()
	{
		ObjectPoolConfig asset;
		ObjectPoolSystem sys = PoolSystem(out asset);
		for (int i = 0; i < 4; i++) Assert.Same(sys.Spawn(0), sys.pool[0].instance); // reuse, create, restart oldest, restart oldest
		// The pool now holds three entries, so a category-1 spawn must replace the oldest entry,
		// which belongs to category 0.
		sys.config.maxPoolSize = 3; sys.Spawn(1); // pool full: a new one replaces the oldest of the other category
		Assert.Same(sys.Spawn(1), sys.pool[0].instance); // active
		// Deactivating pool[1] checks that an inactive entry is also moved to the front when it is
		// reused.
		sys.pool[1].instance.SetActive(false);
		Assert.Same(sys.Spawn(0), sys.pool[0].instance); // inactive
	}

	[Fact]
	public void Weapon_Selector_WeaponReset_reaches_energy_weapons_and_a_weapon_taken_up_again_is_reset()
	{
		HealthScript enemy = Enemy(new Vector3(0, 0, 5));
		enemy.healthBasic.damageCooldown.duration = 0;
		Weapon_LaserBeam beam = Laser();
		Weapon_EnergyBlaster gun = Obj("EnergyBlaster").AddComponent<Weapon_EnergyBlaster>();
		Arm(gun.launcher, gun.transform, Prefab("Bolt"), 3);
		// A 0.5 s cooldown is still running when the gun is taken up again a moment later.
		gun.shootCooldown.duration = 0.5f;
		Weapon_Selector sel = Armed(gun, beam, EnergyMelee("EnergyMelee"));
		Activate(sel);
		beam.FirePrimaryStart(); Host.Frame(5);
		Assert.Equal(5f, enemy.healthBasic.damage); // once per damageTimer period
		sel.WeaponReset();
		Assert.False(beam.fireState);
		// After WeaponReset, a single frame of firing already adds another 5, so the reset also
		// restarts the damage timing.
		beam.FirePrimaryStart(); Host.Frame(1);
		Assert.Equal(10f, enemy.healthBasic.damage);
		sel.SelectWeapon(0); gun.FirePrimaryStart();
		sel.SelectWeapon(1); sel.SelectWeapon(0); gun.FirePrimaryStart(); // taken up again mid-cooldown
		// Both presses produced shots, so re-selecting the gun cleared its running cooldown.
		Assert.Equal(2, Live(gun.launcher));
	}
}
