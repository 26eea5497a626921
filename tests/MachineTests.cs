/*
 * Exercises machine, trigger, dialogue, typewriter, event and state-machine components in small
 * scenes built through the World helpers. Each test builds its objects with the factories below,
 * assigns fields and adds UnityEvent listeners before calling Activate, then steps frames with
 * Host.Frame and checks positions, texts, flags and listener counters. The factories hand back
 * half-wired parts that the tests join together. Timing checks are counted in frames: the
 * ObjectFSM test expects 30 frames to add 0.5 to elapsedTime, so 60 frames make one second in
 * these checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class MachineTests : World
{
	/// <summary>
	/// Button name passed to Press by both button tests, so every press in this file targets the
	/// same input.
	/// </summary>
	const string Y = "1 Y Button";

	/// <summary>
	/// Constant curve with value 1 at keys 0 and 1, so evaluating it anywhere between them gives 1.
	/// </summary>
	static AnimationCurve Flat() { return new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)); }

	/// <summary>
	/// Steps one frame at a time until done returns true or the frame budget runs out, then calls
	/// done once more. Because that last check comes after the loop, a condition met on the final
	/// frame still counts. For example, with frames = 60 and done turning true after frame 12, it
	/// runs 12 frames and returns true.
	/// </summary>
	static bool Until(System.Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Host.Frame(1);
		return done();
	}

	/// <summary>
	/// Creates one activated transform per position, named Point0, Point1 and so on in argument
	/// order. The platform and elevator tests use the result as their waypoint list.
	/// </summary>
	static Transform[] Points(params Vector3[] ps)
	{
		var t = new Transform[ps.Length];
		for (int i = 0; i < ps.Length; i++) t[i] = Activate(Obj("Point" + i, ps[i]).transform);
		return t;
	}

	/// <summary>
	/// Player tagged Player on layer 8, with a 0.5 radius sphere and a rigidbody with gravity off
	/// so it does not fall from where a test puts it. The masks written as 1 &lt;&lt; 8 in this
	/// file set bit 8 and so match this layer.
	/// </summary>
	static GameObject Player(Vector3 pos)
	{
		GameObject p = Obj("Player", pos);
		p.tag = "Player"; p.layer = 8;
		p.AddComponent<SphereCollider>().radius = 0.5f;
		p.AddComponent<Rigidbody>().useGravity = false;
		return Activate(p.transform).gameObject;
	}

	/// <summary>
	/// Builds the player with StandardCharacter2D and CutsceneController, and gives the character a
	/// camera prefab with a child named Camera. Walker does not activate the player; the teleport
	/// tests call SetActive on it themselves.
	/// </summary>
	static CutsceneController Walker()
	{
		GameObject camPrefab = Prefab("LocalCam");
		Obj("Camera", parent: camPrefab.transform);
		GameObject player = Obj("Player");
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>().useGravity = false;
		StandardCharacter2D sc = player.AddComponent<StandardCharacter2D>();
		sc.localCam.cameraPrefab = camPrefab;
		CutsceneController cc = player.AddComponent<CutsceneController>();
		cc.character = sc;
		return cc;
	}

	/// <summary>
	/// Creates a player at the origin and a button whose mask has bit 8 set, matching that player's
	/// layer, then activates only the button.
	/// </summary>
	static ButtonActivator Button()
	{
		Player(Vector3.zero);
		ButtonActivator b = Obj("Button").AddComponent<ButtonActivator>();
		b.layerMask = 1 << 8;
		return Activate(b);
	}

	/// <summary>
	/// Puts the name and body texts, raw image, animator, panel and next button of a TextDisplay on
	/// one TextBox object or its children, then activates it.
	/// </summary>
	static TextDisplay Dialogue()
	{
		GameObject box = Obj("TextBox");
		TextDisplay td = box.AddComponent<TextDisplay>();
		td.nameText = Obj("Name", parent: box.transform).AddComponent<Text>();
		td.mainText = Obj("Main", parent: box.transform).AddComponent<Text>();
		td.textImage = box.AddComponent<RawImage>();
		td.displayAnim = box.AddComponent<Animator>();
		td.mainPanel = Obj("Panel", parent: box.transform);
		td.nextButton = Obj("Next", parent: box.transform);
		return Activate(td);
	}

	/// <summary>
	/// Dialogue slot with a flat text curve and a 0.3 end delay. J42 expects a two-letter line to
	/// show "H" and then "Hi" while it types.
	/// </summary>
	static TextSlot Slot(string name, string text)
	{
		return new TextSlot { name = name, mainText = text, textCurve = Flat(), endDelay = 0.3f };
	}

	/// <summary>
	/// Wires title, body and face-image children into typewriterUI and activates the typewriter
	/// before returning it.
	/// </summary>
	static SS_Typewriter Typewriter()
	{
		SS_Typewriter tw = Obj("Typewriter").AddComponent<SS_Typewriter>();
		tw.typewriterUI.titleText = Obj("Title", parent: tw.transform).AddComponent<Text>();
		tw.typewriterUI.displayText = Obj("Body", parent: tw.transform).AddComponent<Text>();
		tw.typewriterUI.textImage = Obj("Face", parent: tw.transform).AddComponent<RawImage>();
		return Activate(tw);
	}

	static SequenceClip Clip(string title, string text, Texture2D image = null)
	{
		return new SequenceClip { endDelay = 1, @event = new UnityEvent(),
			typewriterSettings = new TypeWriterSettings { title = title, mainText = text, image = image, textCurve = Flat() } };
	}

	/// <summary>
	/// Text, canvas group and MessageQueuePlayer all sit on one HUD object. lerpSpeed 4 sets the
	/// fade that J44 reads through canvasGroup.alpha and targetAlpha.
	/// </summary>
	static TextDisplayUIController Hud()
	{
		GameObject hud = Obj("HUD");
		TextDisplayUIController ui = hud.AddComponent<TextDisplayUIController>();
		ui.textDisplay = hud.AddComponent<Text>();
		ui.canvasGroup = hud.AddComponent<CanvasGroup>();
		ui.lerpSpeed = 4;
		hud.AddComponent<MessageQueuePlayer>();
		return Activate(ui);
	}

	[Fact]
	public void J37_ActivationTrigger_sees_player_and_key_GenericTrigger_fires_once()
	{
		// The player starts 5 units along x, so the first key press is expected to leave used at
		// 0.
		GameObject player = Player(new Vector3(5, 0, 0));
		ActivationTrigger trig = Obj("Npc").AddComponent<ActivationTrigger>();
		trig.mask = 1 << 8; trig.key = "e";
		int entered = 0, exited = 0, used = 0, zone = 0;
		trig.onEnter.AddListener(() => entered++); trig.onExit.AddListener(() => exited++); trig.onActivate.AddListener(() => used++);
		// Zone at z = 10 with a one-shot GenericTrigger; its enter count is checked after the
		// player leaves and comes back.
		GameObject z = Obj("Zone", new Vector3(0, 0, 10));
		z.AddComponent<BoxCollider>().isTrigger = true;
		GenericTrigger gen = z.AddComponent<GenericTrigger>();
		gen.layerMask = 1 << 8; gen.oneShot = true;
		gen.OnEnter.AddListener(c => zone++);
		Activate(trig); Activate(gen);
		Host.Frame(2);
		// The key is held for one stepped frame and then released, so each press lasts exactly one
		// frame.
		Input.SetKey("e", true); Host.Frame(1); Input.SetKey("e", false);
		Assert.Equal(0, used);
		// Moving to x = 0.5 brings the player close to the Npc; 15 frames pass before entry is
		// checked.
		player.transform.position = new Vector3(0.5f, 0, 0);
		Host.Frame(15);
		Assert.Equal(1, entered);
		Input.SetKey("e", true); Host.Frame(1); Input.SetKey("e", false);
		Assert.Equal(1, used);
		// Moving to the zone takes the player away from the Npc, which fires onExit, and enters
		// the zone for the first time.
		player.transform.position = new Vector3(0, 0, 10);
		Host.Frame(15);
		Assert.Equal(1, exited);
		// The player leaves the zone and comes back, but because oneShot is set, zone is expected
		// to stay at 1.
		player.transform.position = new Vector3(0, 0, 20); Host.Frame(3);
		player.transform.position = new Vector3(0, 0, 10); Host.Frame(3);
		Assert.Equal(1, zone);
	}

	[Fact]
	public void J38_button_press_makes_relay_run_platform_to_and_fro_and_stop()
	{
		ButtonActivator button = Button();
		button.delay = 0.1f;
		MachinePlatform mp = Obj("Platform").AddComponent<MachinePlatform>();
		// The two waypoints are 2 units apart and moveSpeed is 6, which is a third of a second per
		// leg if speed is in units per second.
		mp.platform = mp.transform; mp.moveSpeed = 6;
		mp.waypoints = Points(new Vector3(0, 5, 0), new Vector3(2, 5, 0));
		MachineRelay relay = Obj("Relay").AddComponent<MachineRelay>();
		relay.machines = new MachineToggle[] { mp };
		// The button calls the relay's Toggle rather than the platform, so the same press both
		// starts and stops the platform.
		button.action.AddListener(relay.Toggle);
		Activate(mp); Activate(relay);
		Host.Frame(10);
		// Before any press, the platform stays at its first waypoint.
		Near(new Vector3(0, 5, 0), mp.transform.position);
		Press(Y);
		Host.Frame(21);
		// After one press the platform reaches the far waypoint and then comes back on its own, as
		// the next check shows.
		Near(new Vector3(2, 5, 0), mp.transform.position, 0.11f);
		Host.Frame(20);
		Near(new Vector3(0, 5, 0), mp.transform.position, 0.11f);
		Host.Frame(10);
		// The second press stops the platform; the position taken right away must still hold 10
		// frames later.
		Press(Y);
		Vector3 p = mp.transform.position;
		Host.Frame(10);
		Assert.False(mp.activated);
		Near(p, mp.transform.position);
	}

	[Fact]
	public void J39_Elevator_queues_floors_then_travels_after_selection_delay()
	{
		Elevator el = Obj("Elevator").AddComponent<Elevator>();
		Transform cabin = el.platform = Activate(Obj("Cabin").transform);
		el.waypoints = Points(Vector3.zero, new Vector3(0, 4, 0), new Vector3(0, 8, 0));
		// The floors are 4 units apart and the cabin moves at speed 4; the flat curve keeps the
		// speed even along the way.
		el.moveSpeed = 4; el.smoothCurve = Flat();
		el.textDisplay = Obj("Display").AddComponent<Text>();
		Activate(el);
		Host.Frame(1);
		// The display shows a 1-based floor number, so waypoint 0 reads "1".
		Assert.Equal("1", el.textDisplay.text);
		// Two up requests raise the display to "3" at once, while the cabin stays still for the
		// selection delay, as the 50-frame check shows.
		el.ActivateUp(); el.ActivateUp();
		Assert.Equal("3", el.textDisplay.text);
		Host.Frame(50);
		Near(Vector3.zero, cabin.position);
		// By now the cabin has covered the 8 units to the top floor and stopped, so activeState is
		// false.
		Host.Frame(150);
		Near(new Vector3(0, 8, 0), cabin.position);
		Assert.False(el.activeState);
		// One down request from the top floor targets y = 4, which the display shows as "2".
		el.ActivateDown();
		Host.Frame(130);
		Near(new Vector3(0, 4, 0), cabin.position);
		Assert.Equal("2", el.textDisplay.text);
	}

	[Fact]
	public void J40_EnemyDoorEvent_locks_doors_until_all_enemies_die()
	{
		GameObject d = Obj("Door");
		SafetyDoorControl door = d.AddComponent<SafetyDoorControl>();
		Animator anim = door.doorAnimator = d.AddComponent<Animator>();
		GameObject barrier = Obj("Barrier"), exitLight = Obj("Light");
		// Open state means the exit light is on and the barrier is off; closing swaps the two, and
		// reopening swaps them back.
		door.objectsToEnable = new[] { exitLight }; door.objectsToDisable = new[] { barrier };
		GameObject group = Obj("Wave");
		var enemies = new List<HealthScript>();
		for (int i = 0; i < 2; i++)
		{
			GameObject e = Obj("Enemy" + i, parent: group.transform);
			HealthScript h = e.AddComponent<HealthScript>();
			// Health 1 against Damage(5) kills each enemy with one hit.
			h.healthBasic.health = 1; enemies.Add(h); e.SetActive(true);
		}
		EnemyDoorEvent arena = Obj("Arena").AddComponent<EnemyDoorEvent>();
		arena.doorList = new[] { door }; arena.enemyGroups = new[] { group };
		int done = 0; arena.onEventComplete.AddListener(() => done++);
		Activate(door); Activate(group.transform); Activate(arena);
		Host.Frame(2);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Remain Open") && exitLight.activeSelf && !barrier.activeSelf);
		// StartEvent closes the door at once, before any frame is stepped.
		arena.StartEvent();
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Close") && !exitLight.activeSelf && barrier.activeSelf);
		enemies[0].Damage(5); Host.Frame(1);
		// One enemy is still alive, so onEventComplete must not have fired yet.
		Assert.Equal(0, done);
		enemies[1].Damage(5); Host.Frame(1);
		Assert.Equal(1, done);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Open") && exitLight.activeSelf && !barrier.activeSelf);
	}

	[Fact]
	public void J41_TeleporterDoor_freezes_player_moves_it_to_destination_then_frees_it()
	{
		CutsceneController cc = Walker();
		StandardCharacter2D sc = cc.character;
		GameObject player = cc.gameObject;
		player.SetActive(true);
		TeleporterDoor door = Obj("Door").AddComponent<TeleporterDoor>();
		// Half a second of delay before the move and half a second after it. The test expects the
		// player at the destination 33 frames after the start, and teleportEnd after 30 more.
		door.player = player; door.preDelay = 0.5f; door.postDelay = 0.5f;
		door.walkToLocation = Activate(Obj("Inside", new Vector3(1, 0, 0)).transform);
		door.teleportDestination = Activate(Obj("Dest", new Vector3(20, 0, 0)).transform);
		int ended = 0; door.teleportEnd.AddListener(() => ended++);
		Activate(door);
		Host.Frame(2);
		door.StartTeleport();
		// While the teleport runs, the door is active, the cutscene controller holds the player
		// and master control is off.
		Assert.True(door.activated && cc.state && !sc.activeMasterControl);
		Host.Frame(33);
		Near(new Vector3(20, 0, 0), player.transform.position, 0.1f);
		Assert.Equal(0, ended);
		Host.Frame(30);
		Assert.Equal(1, ended);
		// After teleportEnd, the door, the cutscene state and master control all return to their
		// idle values.
		Assert.True(!door.activated && !cc.state && sc.activeMasterControl);
	}

	[Fact]
	public void J41_TeleporterDoor01_opens_on_mission_fades_and_SS_Teleporter_and_SS_TeleporterDoor_drive_the_player()
	{
		CutsceneController cc = Walker();
		GameObject player = cc.gameObject; player.tag = "Player";
		HealthScript hp = player.AddComponent<HealthScript>();
		cc.character.movement.active = true;
		player.SetActive(true);
		GameObject fade = Prefab("Fade");
		FadeControl fc = fade.AddComponent<FadeControl>(); fc.anim = fade.AddComponent<Animator>();
		Transform room = Activate(Obj("Room").transform), dest = Activate(Obj("Dest", new Vector3(20, 0, 0)).transform);
		dest.rotation = Quaternion.Euler(0, 90, 0);
		GameObject light = Activate(Obj("Light").transform).gameObject, wall = Obj("Wall");
		TeleporterDoor01 door = Obj("Door", parent: room).AddComponent<TeleporterDoor01>();
		door.animator = door.gameObject.AddComponent<Animator>();
		// With canTeleport false, the first StartTeleport leaves cc.state false until
		// OnMissionComplete opens the door.
		door.transitionCanvasPrefab = fade; door.canTeleport = false;
		door.objectsToEnable = new[] { light }; door.objectsToDisable = new[] { wall };
		door.walkTo = Activate(Obj("Far", new Vector3(0, 50, 0)).transform);
		SS_Teleporter tp = door.gameObject.AddComponent<SS_Teleporter>();
		tp.player = player.transform; tp.destination = dest;
		// Teleport is a listener on the door's fade-out event, so the jump to the destination
		// follows the fade.
		door.onFadeOut.AddListener(tp.Teleport);
		Activate(door); Host.Frame(1);
		// The fade prefab is expected to exist after activation, parented to the room that holds
		// the door.
		Animator fadeAnim = Object.FindObjectOfType<FadeControl>().anim;
		Assert.True(fadeAnim.transform.parent == room && !light.activeSelf && wall.activeSelf);
		door.StartTeleport(); Host.Frame(1);
		Assert.False(cc.state);
		door.OnMissionComplete();
		Assert.True(light.activeSelf && !wall.activeSelf && door.animator.GetCurrentAnimatorStateInfo(0).IsName("Open"));
		door.StartTeleport(); Host.Frame(10);
		// Within 10 frames the player is held by the cutscene controller, made immortal, and the
		// fade is in FadeOut.
		Assert.True(cc.state && hp.healthBasic.isImmortal && fadeAnim.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
		Host.Frame(173);
		// The walk target is 50 units up, so the player has not reached the destination at x = 20
		// yet.
		Assert.True(player.transform.position.x < 1);
		Host.Frame(10);
		Near(dest.position, player.transform.position);
		// The camera faces the destination's forward, which the 90-degree yaw set above turns away
		// from world forward.
		Near(dest.forward, cc.character.localCam.localCamera.forward);
		Host.Frame(60);
		Assert.True(fadeAnim.GetCurrentAnimatorStateInfo(0).IsName("FadeIn") && cc.state);
		Host.Frame(130);
		// Control and mortality come back only after the fade-in, and the player stays at the
		// destination.
		Assert.False(cc.state || hp.healthBasic.isImmortal);
		Near(dest.position, player.transform.position);
		// EnterDoor walks the player toward the room under cutscene control, so the player moves
		// away from the destination.
		SS_TeleporterDoor ss = door.gameObject.AddComponent<SS_TeleporterDoor>();
		ss.player = player; ss.walkTo = room;
		ss.EnterDoor(0.5f); Host.Frame(20);
		Assert.True(cc.state && cc.target == room && Vector3.Distance(dest.position, player.transform.position) > 0.01f);
	}

	[Fact]
	public void J42_TextTrigger_types_primary_slot_by_slot_then_secondary()
	{
		TextDisplay td = Dialogue();
		TextTrigger npc = Obj("Npc").AddComponent<TextTrigger>();
		npc.textDisplay = td;
		// Two primary slots and one secondary slot; the second Activate below is expected to play
		// the secondary line.
		npc.primaryText.sequence = new[] { Slot("Bob", "Hi"), Slot("Bob", "Go") };
		npc.secondaryText.sequence = new[] { Slot("Bob", "Again") };
		int exits = 0; npc.primaryText.onExit.AddListener(() => exits++);
		Activate(npc);
		npc.Activate();
		Assert.True(td.state && td.mainPanel.activeSelf && td.displayAnim.GetBool("State"));
		// Records each non-empty body text in order and skips a text equal to the last one
		// recorded, so each typing step appears once.
		var seen = new List<string>();
		for (int i = 0; i < 90; i++)
		{
			Host.Frame(1);
			string s = td.mainText.text;
			if (s != "" && (seen.Count == 0 || seen[seen.Count - 1] != s)) seen.Add(s);
			// The third recorded text is "G", the second slot's first letter; going back makes "H"
			// and "Hi" appear again before "G" and "Go".
			if (s == "G" && seen.Count == 3) td.SelectPrevious(); // back while typing
		}
		Assert.Equal(new[] { "H", "Hi", "G", "H", "Hi", "G", "Go" }, seen);
		Assert.Equal("Bob", td.nameText.text);
		// After the end delays, onExit fires once and the state, panel and animator flag all turn
		// off.
		Host.Frame(130);
		Assert.Equal(1, exits);
		Assert.False(td.state || td.mainPanel.activeSelf || td.displayAnim.GetBool("State"));
		npc.Activate();
		Assert.True(Until(() => td.mainText.text == "Again", 60));
	}

	[Fact]
	public void J43_SequencePlayer_clips_print_through_typewriter_in_order()
	{
		SS_Typewriter tw = Typewriter();
		SS_SequencePlayer sp = Obj("Cutscene").AddComponent<SS_SequencePlayer>();
		sp.typewriter = tw;
		Texture2D face = new Texture2D();
		sp.fullSequence.sequence = new[] { Clip("Kim", "Hey", face), Clip("Lee", "Ok"), Clip("Kim", "Bye") };
		// Each clip's event has the typewriter print from the sequence player, which is how a
		// clip's text reaches the UI.
		foreach (SequenceClip c in sp.fullSequence.sequence) c.@event.AddListener(() => sp.typewriter.Print(sp));
		int opened = 0, exited = 0;
		sp.fullSequence.onOpen.AddListener(() => opened++); sp.fullSequence.onExit.AddListener(() => exited++);
		Activate(sp);
		sp.PlaySequence();
		Assert.True(sp.isPlaying); Assert.Equal(1, opened);
		Host.Frame(20);
		Assert.Equal("Kim", tw.typewriterUI.titleText.text);
		Assert.Equal("Hey", tw.typewriterUI.displayText.text);
		Assert.True(tw.textComplete);
		// The first clip carries the face texture, so the image is shown; the second clip has
		// none, and the image is hidden.
		Assert.True(tw.typewriterUI.textImage.enabled && tw.typewriterUI.textImage.texture == face);
		Host.Frame(60);
		Assert.Equal("Lee", tw.typewriterUI.titleText.text);
		Assert.Equal("Ok", tw.typewriterUI.displayText.text);
		Assert.False(tw.typewriterUI.textImage.enabled);
		sp.SelectPreviousClip(); // back to the first clip, and on from there at the clips' pace
		// 170 frames after going back, the third clip's "Bye" is shown, while the sequence has not
		// exited yet.
		Host.Frame(170);
		Assert.Equal("Bye", tw.typewriterUI.displayText.text);
		Assert.Equal(0, exited);
		Host.Frame(20);
		Assert.Equal(1, exited);
		Assert.False(sp.isPlaying);
		sp.PlaySequence(); sp.SelectClip(3); sp.SelectClip(4); // closed while the last clip waits
		// Selecting past the last clip still ends the sequence once, which makes exited 2.
		Host.Frame(70);
		Assert.Equal(2, exited);
	}

	[Fact]
	public void J44_TextDisplayTriggerB_sends_its_message_once_to_the_HUD()
	{
		TextDisplayUIController ui = Hud();
		GameObject player = Player(new Vector3(5, 0, 0));
		GameObject sign = Obj("Sign");
		sign.AddComponent<BoxCollider>().isTrigger = true;
		TextDisplayTriggerB trig = sign.AddComponent<TextDisplayTriggerB>();
		// Bit 8 matches the player's layer.
		trig.playerMask = 1 << 8;
		// Both messageText and messageAsset are set; the HUD is expected to show the asset's text.
		trig.message.messageText = "plain";
		trig.message.messageAsset = ScriptableObject.CreateInstance<MessageText>();
		trig.message.messageAsset.text = "Press Y";
		trig.message.startDelay = 0.5f; trig.message.duration = 1;
		Activate(trig);
		Host.Frame(10);
		// The player starts 5 units away, so nothing is shown until it moves onto the sign.
		Assert.Equal("", ui.textDisplay.text);
		player.transform.position = Vector3.zero;
		Host.Frame(3);
		Assert.True(trig.hasBeenActivated);
		// After the 0.5 second start delay the message shows with full alpha.
		Host.Frame(45);
		Assert.Equal("Press Y", ui.textDisplay.text);
		Assert.Equal(1f, ui.canvasGroup.alpha, 3);
		Host.Frame(60);
		// After the 1 second duration alpha falls to 0, and since the trigger has fired once it
		// stays there.
		Assert.Equal(0f, ui.canvasGroup.alpha, 3);
		Host.Frame(120);
		Assert.Equal(0f, ui.canvasGroup.alpha, 3);
	}

	[Fact]
	public void J45_animator_state_and_enabled_object_complete_MultiActivator_which_plays_named_event()
	{
		GameObject console = Obj("Console");
		Animator anim = console.AddComponent<Animator>();
		EventList list = console.AddComponent<EventList>();
		MultiActivator multi = console.AddComponent<MultiActivator>();
		// Task 0 is set through EventList event 0 when the animator enters Powered; task 1 is set
		// by the lamp's enable event.
		multi.tasks.Add(new EventTask()); multi.tasks.Add(new EventTask());
		list.allEvents.Add(new UnityEvent()); list.allEvents[0].AddListener(() => multi.SetTaskTrue(0));
		EventListSMB smb = ScriptableObject.CreateInstance<EventListSMB>();
		smb.callOnStateEnter = true;
		// With callOnStateEnter set, playing Powered is expected to set task 0 at once.
		anim.AddBehaviour("Powered", smb);
		GameObject lamp = Obj("Lamp", parent: console.transform);
		EnableEvents ee = lamp.AddComponent<EnableEvents>();
		ee.onEnable.AddListener(() => multi.SetTaskTrue(1));
		SS_EventList named = console.AddComponent<SS_EventList>();
		named.eventList = new[] { new EventClip { name = "Open", @event = new UnityEvent() } };
		EventNode node = console.AddComponent<EventNode>();
		named.eventList[0].@event.AddListener(() => node.ActivateEvent(true));
		multi.onComplete.AddListener(() => named.PlayEvent("Open"));
		Activate(anim);
		anim.Play("Powered");
		Assert.True(multi.tasks[0].state);
		// Only one of the two tasks is done, so neither the MultiActivator nor the node is on.
		Assert.False(multi.state || node.state);
		lamp.SetActive(true);
		// Enabling the lamp completes the second task; onComplete plays the named Open event, and
		// that event activates the node.
		Assert.True(multi.state && node.state);
	}

	[Fact]
	public void J45_FSMEvent_state_object_raises_GlobalEvents_singleton_events_through_EventHelper()
	{
		// Clearing the singleton lets the first GlobalEvents become instance; the test expects the
		// second one not to replace it.
		GlobalEvents.instance = null;
		GlobalEvents first = Activate(Obj("Globals").AddComponent<GlobalEvents>());
		GlobalEvents copy = Activate(Obj("Globals").AddComponent<GlobalEvents>());
		int started = 0, ended = 0, ticks = 0, wrong = 0;
		first.onCutsceneStart.AddListener(() => started++); first.onCutsceneEnd.AddListener(() => ended++);
		copy.onCutsceneStart.AddListener(() => wrong++);
		GameObject cut = Obj("Cutscene");
		FSMEvent fe = cut.AddComponent<FSMEvent>();
		fe.onStateEnter.AddListener(() => EventHelper.CallEvent(GlobalEvents.instance.onCutsceneStart));
		fe.onStateUpdate.AddListener(() => ticks++);
		// A null event goes to CallEvent before the real one, and the test expects onCutsceneEnd
		// to fire anyway.
		fe.onStateExit.AddListener(() => { EventHelper.CallEvent(null); EventHelper.CallEvent(GlobalEvents.instance.onCutsceneEnd); });
		ObjectFSM fsm = Obj("Director").AddComponent<ObjectFSM>();
		fsm.allStates.Add(new ObjectState { stateName = "Idle", targetObject = Obj("Idle") });
		fsm.allStates.Add(new ObjectState { stateName = "Cutscene", targetObject = cut });
		Activate(fsm);
		Host.Frame(3);
		// While Idle is the current state, the cutscene object gets neither onStateEnter nor
		// onStateUpdate.
		Assert.Equal(0, started + ticks);
		fsm.SetState("Cutscene");
		Assert.Equal(1, started);
		Host.Frame(5);
		// onStateUpdate runs once per frame, so 5 frames give 5 ticks.
		Assert.Equal(5, ticks);
		fsm.SetState("Idle");
		Host.Frame(5);
		// Leaving the state fires the end event once and stops the ticks; the copy's listener
		// never runs.
		Assert.True(ended == 1 && ticks == 5 && wrong == 0 && GlobalEvents.instance == first);
	}

	[Fact]
	public void J46_ObjectFSM_shows_only_current_state_and_ObjectToggleSMB_follows_animator()
	{
		GameObject idle = Activate(Obj("Idle").transform).gameObject, alert = Activate(Obj("Alert").transform).gameObject;
		ObjectFSM fsm = Obj("Guard").AddComponent<ObjectFSM>();
		fsm.allStates.Add(new ObjectState { stateName = "Idle", targetObject = idle });
		fsm.allStates.Add(new ObjectState { stateName = "Alert", targetObject = alert });
		Activate(fsm);
		// Activation shows the first listed state's object and hides the other.
		Assert.True(idle.activeSelf && !alert.activeSelf);
		Host.Frame(30);
		// 30 frames add 0.5 seconds to the current state's elapsedTime.
		Assert.Equal(0.5f, fsm.currentState.elapsedTime, 2);
		fsm.SetState("Alert");
		// An unknown name leaves Alert as the current state.
		fsm.SetState("Missing");
		Assert.True(!idle.activeSelf && alert.activeSelf);
		GameObject door = Obj("Door");
		Animator anim = door.AddComponent<Animator>();
		ObjectToggler tog = door.AddComponent<ObjectToggler>();
		GameObject shut = Activate(Obj("Shut", parent: door.transform).transform).gameObject;
		GameObject open = Activate(Obj("Open", parent: door.transform).transform).gameObject;
		tog.stateObjects.AddRange(new[] { shut, open });
		ObjectToggleSMB smb = ScriptableObject.CreateInstance<ObjectToggleSMB>();
		smb.objectNumber = 1;
		anim.AddBehaviour("Opened", smb);
		Activate(tog);
		// Activating the toggler hides both state objects until the animator selects one.
		Assert.False(shut.activeSelf || open.activeSelf);
		// Entering Opened shows object index 1, and playing another state hides it again.
		anim.Play("Opened");
		Assert.True(open.activeSelf);
		anim.Play("Closing");
		Assert.False(open.activeSelf);
	}

	[Fact]
	public void J47_TextAlphaPulsate_blends_and_loops_TestCircleTransition_centres_uv()
	{
		Text label = Obj("Label").AddComponent<Text>();
		label.color = Color.white;
		TextAlphaPulsate pulse = label.gameObject.AddComponent<TextAlphaPulsate>();
		// The colour blends from white toward black on a linear curve; red is 0.5 after 30 frames
		// and above 0.9 after 66, which shows the cycle has looped.
		pulse.uiText = label; pulse.secondColor = new Color(0, 0, 0, 1);
		pulse.alphaCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		TestCircleTransition circle = label.gameObject.AddComponent<TestCircleTransition>();
		circle.circle = label.gameObject.AddComponent<RawImage>();
		circle.circleSize = 3;
		Activate(pulse);
		Host.Frame(30);
		Assert.Equal(0.5f, label.color.r, 2);
		Host.Frame(36);
		Assert.True(label.color.r > 0.9f);
		// circleSize 3 gives a 3 by 3 uv rect offset by -1 on each axis, which keeps its centre at
		// 0.5: -1 + 3 / 2 = 0.5.
		Assert.Equal(new Rect(-1, -1, 3, 3), circle.circle.uvRect);
	}

	[Fact]
	public void J38_MachineRelay_Toggle_runs_and_stops_MachinePlatformRB_which_turns_at_its_waypoints_and_MachineRotator()
	{
		MachinePlatformRB lift = Obj("Lift").AddComponent<MachinePlatformRB>();
		Rigidbody rb = lift.platformRB = lift.gameObject.AddComponent<Rigidbody>();
		rb.isKinematic = true; rb.useGravity = false;
		lift.platform = lift.transform; lift.moveSpeed = 12;
		// The lift travels 4.1 units at speed 12; after 30 frames it is expected to have turned at
		// the top and be heading for waypoint 0 below y = 4.
		lift.waypoints = Points(Vector3.zero, new Vector3(0, 4.1f, 0));
		MachineRotator fan = Obj("Fan").AddComponent<MachineRotator>();
		// The fan's rotation is 90 on y; its yaw is expected to pass 20 after 30 frames.
		fan.target = fan.transform; fan.rotation = new Vector3(0, 90, 0);
		MachineRelay relay = Obj("Relay").AddComponent<MachineRelay>();
		relay.machines = new MachineToggle[] { lift, fan };
		Activate(lift); Activate(fan); Activate(relay);
		Host.Frame(5);
		relay.Toggle(true);
		Assert.True(lift.activated && fan.activated);
		Host.Frame(30);
		Assert.True(lift.currentWaypoint == 0 && lift.transform.position.y < 4, "turned at the top: " + lift.transform.position);
		Assert.True(fan.transform.eulerAngles.y > 20);
		// Toggle(false) stops both machines at once; the position and yaw taken one frame later
		// must not change over the next 10 frames.
		relay.Toggle(false);
		Assert.False(lift.activated || fan.activated);
		Host.Frame(1);
		Vector3 a = lift.transform.position; float y = fan.transform.eulerAngles.y;
		Host.Frame(10);
		Near(a, lift.transform.position);
		Assert.Equal(y, fan.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void J37_ActivationTrigger_SetState_fires_GameStateEvent()
	{
		ActivationTrigger trig = Obj("Lever").AddComponent<ActivationTrigger>();
		trig.targetObject = trig.transform;
		int on = 0, off = 0;
		trig.state.onTrue.AddListener(() => on++); trig.state.onFalse.AddListener(() => off++);
		Activate(trig);
		// SetState(false) fires only onFalse and stores false; SetState(true) then fires onTrue
		// once and stores true.
		trig.SetState(false);
		Assert.Equal(1, off); Assert.Equal(0, on); Assert.False(trig.state.state);
		trig.SetState(true);
		Assert.Equal(1, on); Assert.True(trig.state.state);
	}

	[Fact]
	public void J45_EventTask_onSetEvent_can_be_wired_and_fires()
	{
		MultiActivator multi = Obj("Gate").AddComponent<MultiActivator>();
		var log = new List<bool>();
		// onSetEvent gets the value of each set call, so log holds true and then false in call
		// order.
		EventTask task = new EventTask { onSetEvent = new BoolEvent() };
		task.onSetEvent.AddListener(log.Add);
		multi.tasks.Add(task);
		Activate(multi);
		multi.SetTaskTrue(0); multi.SetTaskFalse(0);
		Assert.Equal(new[] { true, false }, log);
		// Once task 0 has been set true, the MultiActivator stays on even after the task is set
		// false.
		Assert.True(multi.state);
	}

	[Fact]
	public void J37_ButtonActivator_press_restarts_cooldown_and_fires_actionFailed()
	{
		ButtonActivator button = Button();
		int ok = 0, failed = 0;
		button.action.AddListener(() => ok++); button.actionFailed.AddListener(() => failed++);
		Host.Frame(2);
		// The first press succeeds, and the presses 30 frames and then 35 more frames later fail.
		// Each failure restarts the cooldown, so the press 70 frames after the last failure
		// succeeds.
		Press(Y);
		Assert.Equal(1, ok);
		Host.Frame(30); Press(Y);
		Assert.Equal(1, failed);
		Host.Frame(35); Press(Y);
		Assert.Equal(2, failed); Assert.Equal(1, ok);
		Host.Frame(70); Press(Y);
		Assert.Equal(2, ok);
	}

	[Fact]
	public void J44_TextDisplayUIController_AddToMessageQueue_plays_messages_in_order_with_delays()
	{
		TextDisplayUIController ui = Hud();
		// Queues two messages in order, "one" with a 1 second delay and "two" with a 0.5 second
		// delay.
		ui.AddToMessageQueue("one", 1); ui.AddToMessageQueue("two", 0.5f);
		Host.Frame(54);
		// No text appears for 54 frames; by frame 66 "one" is shown with target alpha 1.
		Assert.Equal("", ui.textDisplay.text);
		Host.Frame(12);
		Assert.Equal("one", ui.textDisplay.text); Assert.Equal(1f, ui.targetAlpha);
		Host.Frame(60);
		Assert.Equal(0f, ui.targetAlpha);
		Host.Frame(60);
		// After fading out, the text stays "one" until the second message's delay has passed.
		Assert.Equal("one", ui.textDisplay.text);
		Host.Frame(60);
		Assert.Equal("two", ui.textDisplay.text); Assert.Equal(1f, ui.targetAlpha);
		// "two" fades out 30 frames after it appears, so target alpha is back at 0.
		Host.Frame(30);
		Assert.Equal(0f, ui.targetAlpha);
	}
}
