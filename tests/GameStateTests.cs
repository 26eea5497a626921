/*
 * Xunit tests for save files, game and options state, menus, pausing, scene loading, level goals,
 * fades, cutscenes and link opening. Builders make UI widgets, a yes/no modal, a pause window and
 * FileGameSave objects. Tests invoke button onClick events directly, press inputs and advance
 * Host.Frame. Scenes are registered with Host.AddScene as callbacks that build each scene's
 * objects when SceneManager loads it, and xunit makes a new class instance per test and calls
 * Dispose after it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameStateTests : World, IDisposable
{
	// The project's statics outlive Host.Reset: put back what these tests change.
	public new void Dispose()
	{
		StateUtilities.pauseState = false; StateUtilities.onPause = StateUtilities.onUnPause = null;
		StateUtilities.instance = null; FileGameSave.instance = null; FileOptionsSave.instance = null;
		StateGame.instance = null; StateMainMenu.instance = null; StateLocalScene.instance = null;
		StateOptions.instance = null; LevelGoal.instance = null;
		ProceduralMaterial.substanceProcessorUsage = ProceduralProcessorUsage.One;
		// menuState is a private static of MenuPauseWindow, so it is reset through reflection.
		typeof(MenuPauseWindow).GetField("menuState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		base.Dispose();
	}

	/// <summary>
	/// Creates the object, adds T and activates it. The component comes back already live.
	/// </summary>
	static T UI<T>(string name) where T : Component { return Activate(Obj(name).AddComponent<T>()); }
	static Button Btn(string name = "Button") { return UI<Button>(name); }
	static Transform Child(string name, Transform parent) { GameObject g = Obj(name, default(Vector3), parent); g.SetActive(true); return g.transform; }
	static string Scene() { return SceneManager.GetActiveScene().name; }

	static MenuModal Modal()
	{
		MenuModal m = Obj("Modal").AddComponent<MenuModal>();
		m.description = UI<Text>("Description");
		m.buttonYes = Btn("Yes"); m.buttonNo = Btn("No"); m.buttonCancel = Btn("Cancel");
		// The panel object is left inactive until the modal opens it.
		m.modalPanelObject = Obj("ModalPanel");
		return Activate(m);
	}

	static MenuPauseWindow PauseWindow(BaseMenu main)
	{
		MenuPauseWindow w = Obj("PauseWindow").AddComponent<MenuPauseWindow>();
		w.panel = Obj("PausePanel"); w.mainPanel = main;
		return Activate(w);
	}

	static FileGameSave GameSave(string file, UnityAction onRead = null)
	{
		FileGameSave s = Obj("Save").AddComponent<FileGameSave>();
		s.fileName = file;
		// onRead is attached before Activate, so it catches the read the save does while starting
		// up. J27 counts one read per object.
		if (onRead != null) s.onRead.AddListener(onRead);
		return Activate(s);
	}

	[Fact]
	public void J27_FileGameSave_writes_profile_and_fresh_one_reads_it_back()
	{
		int reads = 0;
		FileGameSave a = GameSave("Slot1", () => reads++);
		// The read has already happened during Activate, before any frame.
		Assert.Equal(1, reads);
		a.dataProfile.valueObject["score"] = 7;
		a.WriteFile();
		// Saves are written to persistentDataPath/GameData/<fileName>.bhb.
		string file = Path.Combine(Application.persistentDataPath, "GameData", "Slot1.bhb");
		Assert.True(File.Exists(file));
		UnityEngine.Object.Destroy(a.gameObject);
		// Destroy takes effect at the end of the frame, so the first save is gone before a second
		// is made.
		Host.Frame(1);
		FileGameSave b = GameSave("Slot1", () => reads++);
		Assert.Equal(2, reads);
		Assert.Same(b, FileGameSave.instance);
		// The fresh instance reads back the 7 written by the first.
		Assert.Equal(7, b.dataProfile.valueObject["score"]);
		FileGameSave twin = GameSave("Slot1");
		Host.Frame(1);
		// A second save made while b is the instance is gone after a frame, and b remains. == null
		// is Unity's test for a destroyed object.
		Assert.True(twin == null && b != null);
		b.dataProfile.valueObject["list"] = new System.Collections.ArrayList();
		b.WriteFile();
		// A profile holding an ArrayList writes without error, but reading it back throws
		// SerializationException.
		Assert.Throws<System.Runtime.Serialization.SerializationException>(() => b.ReadFile());
		b.DeleteFile();
		Assert.False(File.Exists(file));
		// Once the file is deleted, ReadFile returns null.
		Assert.Null(b.ReadFile());
	}

	[Fact]
	public void J28_StateGame_and_StateLocalScene_keep_scene_progress_through_the_save_file()
	{
		Host.AddScene("L_Level1", () =>
		{
			GameSave("Game");
			StateGame game = Obj("Game").AddComponent<StateGame>();
			// Two scene slots. The local scene uses sceneNumber 1.
			game.dataKey = "Game"; game.data.sceneData = new[] { new DataScene(), new DataScene() };
			StateLocalScene local = Obj("Scene").AddComponent<StateLocalScene>();
			local.sceneNumber = 1; local.loadPlayer = true;
			local.sceneState.name = "Level 1"; local.sceneState.state = true;
			Activate(game); Activate(local);
		});
		SceneManager.LoadScene("L_Level1");
		Host.Frame(1);
		// The local scene state is the very object stored in slot 1 of the game data.
		Assert.Same(StateLocalScene.instance.sceneState, StateGame.instance.data.sceneData[1]);
		StateLocalScene.instance.sceneState.jiggys[2] = true;
		StateLocalScene.instance.playerState.health = 42;
		FileGameSave.instance.WriteFile();
		// Health changed after the write is restored to the saved 42 by ReadFile.
		StateLocalScene.instance.playerState.health = 5;
		FileGameSave.instance.ReadFile();
		Assert.Equal(42, StateLocalScene.instance.playerState.health);
		// Reloading rebuilds every object. The new StateLocalScene gets jiggy 2, the name and
		// health 42 from the save file and binds to slot 1 again.
		SceneManager.LoadScene("L_Level1");
		Host.Frame(1);
		StateLocalScene scene = StateLocalScene.instance;
		Assert.True(scene.sceneState.jiggys[2] && scene.sceneState.name == "Level 1");
		Assert.Equal(42, scene.playerState.health);
		Assert.Same(scene.sceneState, StateGame.instance.data.sceneData[1]);
	}

	[Fact]
	public void J29_MenuOptions_apply_saves_and_applies_and_revert_restores_saved()
	{
		FileOptionsSave file = Obj("OptionsFile").AddComponent<FileOptionsSave>();
		file.fileName = "Options";
		StateOptions state = Obj("Options").AddComponent<StateOptions>();
		state.dataSource = DataSource.OptionsFile; state.dataKey = "Options";
		AudioMixer mixer = state.masterAudioMixer = new AudioMixer();
		Camera cam = Obj("Camera").AddComponent<Camera>();
		CustomAspectRatio ratio = cam.gameObject.AddComponent<CustomAspectRatio>();
		Dropdown res = Obj("Resolution").AddComponent<Dropdown>();
		res.gameObject.AddComponent<DropdownResolution>().dropdown = res;
		MenuOptions menu = Obj("OptionsMenu").AddComponent<MenuOptions>();
		menu.buttonApply = Btn("Apply"); menu.buttonRevert = Btn("Revert");
		menu.toggles = new[] { UI<Toggle>("Fullscreen") }; menu.sliders = new[] { UI<Slider>("Master") };
		menu.dropdowns = new[] { res };
		Activate(file); Activate(state); Activate(cam); Activate(res); Activate(menu);
		// Before any frame, CustomAspectRatio has already letterboxed the camera to 1.778 / 2.35,
		// about 0.7565 of the height.
		Assert.Equal(0.7565f, cam.rect.height, 3);
		Host.Frame(1);
		// DropdownResolution lists Screen.resolutions as "width x height". The current 1920 x 1080
		// is selected, and fullscreen is on.
		Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, res.options.ConvertAll(o => o.text));
		Assert.True(res.value == 2 && menu.toggles[0].isOn);
		// After the first frame the camera covers the full rect again.
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
		res.value = 0; menu.toggles[0].isOn = false; menu.sliders[0].value = 8;
		// Apply sets 1280 x 720 windowed, writes the slider to the mixer and saves Options.bhb.
		menu.buttonApply.onClick.Invoke();
		Assert.True(Screen.width == 1280 && Screen.height == 720 && !Screen.fullScreen);
		float volume;
		// A slider value of 8 is written to MasterVolume as -10.
		Assert.True(mixer.GetFloat("MasterVolume", out volume) && volume == -10f);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameData", "Options.bhb")));
		menu.sliders[0].value = 3;
		// Revert reloads the saved 8 into both the slider and the state data, discarding the
		// unsaved 3.
		menu.buttonRevert.onClick.Invoke();
		Assert.Equal(8f, menu.sliders[0].value);
		Assert.Equal(8, StateOptions.instance.data.sliders[0]);
		Resolution[] modes = Screen.resolutions;
		res.value = 2; menu.buttonApply.onClick.Invoke();
		// The saved resolution, index 2 (1920 x 1080), is missing from this two-mode list. Revert
		// ends at 1600 x 900, the last mode left, and the finally restores the full list for later
		// tests.
		Screen.resolutions = new[] { modes[0], modes[1] };
		try { menu.buttonRevert.onClick.Invoke(); } finally { Screen.resolutions = modes; }
		Assert.True(Screen.width == 1600 && Screen.height == 900);
	}

	[Fact]
	public void J29_opened_Dropdown_list_scrolls_to_selected_option_and_items_navigate_to_scrollbar()
	{
		Dropdown drop = Obj("Quality").AddComponent<Dropdown>();
		for (int i = 0; i < 8; i++) drop.options.Add(new Dropdown.OptionData("Q" + i));
		GameObject template = Obj("Template", default(Vector3), drop.transform);
		Transform content = Child("Content", Child("Viewport", template.transform));
		// The template holds Viewport/Content/Item, with a Toggle on the item and a Scrollbar as
		// the second child. One fix component sits on the scrollbar and one on the item.
		Child("Scrollbar", template.transform).gameObject.AddComponent<Scrollbar>().gameObject.AddComponent<DropdownFixAutoScrollToSelected>();
		Child("Item", content).gameObject.AddComponent<Toggle>().gameObject.AddComponent<DropdownFixScrollbarSelectable>();
		Activate(drop);
		// open copies what opening the dropdown does: it sets the value, copies the template under
		// the dropdown, activates the copy and runs a frame.
		Func<int, GameObject> open = v =>
		{
			drop.value = v;
			GameObject list = (GameObject)UnityEngine.Object.Instantiate(template, drop.transform);
			list.SetActive(true); Host.Frame(1);
			return list;
		};
		GameObject l = open(2);
		Scrollbar bar = l.transform.GetChild(1).GetComponent<Scrollbar>();
		// Selecting option 2 of 8 puts the scrollbar at 0.75. Selecting the last, option 7, puts
		// it at 0.
		Assert.Equal(0.75f, bar.value);
		// The item's Toggle navigates right to the list's own scrollbar.
		Assert.Same(bar, l.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Toggle>().navigation.selectOnRight);
		Assert.Equal(0f, open(7).transform.GetChild(1).GetComponent<Scrollbar>().value);
	}

	[Fact]
	public void J30_MenuMain_opens_subpanel_asks_before_quit_and_starts_level()
	{
		MenuModal modal = Modal();
		GameObject canvas = Obj("Canvas");
		canvas.SetActive(true);
		// The modal panel becomes the canvas's first child, with Background added after it.
		// BringToFront must move it to the end when it is shown.
		modal.modalPanelObject.transform.SetParent(canvas.transform, false);
		Obj("Background", default(Vector3), canvas.transform).SetActive(true);
		modal.modalPanelObject.AddComponent<BringToFront>().buttonToSelect = modal.buttonYes;
		MenuGeneric sub = Obj("Options").AddComponent<MenuGeneric>();
		sub.panel = Obj("OptionsPanel"); sub.buttonClose = Btn("Back"); sub.button = Btn();
		MenuMain main = Obj("Main").AddComponent<MenuMain>();
		main.panel = Obj("MainPanel"); main.panel.SetActive(true); main.hideMenuOnOpenSubmenu = true;
		main.modalMenu = modal; main.buttonStart = Btn("Start"); main.buttonQuit = Btn("Quit");
		main.subPanels = new[] { new MenuPanels { openButton = Btn("OpenOptions"), panel = sub } };
		Activate(sub); Activate(main);
		main.subPanels[0].openButton.onClick.Invoke();
		// hideMenuOnOpenSubmenu hides the main panel while the sub-panel is open, and closing the
		// sub-panel shows it again.
		Assert.True(sub.panel.activeSelf && !main.panel.activeSelf);
		sub.buttonClose.onClick.Invoke();
		Assert.True(!sub.panel.activeSelf && main.panel.activeSelf);
		main.buttonQuit.onClick.Invoke();
		// Quit opens the modal with its question and hides the main panel. Cancel stays hidden, so
		// only Yes and No are offered.
		Assert.True(modal.modalPanelObject.activeSelf && !main.panel.activeSelf && !modal.buttonCancel.gameObject.activeSelf);
		Assert.Equal("Are you sure you want to quit?", modal.description.text);
		Assert.Same(modal.modalPanelObject.transform, canvas.transform.GetChild(1));
		modal.buttonNo.onClick.Invoke();
		// No closes the modal and brings back the main menu without quitting.
		Assert.True(main.panel.activeSelf && !modal.modalPanelObject.activeSelf && !Application.quitRequested);
		main.buttonQuit.onClick.Invoke();
		modal.buttonYes.onClick.Invoke();
		Assert.True(Application.quitRequested && !modal.modalPanelObject.activeSelf);
		Host.AddScene("L_Level1", () => Obj("Level"));
		main.buttonStart.onClick.Invoke();
		Assert.Equal("L_Level1", Scene());
	}

	[Fact]
	public void J30_MenuExtras_level_select_UnlockAll_opens_locked_buttons_but_not_the_save()
	{
		GameSave("Game");
		StateMainMenu state = Obj("MenuState").AddComponent<StateMainMenu>();
		// Only level 1 is unlocked in the saved data.
		state.dataKey = "Menu"; state.data.levelsUnlocked[1] = true;
		MenuExtras extras = Obj("Extras").AddComponent<MenuExtras>();
		extras.panel = Obj("ExtrasPanel"); extras.buttonClose = Btn("Back");
		LevelLoadButton[] b = extras.levelLoadButtons = new[] {
			new LevelLoadButton { sceneName = "L_Bonus1", button = Btn() }, new LevelLoadButton { sceneName = "L_Bonus2", button = Btn() } };
		Activate(state); Activate(extras);
		Host.Frame(1);
		Assert.False(b[0].button.interactable);
		extras.UnlockAll(true);
		// UnlockAll(true) makes locked buttons usable but does not write level 0 into the state
		// data.
		Assert.True(b[0].button.interactable && !state.data.levelsUnlocked[0]);
	}

	[Fact]
	public void J31_Start_button_pauses_shows_cursor_and_closing_resumes()
	{
		int paused = 0, resumed = 0;
		StateUtilities.onPause = new UnityEvent(); StateUtilities.onPause.AddListener(() => paused++);
		StateUtilities.onUnPause = new UnityEvent(); StateUtilities.onUnPause.AddListener(() => resumed++);
		SetCursorState cursor = Obj("Cursor").AddComponent<SetCursorState>();
		cursor.cursorState = false; cursor.cursorLockMode = CursorLockMode.Confined;
		Activate(cursor);
		Host.Frame(1);
		Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Confined);
		BaseMenu main = Obj("PauseMenu").AddComponent<BaseMenu>();
		main.panel = Obj("PauseMenuPanel");
		MenuPauseWindow window = PauseWindow(main);
		Host.Frame(1);
		// Once the pause window exists, the cursor is hidden and locked during play.
		Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
		Press("1 Start Button");
		// Start pauses the game: both panels show, time stops, audio pauses, onPause fires once,
		// and the cursor becomes visible and confined.
		Assert.True(window.panel.activeSelf && main.panel.activeSelf && StateUtilities.pauseState);
		Assert.True(Time.timeScale == 0 && AudioListener.pause && paused == 1);
		Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.Confined);
		// Pausing again while already paused does not fire onPause a second time.
		StateUtilities.SetPause(true);
		Assert.Equal(1, paused);
		Press("1 Start Button");
		// A second Start press unpauses only after a few frames, so right after it the window is
		// still open.
		Assert.True(window.panel.activeSelf && StateUtilities.pauseState);
		Host.Frame(3);
		Assert.True(!window.panel.activeSelf && !main.panel.activeSelf && !StateUtilities.pauseState);
		Assert.True(Time.timeScale == 1 && !AudioListener.pause && resumed == 1);
		Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
		// TogglePause from unpaused pauses again and fires onPause a second time.
		StateUtilities.TogglePause();
		Assert.True(Time.timeScale == 0 && paused == 2);
		StateUtilities.Quit();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void J32_LoadSceneTrigger_opens_loader_which_loads_target_on_continue()
	{
		SO_SceneList list = ScriptableObject.CreateInstance<SO_SceneList>();
		list.loaderScenes.Add("Default", "L_Loader"); list.scenes.Add("Level2", "L_Level2");
		LoadSceneFromList loader = null;
		// button is read when L_Loader builds, so the second load below gets a loader without a
		// continue button.
		bool button = true;
		Host.AddScene("L_Loader", () =>
		{
			loader = Obj("Loader").AddComponent<LoadSceneFromList>();
			loader.sceneList = list; loader.minimumDuration = 0.5f;
			loader.continueButton = button ? Btn("Continue") : null; loader.loadingBar = UI<Image>("Bar");
			Activate(loader);
		});
		Host.AddScene("L_Level2", () => Obj("Level2"));
		LoadSceneTrigger trigger = Activate(Obj("Door").AddComponent<LoadSceneTrigger>());
		trigger.sceneList = list; trigger.sceneName = "Level2";
		// An unknown key loads nothing, and the active scene is still the unnamed starting one.
		trigger.LoadScene("Nowhere");
		Assert.Equal("", Scene());
		// With no argument the trigger uses sceneName and goes through the Default loader scene
		// first.
		trigger.LoadScene();
		Assert.Equal("L_Loader", Scene());
		Host.Frame(20);
		// minimumDuration 0.5 s is 30 frames. At 20 frames the load is incomplete and the button
		// hidden. At 35 it is complete and the bar full.
		Assert.False(loader.isComplete || loader.continueButton.gameObject.activeSelf);
		Host.Frame(15);
		Assert.True(loader.isComplete && loader.continueButton.gameObject.activeSelf && loader.loadingBar.fillAmount == 1f);
		// Completion frees the cursor so the button can be clicked.
		Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
		Host.Frame(5);
		// The loader waits for the button instead of moving on by itself.
		Assert.Equal("L_Loader", Scene());
		loader.continueButton.onClick.Invoke();
		Host.Frame(1);
		Assert.Equal("L_Level2", Scene());
		// Without a button, the loader goes on to the target by itself within 40 frames.
		button = false;
		SceneManager.LoadScene("L_Loader");
		Host.Frame(40);
		Assert.Equal("L_Level2", Scene());
	}

	[Fact]
	public void J32_StateUtilities_LoadScene_shows_LoadingScreen_then_scene_and_survives()
	{
		Host.AddScene("LoadingScreen", () =>
		{
			LoadingScreen_Basic ls = Obj("Loading").AddComponent<LoadingScreen_Basic>();
			ls.minDelay = 1; Activate(ls);
		});
		Host.AddScene("L_Level1", () => Obj("Level1"));
		GameObject canvas = Obj("Canvas");
		// su starts under a Canvas. The test later checks that it is moved to the scene root and
		// survives the scene change.
		StateUtilities su = Obj("Game", default(Vector3), canvas.transform).AddComponent<StateUtilities>();
		su.dataSource = DataSource.NoFile;
		su.gameObject.AddComponent<DontDestroyLoader>();
		canvas.SetActive(true); Activate(su);
		Host.Frame(1);
		StateUtilities.SetPause(true);
		su.LoadScene("L_Level1");
		// LoadScene ends the pause, so the time scale is back to 1 at once.
		Assert.Equal(1f, Time.timeScale);
		Host.Frame(3);
		Assert.Equal("LoadingScreen", Scene());
		Assert.True(su != null && su.transform.parent == null);
		Host.Frame(50);
		// minDelay is 1 s, 60 frames. At frame 53 the loading screen still shows and progress
		// reads 0.9. Fifteen frames later, past the delay, Level1 is active.
		Assert.Equal("LoadingScreen", Scene());
		Assert.Equal(0.9f, su.GetLoadProgress());
		Host.Frame(15);
		Assert.Equal("L_Level1", Scene());
		Assert.True(su != null && StateUtilities.instance == su);
	}

	[Fact]
	public void J32_AutoLoadScene_loads_at_start_and_SMB_SceneLoad_loads_through_AutoLoadSceneV2()
	{
		LevelConfig config = ScriptableObject.CreateInstance<LevelConfig>();
		Animator anim = null;
		Host.AddScene("Boot", () =>
		{
			AutoLoadScene auto = Obj("Auto").AddComponent<AutoLoadScene>();
			auto.sceneNumber = 1; auto.config = config; Activate(auto);
		});
		Host.AddScene("Title", () =>
		{
			GameObject go = Obj("Title");
			anim = go.AddComponent<Animator>();
			AutoLoadSceneV2 v2 = go.AddComponent<AutoLoadSceneV2>();
			v2.sceneNumber = 2; v2.config = config;
			anim.AddBehaviour("Load", ScriptableObject.CreateInstance<SMB_SceneLoad>());
			go.SetActive(true);
		});
		Host.AddScene("Menu", () => Obj("Menu"));
		// Scene 0 is Boot, the first one added. AutoLoadScene loads scene 1, Title, within the
		// first frame.
		SceneManager.LoadScene(0);
		Host.Frame(1);
		Assert.Equal("Title", Scene());
		Host.Frame(30);
		// AutoLoadSceneV2 does not load by itself. Entering state Load runs SMB_SceneLoad, which
		// makes it load scene 2, Menu.
		Assert.Equal("Title", Scene());
		anim.Play("Load");
		Host.Frame(1);
		Assert.Equal("Menu", Scene());
	}

	[Fact]
	public void J33_LevelGoal_counts_floaters_opens_exit_respawns_then_game_over_restarts()
	{
		Host.AddScene("L_Loader", () => Obj("Loader"));
		GameObject exit = Obj("Exit"); exit.tag = "Exit Door";
		ButtonActivator button = exit.AddComponent<ButtonActivator>();
		exit.AddComponent<ExitDoor>();
		HealthScript player = Obj("Player Avatar").AddComponent<HealthScript>();
		PlayerSpawn spawn = Obj("Player Spawner", new Vector3(5, 0, 0)).AddComponent<PlayerSpawn>();
		// The spawn point is at x 5, and the player is in the spawner's pool.
		spawn.spawnPoint = spawn.transform; spawn.pool.pooledObjects.Add(player.gameObject);
		HealthScript[] floaters = new HealthScript[3];
		for (int i = 0; i < 3; i++)
		{
			floaters[i] = Obj("Floater").AddComponent<HealthScript>();
			Activate(floaters[i].gameObject.AddComponent<FloaterTag>());
		}
		Activate(exit.transform); Activate(player); Activate(spawn);
		LevelGoal goal = Obj("Goal").AddComponent<LevelGoal>();
		goal.required = 2; goal.lives = 2;
		goal.hudDisplayFloaters = UI<Text>("Floaters"); goal.hudDisplayLives = UI<Text>("Lives");
		LoadSceneTrigger restart = goal.gameObject.AddComponent<LoadSceneTrigger>();
		restart.sceneList = ScriptableObject.CreateInstance<SO_SceneList>();
		restart.sceneList.loaderScenes.Add("Default", "L_Loader"); restart.sceneList.scenes.Add("Level", "L_Level1");
		// With lastLoader and currentSceneToLoad set, the restart after game over goes through
		// L_Loader.
		restart.sceneList.lastLoader = "Default"; restart.sceneList.currentSceneToLoad = "Level";
		int done = 0, over = 0;
		goal.onMissionComplete.AddListener(() => done++); goal.onGameOver.AddListener(() => over++);
		Activate(goal);
		Host.Frame(1);
		// At start the exit's button is muted, all three FloaterTags are counted, and the two
		// lives show as "Lives: 1".
		Assert.True(button.muteTrigger && goal.totalFloaters == 3 && goal.hudDisplayLives.text == "Lives: 1");
		floaters[0].Damage(100); floaters[1].Damage(100);
		// Two kills meet the requirement of 2: the mission completes once and the exit is unmuted.
		Assert.True(done == 1 && !button.muteTrigger && goal.hudDisplayFloaters.text == "Floaters: 2/2");
		player.Damage(100);
		Assert.True(!player.gameObject.activeSelf && goal.hudDisplayLives.text == "Lives: 0");
		// The player respawns alive at the spawn point, x 5, within 185 frames.
		Host.Frame(185);
		Assert.True(player.gameObject.activeSelf && !player.healthBasic.isDead && player.transform.position.x == 5);
		player.Damage(100);
		// The second death uses the last life. onGameOver fires between 200 and 220 frames later,
		// leaving the unnamed scene active, and the restart reaches L_Loader within 220 more.
		Host.Frame(200);
		Assert.Equal(0, over);
		Host.Frame(20);
		Assert.True(over == 1 && Scene() == "");
		Host.Frame(220);
		Assert.Equal("L_Loader", Scene());
	}

	[Fact]
	public void J33_ExitDoor_unlocks_next_level_for_the_level_select_menu()
	{
		LevelLoadButton[] buttons = null;
		ExitDoor door = null;
		Action menuState = () =>
		{
			GameSave("Game");
			StateMainMenu menu = Obj("MenuState").AddComponent<StateMainMenu>();
			menu.dataKey = "Menu"; menu.data.levelsUnlocked[0] = true;
			Activate(menu);
		};
		Host.AddScene("L_MainMenu", () =>
		{
			menuState();
			MenuLevelSelect select = Obj("LevelSelect").AddComponent<MenuLevelSelect>();
			buttons = select.levelLoadButtons = new[] {
				new LevelLoadButton { sceneName = "L_Level1", button = Btn() }, new LevelLoadButton { sceneName = "L_Level2", button = Btn() } };
			Activate(select);
		});
		// The exit in Level1 returns to L_MainMenu and unlocks level index 1.
		Host.AddScene("L_Level1", () => { menuState(); door = Obj("Exit").AddComponent<ExitDoor>(); door.levelName = "L_MainMenu"; door.levelToUnlock = 1; Activate(door); });
		Host.AddScene("L_Level2", () => Obj("Level2"));
		SceneManager.LoadScene("L_MainMenu");
		Host.Frame(1);
		Assert.True(buttons[0].button.interactable && !buttons[1].button.interactable);
		buttons[0].button.onClick.Invoke();
		Host.Frame(1);
		Assert.Equal("L_Level1", Scene());
		door.LoadScene();
		Host.Frame(1);
		Assert.Equal("L_MainMenu", Scene());
		// The unlock goes through the save file, so the rebuilt menu enables both buttons.
		Assert.True(buttons[0].button.interactable && buttons[1].button.interactable);
		buttons[1].button.onClick.Invoke();
		// Level 2 loads at once, without a frame in between.
		Assert.Equal("L_Level2", Scene());
	}

	[Fact]
	public void J34_FadeControl_starts_dark_fades_in_on_start_and_SS_FadeActivator_fades()
	{
		GameObject go = Obj("Fade");
		Animator anim = go.AddComponent<Animator>();
		FadeControl fade = go.AddComponent<FadeControl>();
		fade.anim = anim; fade.startDark = true;
		go.AddComponent<FadeInOnStart>();
		SS_FadeActivator activator = Activate(Obj("Sequence").AddComponent<SS_FadeActivator>());
		activator.fadeControl = fade;
		go.SetActive(true);
		// startDark puts the animator in PostFade as soon as the object turns on, before any
		// frame. FadeInOnStart switches it to FadeIn on the first frame.
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("PostFade"));
		Host.Frame(1);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("FadeIn"));
		activator.Fade(true);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
		activator.Fade(false);
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("FadeIn"));
	}

	[Fact]
	public void J35_CutsceneController_freezes_walks_looks_and_teleports_character()
	{
		Activate(Obj("Floor", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>()).size = new Vector3(100, 1, 10);
		GameObject cam = Prefab("LocalCam");
		Obj("Camera", default(Vector3), cam.transform).SetActive(true);
		GameObject go = Obj("Player", new Vector3(0, 1, 0));
		go.layer = 8;
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX;
		go.AddComponent<CapsuleCollider>();
		StandardCharacter2D c = go.AddComponent<StandardCharacter2D>();
		c.localCam.cameraPrefab = cam;
		c.movement.active = true; c.movement.moveStats.moveSpeed = 5;
		c.movement.floorRaycast.isHitDistance = 0.6f; c.movement.floorRaycast.mask = c.movement.wallRaycast.mask = 1;
		CutsceneController cut = Obj("Cutscene").AddComponent<CutsceneController>();
		cut.character = c; cut.moveSpeed = 1;
		Activate(c); Activate(cut);
		c.NewLookat(90);
		Host.Frame(10);
		cut.StartTimedFreeze(0.5f);
		// A timed freeze takes control away and leaves only FreezeRotationX, so the z position is
		// free.
		Assert.True(!c.activeMasterControl && rb.constraints == RigidbodyConstraints.FreezeRotationX);
		Host.Frame(31);
		// After 0.5 s control returns. 8 | 16 | 32 | 64 are Unity's z-position and x-, y- and
		// z-rotation flags.
		Assert.True(c.activeMasterControl && rb.constraints == (RigidbodyConstraints)(8 | 16 | 32 | 64));
		Vector3 start = go.transform.position;
		cut.StartTimedMove(0.5f);
		Host.Frame(30);
		// The timed move walks the character along its own forward for half a second, more than
		// 0.5 units.
		Assert.True(Vector3.Dot(go.transform.position - start, go.transform.forward) > 0.5f, "moved " + (go.transform.position - start));
		Transform target = Activate(Obj("Target", new Vector3(3, 6, 0)).transform);
		cut.StartQuickLookat(target);
		Host.Frame(5);
		Transform view = c.localCam.localCamera;
		// The quick look-at turns the local camera to face the target within five frames.
		Assert.True(Vector3.Angle(view.forward, target.position - view.position) < 1f);
		rb.velocity = new Vector3(3, 0, 0);
		target.rotation = Quaternion.Euler(0, 90, 0);
		// Teleport puts the character on the target, clears its velocity and turns both the
		// character and the camera to the target's facing.
		cut.Teleport(target);
		Assert.True(go.transform.position == target.position && rb.velocity == Vector3.zero);
		Assert.True(view.forward == target.forward && go.transform.forward == target.forward);
	}

	[Fact]
	public void J36_OpenLink_button_opens_its_url()
	{
		OpenLink link = Activate(Obj("Link").AddComponent<OpenLink>());
		link.url = "https://example.org/game";
		Button button = Btn();
		button.onClick.AddListener(link.OpenWebsiteLink);
		button.onClick.Invoke();
		// openedURLs lists each URL opened during the test.
		Assert.Equal(new[] { "https://example.org/game" }, Application.openedURLs);
	}

	[Fact]
	public void J30_MenuPauseWindow_starts_closed_after_quitting_from_pause_menu()
	{
		MenuPause pause = null;
		Host.AddScene("L_Level1", () =>
		{
			pause = Obj("PauseMenu").AddComponent<MenuPause>();
			pause.modalMenu = Modal(); pause.buttonRestart = Btn("Restart"); pause.buttonQuit = Btn("Quit");
			PauseWindow(Activate(pause));
		});
		MenuPauseWindow window = null;
		Host.AddScene("L_MainMenu", () => window = PauseWindow(Activate(Obj("Menu").AddComponent<BaseMenu>())));
		SceneManager.LoadScene("L_Level1");
		Host.Frame(1);
		Press("1 Start Button");
		Assert.True(StateUtilities.pauseState);
		pause.buttonQuit.onClick.Invoke();
		pause.modalMenu.buttonYes.onClick.Invoke();
		// Quitting from the pause menu, confirmed with Yes, loads L_MainMenu and unpauses at once.
		Assert.True(Scene() == "L_MainMenu" && !StateUtilities.pauseState && Time.timeScale == 1);
		Host.Frame(1);
		Press("1 Start Button");
		Host.Frame(5);
		// One Start press opens the new window, so it started closed instead of carrying the open
		// state from before quitting.
		Assert.True(window.panel.activeSelf && StateUtilities.pauseState);
	}

	[Fact]
	public void J30_BaseWindow_close_button_closes_it()
	{
		BaseWindow w = Obj("Window").AddComponent<BaseWindow>();
		w.panel = Obj("Panel"); w.buttonClose = Btn("Close");
		int closed = 0;
		w.onClose.AddListener(() => closed++);
		Activate(w);
		// TogglePanel opens the closed panel. The close button then closes it and fires onClose
		// once.
		w.TogglePanel();
		Assert.True(w.panel.activeSelf);
		w.buttonClose.onClick.Invoke();
		Assert.True(!w.panel.activeSelf && closed == 1);
	}

	[Fact]
	public void J36_GUILinks_draws_its_buttons_and_a_click_inside_one_opens_its_link()
	{
		GUILinks links = Activate(Obj("Links").AddComponent<GUILinks>());
		Host.Frame(1);
		Input.SetMousePosition(new Vector3(500, 230, 0)); Input.SetMouseButton(0, true);
		Host.Frame(1);
		// A click at (500, 230) hits no button. The click at (230, 230) below opens the first
		// link.
		Assert.Empty(Application.openedURLs);
		Input.SetMouseButton(0, false); Host.Frame(1);
		Input.SetMousePosition(new Vector3(230, 230, 0)); Input.SetMouseButton(0, true);
		Host.Frame(1);
		Assert.Equal(new[] { "https://www.facebook.com/SampleGame?ref=hl" }, Application.openedURLs);
		Input.SetMouseButton(0, false);
		Screen.SetResolution(960, 540, false);
		Host.Frame(1);
		Input.SetMousePosition(new Vector3(160, 120, 0)); Input.SetMouseButton(0, true);
		Host.Frame(1);
		Assert.Equal("http://www.youtube.com/user/SampleGame", Application.openedURLs[1]);
		// At 960 x 540 a click at (160, 120) opens the second link. GUI.matrix maps (1, 1, 1) to
		// itself afterwards, so any scaling used for drawing has been undone.
		Assert.Equal(Vector3.one, GUI.matrix.MultiplyPoint(Vector3.one));
		Input.SetMouseButton(0, false); Host.Frame(1);
		links.open = false;
		Input.SetMouseButton(0, true);
		Host.Frame(1);
		// With open false the buttons are not drawn, so the same click opens nothing more.
		Assert.Equal(2, Application.openedURLs.Count);
	}
}
