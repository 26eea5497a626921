/*
 * Exercises health, damage, timer, pooling, respawn and audio components by building small scenes
 * in code, stepping frames with Host.Frame and asserting on damage totals, activity, event counts
 * and positions. Enemy builds a not yet activated, gravity-free collidable target with a
 * HealthScript. Bolt builds an already active trigger projectile moving along +x whose contact
 * calls TriggerDeath. Count tallies active scene objects by name, and Linear supplies a falloff
 * curve running from 1 to 0. Most tests set fields and listeners before Activate and then
 * alternate Frame steps with assertions, so an assertion placed between two steps fixes when an
 * event may happen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class HealthTests : World
{
	/// <summary>
	/// Empty component whose only role here is to be the MonoBehaviour that GeneralTimer.StartTimer
	/// receives in the timer test.
	/// </summary>
	class Runner : MonoBehaviour { }

	/// <summary>
	/// Returns the target before activation, so callers can set cooldowns, prefabs and listeners
	/// first; health defaults to 100, which keeps targets alive in the tests where damage only
	/// accumulates.
	/// </summary>
	static HealthScript Enemy(string name, Vector3 pos, float health = 100, Transform parent = null)
	{
		GameObject go = Obj(name, pos, parent);
		go.AddComponent<BoxCollider>();
		// Without gravity the body keeps its position, so the x-axis bolts meet it and the
		// position assertions stay exact; the rigidbody also takes the grenade's push.
		go.AddComponent<Rigidbody>().useGravity = false;
		HealthScript h = go.AddComponent<HealthScript>();
		h.healthBasic.health = health;
		return h;
	}

	// A projectile flying +x whose trigger calls TriggerDeath, as the prefab wires it.
	static GenericProjectile Bolt(Vector3 pos, float damage)
	{
		GameObject go = Obj("Bolt", pos);
		// A trigger collider lets the bolt pass into targets and raise enter events instead of
		// bouncing off them.
		go.AddComponent<BoxCollider>().isTrigger = true;
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		// At 10 units per second a bolt starting at x -3 reaches a target at the origin 0.3
		// seconds before one starting at x -6, which separates the two hits in the first test.
		rb.velocity = new Vector3(10, 0, 0);
		GenericProjectile p = go.AddComponent<GenericProjectile>();
		p.damage.damage = damage;
		GenericTrigger t = go.AddComponent<GenericTrigger>();
		// -1 sets every bit of the mask, so contacts on any layer count.
		t.layerMask = -1;
		t.OnEnter.AddListener(p.TriggerDeath);
		// Unlike Enemy, the bolt comes back already active and starts moving at once.
		return Activate(p);
	}

	/// <summary>
	/// Matches exact names, and Instantiate appends (Clone), so "Debris(Clone)" counts spawned
	/// copies only; FindObjectsOfType skips inactive objects by default, so inactive pooled copies
	/// are left out.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	/// <summary>
	/// Keys (0,1) and (1,0) with tangents of -1 form a straight line with value 1 - t, so t = 0.3
	/// gives 0.7.
	/// </summary>
	static AnimationCurve Linear() { return new AnimationCurve(new Keyframe(0, 1) { outTangent = -1 }, new Keyframe(1, 0) { inTangent = -1 }); }

	[Fact]
	public void J01_projectiles_damage_enemy_health_until_it_dies_once_with_death_effect()
	{
		// With health 3 and 2 per bolt, the first bolt leaves damage at 2 and the second takes it
		// to 4, past 3; the 0.1 cooldown is short enough for the second bolt to land.
		HealthScript enemy = Enemy("Enemy", Vector3.zero, 3);
		enemy.healthBasic.damageCooldown.duration = 0.1f;
		enemy.destruction.deathPrefab.prefab = Prefab("Debris");
		enemy.destruction.deathPrefab.amount = 1;
		int deaths = 0;
		enemy.healthEvents.onDeath.AddListener(() => deaths++);
		Activate(enemy);
		GenericProjectile a = Bolt(new Vector3(-3, 0, 0), 2), b = Bolt(new Vector3(-6, 0, 0), 2);
		// After 20 frames only bolt a has arrived; it hides itself through TriggerDeath while the
		// enemy survives.
		Host.Frame(20);
		Assert.Equal(2f, enemy.healthBasic.damage);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(enemy.gameObject.activeSelf);
		Host.Frame(20);
		Assert.False(b.gameObject.activeSelf);
		Assert.True(enemy.healthBasic.isDead);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(1, Count("Debris(Clone)"));
		// Death and DamageBypass on an already dead enemy must not raise onDeath again, so deaths
		// stays 1.
		enemy.Death();
		enemy.DamageBypass(5);
		Assert.Equal(1, deaths);
	}

	[Fact]
	public void J01_cooldown_and_immortality_block_damage_and_DamageBypass_skips_only_the_cooldown()
	{
		// Health defaults to 100, so none of the 2-point hits below can kill; blast sits at the
		// origin, 2 units from h and inside radius 5.
		HealthScript h = Activate(Enemy("Enemy", new Vector3(2, 0, 0)));
		Transform blast = Obj("Blast").transform;
		// A single key at (0,1) keeps the curve flat at 1, so every hit deals the full 2 whatever
		// the distance.
		Explosion ex = new Explosion { radius = 5, damage = 2, mask = -1, damageFalloff = new AnimationCurve(new Keyframe(0, 1)) };
		ex.forceFalloff = ex.damageFalloff;
		ex.ExplodeSingle(blast, h.transform);
		// The second back-to-back explosion falls inside the damage cooldown, leaving damage at 2.
		ex.ExplodeSingle(blast, h.transform);
		Assert.Equal(2f, h.healthBasic.damage);
		ex.damageBypass = true;
		// With damageBypass the radius explosion ignores the cooldown started above, giving 2 + 2
		// = 4.
		ex.ExplodeV2(blast);
		Assert.Equal(4f, h.healthBasic.damage);
		// 70 frames let the cooldown expire, so this hit lands and brings the total to 6.
		Host.Frame(70);
		h.Damage(2);
		h.gameObject.SetActive(false); h.gameObject.SetActive(true); // hidden and shown mid-cooldown
		Host.Frame(70);
		h.Damage(2);
		// Reaching 8 shows damage is accepted again after the object was hidden and shown
		// mid-cooldown.
		Assert.Equal(8f, h.healthBasic.damage);
		// Immortality blocks both the plain hit and the bypassing explosion even after the
		// cooldown has run out, so damage stays at 8.
		h.MakeImmortal(true);
		Host.Frame(70);
		h.Damage(2);
		ex.ExplodeV2(blast);
		Assert.Equal(8f, h.healthBasic.damage);
	}

	[Fact]
	public void J01_timed_life_kills_and_Reset_restores_at_spawn_point_with_onReset()
	{
		// A 2-point hit against health 5 leaves the drone alive, so its death has to come from the
		// 0.5 second life timer, which runs out between the two 20-frame steps.
		HealthScript h = Enemy("Drone", Vector3.zero, 5);
		h.healthBasic.timedLife = true;
		h.healthBasic.lifeTimer.duration = 0.5f;
		h.healthBasic.spawnPoint = Obj("Pad", new Vector3(5, 0, 0)).transform;
		h.healthBasic.spawnPrefab.prefab = Prefab("Sparkle");
		h.healthBasic.spawnPrefab.amount = 1;
		int deaths = 0, resets = 0;
		h.healthEvents.onDeath.AddListener(() => deaths++);
		h.healthEvents.onReset.AddListener(() => resets++);
		Activate(h);
		h.Damage(2);
		Host.Frame(20);
		Assert.True(h.gameObject.activeSelf);
		Host.Frame(20);
		Assert.True(h.healthBasic.isDead && !h.gameObject.activeSelf && deaths == 1);
		// Reset revives the drone at the spawn point instead of where it died, clears its damage,
		// raises onReset and spawns one Sparkle there.
		h.Reset();
		Assert.True(h.gameObject.activeSelf && !h.healthBasic.isDead && resets == 1);
		Assert.Equal(0f, h.healthBasic.damage);
		Assert.True(h.transform.position == new Vector3(5, 0, 0));
		Assert.Equal(1, Count("Sparkle(Clone)"));
		Assert.Equal(new Vector3(5, 0, 0), h.healthBasic.spawnPrefab.pooledObjects[0].transform.position);
		// A second death after another 40 frames shows Reset restarts the life timer.
		Host.Frame(40);
		Assert.Equal(2, deaths);
	}

	[Fact]
	public void J01_subobjects_all_dead_raise_parents_onSubobjectsDead_and_follow_its_Reset_and_Death()
	{
		HealthScript boss = Enemy("Boss", Vector3.zero);
		// Each turret has health 1 and is a transform child of the boss, linked both ways: parent
		// on the turret side and subObjects on the boss side.
		HealthScript a = Enemy("TurretA", new Vector3(-1, 1, 0), 1, boss.transform), b = Enemy("TurretB", new Vector3(1, 1, 0), 1, boss.transform);
		a.subObjectChain.parent = b.subObjectChain.parent = boss.gameObject;
		boss.subObjectChain.subObjects.AddRange(new[] { a.gameObject, b.gameObject });
		int allDead = 0;
		boss.healthEvents.onSubobjectsDead.AddListener(() => allDead++);
		Activate(a); Activate(b); Activate(boss);
		// onSubobjectsDead fires only once the last listed subobject dies: after a the count is 0,
		// after b it is 1.
		a.Damage(1);
		Assert.Equal(0, allDead);
		b.Damage(1);
		Assert.Equal(1, allDead);
		boss.Reset();
		// activeInHierarchy is checked because the turrets sit under the boss transform and count
		// as active only while the boss is too.
		Assert.True(!a.healthBasic.isDead && a.gameObject.activeInHierarchy && !b.healthBasic.isDead && b.gameObject.activeInHierarchy);
		// Killing the boss takes its turrets down with it without raising onSubobjectsDead a
		// second time.
		boss.Damage(500);
		Assert.True(a.healthBasic.isDead && b.healthBasic.isDead);
		Assert.Equal(1, allDead);
	}

	[Fact]
	public void J02_hits_on_HealthRelayScript_reach_the_health_behind_it()
	{
		// The tank has no collider of its own, so every hit it takes has to pass through the
		// armor's relay.
		HealthScript tank = Obj("Tank").AddComponent<HealthScript>();
		tank.healthBasic.health = 10;
		GameObject armor = Obj("Armor", Vector3.zero, tank.transform);
		armor.AddComponent<BoxCollider>();
		armor.AddComponent<HealthRelayScript>().relay.health = tank;
		int deaths = 0;
		tank.healthEvents.onDeath.AddListener(() => deaths++);
		Activate(armor.transform); Activate(tank);
		Bolt(new Vector3(-3, 0, 0), 3);
		Host.Frame(30);
		Assert.Equal(3f, tank.healthBasic.damage);
		// damageBypass lets the explosion land despite the cooldown left by the bolt; 3 + 7
		// reaches the tank's health of 10 and kills it.
		Explosion ex = new Explosion { radius = 2, damage = 7, mask = -1, damageBypass = true };
		ex.ExplodeV2(armor.transform);
		Assert.True(tank.healthBasic.isDead && deaths == 1 && !tank.gameObject.activeSelf);
	}

	[Fact]
	public void J03_SimpleDamageTrigger_hurts_on_contact_then_dies()
	{
		HealthScript walker = Enemy("Walker", new Vector3(5, 0, 0));
		// The mine sits on the walker, so the trigger overlaps from the start; 30 damage against
		// health 100 leaves the walker alive, and the mine is expected inactive after its hit.
		SimpleDamageTrigger mine = Obj("Mine", new Vector3(5, 0, 0)).AddComponent<SimpleDamageTrigger>();
		mine.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		mine.damage.damage = 30;
		Activate(walker); Activate(mine);
		Host.Frame(60);
		Assert.Equal(30f, walker.healthBasic.damage);
		Assert.False(mine.gameObject.activeSelf);
	}

	[Fact]
	public void J03_DamageZone_box_is_half_extents_and_SmashKiller_hits_only_what_both_boxes_hold()
	{
		DamageZone zone = Obj("Zone").AddComponent<DamageZone>();
		zone.GetComponent<BoxCollider>().isTrigger = true;
		// The expected hits fit half extents of 1 at scale 1, covering x -1 to 1: In's unit box at
		// -0.5 to 0.5 is hit, Edge's at 1.1 to 2.1 is missed, and scaling by 2 widens the cover to
		// x 2.
		zone.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		zone.damage.damage = 1;
		zone.mask = -1;
		HealthScript inside = Enemy("In", Vector3.zero), edge = Enemy("Edge", new Vector3(1.6f, 0, 0));
		SmashKiller smash = Obj("Smasher", new Vector3(10, 0, 0)).AddComponent<SmashKiller>();
		smash.colliderA = smash.gameObject.AddComponent<BoxCollider>();
		smash.colliderB = smash.gameObject.AddComponent<BoxCollider>();
		smash.colliderA.isTrigger = smash.colliderB.isTrigger = true;
		smash.colliderA.size = smash.colliderB.size = new Vector3(2, 2, 2);
		// A spans x 9 to 11 and B, shifted by 1, spans 10 to 12; Crushed (10.5 to 11.5) lies in
		// both and is hit, while Aside (8.7 to 9.7) lies only in A.
		smash.colliderB.center = new Vector3(1, 0, 0);
		smash.damage.damage = 1;
		smash.mask = -1;
		HealthScript crushed = Enemy("Crushed", new Vector3(11, 0, 0)), aside = Enemy("Aside", new Vector3(9.2f, 0, 0));
		foreach (HealthScript h in new[] { inside, edge, crushed, aside }) Activate(h);
		Activate(zone); Activate(smash);
		Host.Frame(10);
		Assert.Equal(new[] { 1f, 0f, 1f, 0f }, new[] { inside, edge, crushed, aside }.Select(h => h.healthBasic.damage));
		zone.transform.localScale = Vector3.one * 2; // now holds the edge
		smash.transform.rotation = Quaternion.Euler(0, 180, 0); // B's center turns to x 9, onto the one aside
		Host.Frame(10);
		// In and Crushed stay at 1, so repeat contact within these 10 frames adds nothing, while
		// Edge and Aside take their first hit.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f }, new[] { inside, edge, crushed, aside }.Select(h => h.healthBasic.damage));
	}

	[Fact]
	public void J04_grenade_explodes_on_AutoDestruct_after_minDetonateTime_pushing_and_damaging_by_falloff()
	{
		SimpleDamageTrigger grenade = Obj("Grenade").AddComponent<SimpleDamageTrigger>();
		// An AutoDestruct sent before 0.5 seconds is ignored, which the first SendMessage checks;
		// after 40 more frames the second one detonates.
		grenade.minDetonateTime.duration = 0.5f;
		Explosion ex = grenade.destruction.explosion;
		ex.radius = 5; ex.damage = 10; ex.force = 10; ex.upForce = 2; ex.mask = -1;
		ex.damageFalloff = ex.forceFalloff = Linear();
		int booms = 0;
		ex.onExplode.AddListener(() => booms++);
		// The expected values fit a distance taken to the nearest point of each unit box: Near's
		// face is 1.5 away, 1.5 / 5 = 0.3, Linear gives 0.7, so 10 * 0.7 = 7; Far's face is 3.5
		// away, giving 0.3 and 3; Out's face is 5.5 away, beyond radius 5.
		HealthScript near = Enemy("Near", new Vector3(2, 0, 0)), far = Enemy("Far", new Vector3(-4, 0, 0)), outside = Enemy("Out", new Vector3(0, 0, 6));
		foreach (HealthScript h in new[] { near, far, outside }) Activate(h);
		Activate(grenade);
		grenade.SendMessage("AutoDestruct");
		Assert.True(grenade.gameObject.activeSelf);
		Host.Frame(40);
		grenade.SendMessage("AutoDestruct");
		Assert.False(grenade.gameObject.activeSelf);
		Assert.Equal(1, booms);
		Assert.Equal(7f, near.healthBasic.damage, 3);
		Assert.Equal(3f, far.healthBasic.damage, 3);
		Assert.Equal(0f, outside.healthBasic.damage);
		Vector3 v = near.GetComponent<Rigidbody>().velocity;
		// The push is force times falloff along x, 10 * 0.7 = 7, plus upForce 2 on y.
		Assert.True(v == new Vector3(7, 2, 0), v.ToString());
	}

	[Fact]
	public void J05_DestructionScript_timed_life_ac_auto_disable_and_EventTimer_sequence()
	{
		DestructionScript shell = Obj("Shell").AddComponent<DestructionScript>();
		shell.lifeTimer.duration = 0.5f;
		// The shell is destroyed only through its life timer's onComplete, wired here.
		shell.lifeTimer.timerEvents.onComplete.AddListener(shell.Destroy);
		shell.destruction.deathPrefab.prefab = Prefab("Smoke");
		// The pool holds two Smoke copies, but one death puts a single one in play, and Count sees
		// only active objects.
		shell.destruction.deathPrefab.amount = 2;
		ac flash = Obj("Flash").AddComponent<ac>();
		flash.duration = 0.3f;
		Activate(shell); Activate(flash);
		EventTimer ev = new EventTimer { onStart = new UnityEvent(), onStay = new UnityEvent(), onExit = new UnityEvent() };
		int stays = 0, exits = 0;
		ev.onStay.AddListener(() => stays++);
		ev.onExit.AddListener(() => exits++);
		// flash only hosts the coroutine; the assertions expect repeated onStay calls over 0.1
		// seconds and then one onExit, with 6 to 8 stays allowing for where the window's edges
		// fall between frames.
		flash.StartCoroutine(ev.PlaySequence(0.1f));
		Host.Frame(12);
		Assert.True(exits == 1 && stays >= 6 && stays <= 8, stays + " stays");
		Assert.True(flash.gameObject.activeSelf);
		Host.Frame(10);
		Assert.False(flash.gameObject.activeSelf);
		Assert.True(shell.gameObject.activeSelf);
		// The 0.5 second life timer ends between frame 22 and frame 37, deactivating the shell and
		// spawning its Smoke.
		Host.Frame(15);
		Assert.False(shell.gameObject.activeSelf);
		Assert.Equal(1, Count("Smoke(Clone)"));
	}

	[Fact]
	public void J05_GeneralTimer_restart_completes_once_and_cancel_never()
	{
		Runner r = Activate(Obj("Runner").AddComponent<Runner>());
		int done = 0;
		GeneralTimer t = new GeneralTimer { duration = 0.2f, timerEvents = new TimerEvents(), onComplete = () => done++ };
		t.StartTimer(r);
		Host.Frame(6);
		// Restarting 6 frames in replaces the running countdown: 14 frames after the first start
		// nothing has completed, and done ending at 1, not 2, shows the first run was dropped.
		t.StartTimer(r);
		Host.Frame(8);
		Assert.Equal(0, done);
		Assert.True(t.state);
		Host.Frame(30);
		Assert.Equal(1, done);
		Assert.False(t.state);
		// This overload passes the duration directly; Cancel 3 frames later stops it for good,
		// with state false and no call to onComplete.
		t.StartTimer(r, 0.2f);
		Host.Frame(3);
		t.Cancel();
		Host.Frame(30);
		Assert.Equal(1, done);
		Assert.False(t.state);
	}

	[Fact]
	public void J06_BasicEnemyRespawn_spawns_its_pool_and_respawns_the_dead_up_to_the_limit_or_forever()
	{
		GameObject grunt = Prefab("Grunt");
		grunt.AddComponent<BoxCollider>();
		grunt.AddComponent<HealthScript>().healthBasic.health = 1;
		BasicEnemyRespawn spawner = Obj("Spawner").AddComponent<BasicEnemyRespawn>();
		spawner.spawnPoint = Obj("Point", new Vector3(3, 0, 0)).transform;
		spawner.pool.prefab = grunt;
		spawner.pool.amount = 2;
		// The limit is one respawn with spawnTime 1, and pool amount 2 puts two grunts in play
		// when the spawner activates.
		spawner.canRespawn = true; spawner.maxTotalRespawns = 1; spawner.spawnTime = 1;
		Activate(spawner);
		List<GameObject> pool = spawner.pool.pooledObjects;
		Assert.Equal(2, pool.Count);
		// Spawn positions need not be exact; each grunt only has to be within 1.42 of the point.
		Assert.All(pool, g => Assert.True(g.activeSelf && Vector3.Distance(g.transform.position, new Vector3(3, 0, 0)) < 1.42f));
		HealthScript a = pool[0].GetComponent<HealthScript>(), b = pool[1].GetComponent<HealthScript>();
		a.Damage(1);
		Host.Frame(30);
		Assert.False(a.gameObject.activeSelf);
		Host.Frame(40);
		// Grunt a is gone 30 frames after dying and back 70 frames after, alive and counted as
		// respawn 1.
		Assert.True(a.gameObject.activeSelf && !a.healthBasic.isDead && spawner.totalRespawns == 1);
		a.Damage(1);
		Host.Frame(70);
		// With the single respawn used up, a stays inactive after its second death.
		Assert.False(a.gameObject.activeSelf);
		spawner.infiniteRespawns = true;
		b.Damage(1);
		Host.Frame(70);
		Assert.Equal(1, pool.Count(g => g.activeSelf));
		// infiniteRespawns overrides the limit: b comes back and the counter still rises to 2,
		// while a stays down.
		Assert.Equal(2, spawner.totalRespawns);
		spawner.SpawnAll();
		spawner.infiniteRespawns = false; spawner.maxTotalRespawns = 4;
		a.Damage(1); b.Damage(1);
		Host.Frame(70);
		// Ending with one grunt back and the counter at 4 shows the raised limit stopped the
		// remaining respawn.
		Assert.True(pool.Count(g => g.activeSelf) == 1 && spawner.totalRespawns == 4);
	}

	[Fact]
	public void J06_ObjectPool_fills_once_on_Start_or_first_Spawn_and_gives_null_when_all_active()
	{
		GameObject orb = Prefab("Orb");
		Transform at = Obj("At", new Vector3(1, 2, 3)).transform;
		ObjectPool lazy = new ObjectPool { prefab = orb, amount = 2 };
		// Spawn before Start fills the pool to its amount of 2 and returns an active copy placed
		// at the given transform.
		GameObject first = lazy.Spawn(at);
		Assert.Equal(2, lazy.pooledObjects.Count);
		Assert.True(first.activeSelf && first.transform.position == at.position);
		// Start after a lazy fill adds no further copies.
		lazy.Start();
		Assert.Equal(2, lazy.pooledObjects.Count);
		Assert.NotNull(lazy.Spawn(at));
		// With both copies active, Spawn returns null; deactivating one makes that same instance
		// available again.
		Assert.Null(lazy.Spawn(at));
		first.SetActive(false);
		Assert.Same(first, lazy.Spawn(at));
		ObjectPool eager = new ObjectPool { prefab = orb, amount = 3 };
		eager.Start();
		// A second Start also leaves the count at 3, and prefilled copies stay inactive until
		// spawned.
		eager.Start();
		Assert.Equal(3, eager.pooledObjects.Count);
		Assert.All(eager.pooledObjects, g => Assert.False(g.activeSelf));
	}

	[Fact]
	public void J07_player_respawns_at_the_checkpoint_after_death()
	{
		PlayerSpawn spawner = Obj("PlayerSpawn").AddComponent<PlayerSpawn>();
		spawner.spawnPoint = Obj("Start", new Vector3(0, 1, 0)).transform;
		SetPlayerCheckpoint checkpoint = Obj("Checkpoint", new Vector3(20, 1, 0)).AddComponent<SetPlayerCheckpoint>();
		checkpoint.spawnPointLocation = checkpoint.transform;
		HealthScript player = Enemy("Player Avatar", new Vector3(15, 1, 0), 1);
		spawner.pool.pooledObjects.Add(player.gameObject);
		// The player is placed in the spawner's pool by hand, and its death triggers Respawn.
		player.healthEvents.onDeath.AddListener(spawner.Respawn);
		Activate(spawner); Activate(checkpoint); Activate(player);
		Host.Frame(1);
		// The respawn location moves to the checkpoint at (20,1,0), away from the start at
		// (0,1,0).
		checkpoint.UpdateSpawnPoint();
		player.Damage(1);
		Host.Frame(150);
		Assert.False(player.gameObject.activeSelf);
		Host.Frame(40);
		// The player stays down for at least 150 frames and is back within 190, alive, with damage
		// cleared and standing at the checkpoint.
		Assert.True(player.gameObject.activeSelf && !player.healthBasic.isDead);
		Assert.Equal(0f, player.healthBasic.damage);
		Assert.True(player.transform.position == new Vector3(20, 1, 0));
	}

	[Fact]
	public void J07_RespawnTester_respawns_the_group_only_when_all_are_dead()
	{
		HealthScript a = Activate(Enemy("A", Vector3.zero, 1)), b = Activate(Enemy("B", new Vector3(3, 0, 0), 1));
		RespawnTester tester = Obj("Tester").AddComponent<RespawnTester>();
		tester.objects = new[] { a, b };
		int ok = 0, fail = 0;
		tester.onRespawn.AddListener(() => ok++);
		tester.onRespawnFail.AddListener(() => fail++);
		Activate(tester);
		a.Damage(1);
		// With b still alive the group respawn fails: onRespawnFail fires and a stays dead.
		tester.RespawnGroup();
		Assert.True(fail == 1 && ok == 0 && a.healthBasic.isDead);
		tester.RespawnDead();
		Assert.True(!a.healthBasic.isDead && a.gameObject.activeSelf);
		a.Damage(1);
		b.Damage(1);
		tester.RespawnGroup();
		// ok reaches 2 over the RespawnDead call and this group respawn together.
		Assert.Equal(2, ok);
		Assert.True(!a.healthBasic.isDead && !b.healthBasic.isDead && a.gameObject.activeSelf && b.gameObject.activeSelf);
	}

	[Fact]
	public void J08_health_plays_damage_sound_and_impact_and_a_death_sound_that_outlives_it()
	{
		AudioClip clip = new AudioClip { length = 0.5f };
		GameObject hit = Prefab("HitSound"), die = Prefab("DeathSound");
		foreach (GameObject p in new[] { hit, die }) p.AddComponent<DamageSoundRandomizer>().audioSources = new[] { new AudioShot { audioClip = clip } };
		HealthScript crate = Enemy("Crate", Vector3.zero, 2);
		crate.healthEvents.damageSound = hit;
		crate.healthEvents.deathSound = die;
		BHB_DamageImpact impact = crate.gameObject.AddComponent<BHB_DamageImpact>();
		impact.ps = crate.gameObject.AddComponent<ParticleSystem>();
		impact.sound = crate.gameObject.AddComponent<AudioSource>();
		impact.sound.clip = clip;
		crate.healthEvents.onDamage.AddListener(a => impact.PlayDamage());
		Activate(crate);
		// Activation places a HitSound copy under the crate, and the hit plays through its
		// AudioSource.
		AudioSource hitSource = crate.transform.Find("HitSound(Clone)").GetComponent<AudioSource>();
		crate.Damage(1);
		Assert.True(hitSource.isPlaying && impact.ps.isPlaying && impact.sound.isPlaying);
		// 70 frames clear the damage cooldown, so the second point lands and kills the crate at
		// health 2.
		Host.Frame(70);
		crate.Damage(1);
		Assert.False(crate.gameObject.activeSelf);
		// The death sound plays from a separate TempAudio object, so it keeps going after the
		// crate is hidden; 40 frames later, past the 0.5 second clip, that object is gone.
		Assert.True(GameObject.Find("TempAudio").GetComponent<AudioSource>().isPlaying);
		Host.Frame(40);
		Assert.Null(GameObject.Find("TempAudio"));
	}

	[Fact]
	public void J08_ambient_sound_starts_at_random_time_replays_at_random_intervals_and_AudioCatalog_plays_slots()
	{
		AudioClip clip = new AudioClip { length = 2 };
		GameObject amb = Obj("Ambience");
		AudioSource src = amb.AddComponent<AudioSource>();
		src.clip = clip;
		amb.AddComponent<DamageSoundRandomizer>().audioSources = new[] { new AudioShot { audioClip = clip } };
		SoundRandomPlay rnd = amb.AddComponent<SoundRandomPlay>();
		rnd.minTime = 0.2f; rnd.maxTime = 0.4f;
		amb.AddComponent<SoundStartRandom>();
		Activate(src);
		Host.Frame(2);
		// The playback time has been moved somewhere within the 2 second clip without starting
		// playback.
		Assert.True(src.time > 0 && src.time <= 2 && !src.isPlaying);
		Host.Frame(25);
		// Within 25 frames the 0.2 to 0.4 second wait has elapsed and the source is playing.
		Assert.True(src.isPlaying);
		AudioSource speaker = Activate(Obj("Speaker").AddComponent<AudioSource>());
		AudioCatalog cat = speaker.gameObject.AddComponent<AudioCatalog>();
		cat.SetSource(speaker);
		cat.allClips = new[] { new AudioSlot { clip = clip, settings = new ClipSettings { pitch = 1.5f } }, new AudioSlot { clip = clip, mute = true, settings = new ClipSettings() } };
		// Slot 1 is muted, so PlayClip(1) leaves the speaker silent; slot 0 plays and applies its
		// pitch of 1.5.
		cat.PlayClip(1);
		Assert.False(speaker.isPlaying);
		cat.PlayClip(0);
		Assert.True(speaker.isPlaying && speaker.pitch == 1.5f);
		cat.PlayClipVariant(0);
		// The variant keeps the pitch within 0.1 of the slot's 1.5.
		Assert.InRange(speaker.pitch, 1.4f, 1.6f);
	}
}
