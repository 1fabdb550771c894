// The Host's part of Unity's editor: the game's two scenes (menu = level 0, level = level 1)
// built in code, with their objects, components, inspector values, prefabs, placeholder clips,
// fonts and blank textures, and the table of UI buttons and their onClick handlers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Each UI button object of the scene and what its onClick does.</summary>
	public static List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();

	/// <summary>
	/// GameManager.LOAD_MENU builds Menu and LOAD_LEVELS builds Level; registration must come
	/// before the first Engine.LoadLevel, as Program.Start does.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(GameManager.LOAD_MENU, Menu);
		Engine.RegisterScene(GameManager.LOAD_LEVELS, Level);
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent, or world
	/// coordinates when there is none; every object starts at z 0.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		var o = new GameObject(name) { tag = tag, layer = layer };
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// set runs right after AddComponent and before Add returns, so the builder's next lines see
	/// the configured component; several callers also add further components to the same object
	/// from inside set.
	/// </summary>
	static T Add<T>(GameObject o, Action<T> set = null) where T : Component
	{
		T c = o.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>
	/// A label with no text given starts empty, which keeps it out of Program.Screen until the game
	/// writes to it.
	/// </summary>
	static Text Label(string name, Transform parent, float x, float y, string text = "") => Add<Text>(Obj(name, x, y, parent), t => t.text = text);

	/// <summary>A button object with an image and its label; returns the label.</summary>
	static Text Button(string name, Transform parent, float x, float y, Action onClick, string textName = null, string text = "")
	{
		GameObject b = Obj(name, x, y, parent);
		Add<Image>(b);
		buttons.Add((b, onClick));
		return Label(textName ?? "txt" + name, b.transform, 0, 0, text);
	}

		/// <summary>
		/// Every blank is a 4 by 4 texture told apart only by its name.
		/// </summary>
		static Texture Blank(string name) => new Texture2D(4, 4) { name = name };

	/// <summary>
	/// One placeholder clip per name, kept in the order given.
	/// </summary>
	static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, n => new AudioClip(n));

	/// <summary>
	/// Fonts("medium") gives medium small, medium med and medium big, in that order.
	/// </summary>
	static Font[] Fonts(string size) => new[] { new Font { name = size + " small" }, new Font { name = size + " med" }, new Font { name = size + " big" } };

	/// <summary>
	/// Obj puts the camera at (0, 6, 0); the next line moves it to z -21, 21 units in front of the
	/// plane where the scene's objects sit.
	/// </summary>
	static Camera MainCamera()
	{
		GameObject o = Obj("Main Camera", 0, 6, null, "MainCamera");
		o.transform.position = new Vector3(0, 6, -21);
		return Add<Camera>(o);
	}

	/// <summary>Menu: fade, texts, Play/Continue/Scores/Shop/More games/Privacy buttons, shop panel and music.</summary>
	public static void Menu()
	{
		// The table is emptied first so a click command can reach only this scene's buttons.
		buttons.Clear();
		MainCamera();
		// The GUITexture is added from inside the control's set callback, to the same Logo object,
		// fully opaque.
		Add<GUITextureControl>(Obj("Logo"), c => { c.fullScreen = true; Add<GUITexture>(c.gameObject, t => t.color = new Color(1, 1, 1, 1)); });
		GameObject canvas = Obj("Canvas");
		Add<CustomPurchaser>(Obj("Purchaser"));
		GameObject menu = Obj("Menu");
		Add<MusicManager>(menu, m => m.auxAudioClips = Clips("menu music"));
		MainMenu main = Add<MainMenu>(menu);
		// The click lambdas capture main and only run when clicked, by which time all of main's
		// fields below are set.
		main.startText = (Button("Play", canvas.transform, 400, 260, () => main.ClickOnStart(), "txtPlay"));
		main.continueText = Button("Continue", canvas.transform, 400, 200, () => main.ClickOnContinue(), "txtContinue");
		// Button returns the label, so the button object is the label's parent.
		main.btnContinue = main.continueText.transform.parent.gameObject;
		main.scoresText = (Button("Scores", canvas.transform, 400, 140, () => main.ClickOnScores(), "txtScores"));
		Button("Shop", canvas.transform, 700, 60, () => main.ShowShop(), null, "Shop");
		Button("MoreGames", canvas.transform, 100, 60, () => main.LaunchMoreGames(), null, "More games");
		Button("Privacy", canvas.transform, 400, 30, () => main.ClickOnPrivacyPolicy(), null, "Privacy policy");
		main.loadingText = Label("Loading", canvas.transform, 400, 240);
		// Shop buttons are children of panelShop, so they are listed and clickable only while the
		// panel is active in the hierarchy.
		main.panelShop = Obj("panelShop", 0, 0, canvas.transform);
		ManagerShop shop = Add<ManagerShop>(main.panelShop);
		Button("OneLife", main.panelShop.transform, 250, 300, () => shop.ClickOnOneLifeUp(), null, "1 life");
		Button("FiveLifes", main.panelShop.transform, 550, 300, () => shop.ClickOnFiveLifeUp(), null, "5 lives");
		Button("OneMine", main.panelShop.transform, 250, 180, () => shop.ClickOnOneMineUp(), null, "1 mine");
		Button("FiveMines", main.panelShop.transform, 550, 180, () => shop.ClickOnFiveMineUp(), null, "5 mines");
		// Closing calls the shop first, then the menu's HideShop.
		Button("CloseShop", main.panelShop.transform, 700, 420, () => { shop.ClosePanelShop(); main.HideShop(); }, null, "Close");
		GameObject fade = Obj("Fade", 400, 240, canvas.transform);
		// The Image is added to the Fade object inside the callback, so img is that object's own
		// image.
		main.fade = Add<FadeTexture>(fade, f => f.img = Add<Image>(fade));
	}

	/// <summary>
	/// Every effect is a particle object with the given duration; nuclear effects also get a 6 by 6
	/// by 2 collider and a MineNuclearExplosion, and callers keep what Engine.Prefab returns.
	/// </summary>
	static GameObject Effect(string name, float duration, string tag = "Untagged", bool nuclear = false)
	{
		GameObject o = Obj(name, 0, 0, null, tag);
		Add<ParticleSystem>(o, p => p.duration = duration);
		if (nuclear)
		{
			Add<Collider>(o, c => c.size = new Vector3(6, 6, 2));
			Add<MineNuclearExplosion>(o);
		}
		return Engine.Prefab(o);
	}

	/// <summary>
	/// All projectiles share a 0.4 by 0.6 by 0.4 body; the chosen explosion fills all three
	/// explosion slots, and set runs last so it can replace any of them, as enemy missiles do with
	/// the water explosion.
	/// </summary>
	static GameObject Projectile(string name, string tag, int direction, float speed, float acceleration, GameObject explosion, Action<ImpactManagerForComplex> set = null)
	{
		GameObject o = Obj(name, 0, 0, null, tag);
		Add<Renderer>(o, r => r.size = new Vector3(0.4f, 0.6f, 0.4f));
		Add<Collider>(o, c => c.size = new Vector3(0.4f, 0.6f, 0.4f));
		Add<Projectil>(o, p => { p.currentDirection = direction; p.currentSpeed = speed; p.acceleration = acceleration; });
		Add<ZToZero>(o);
		Add<ImpactManagerForComplex>(o, m => { m.effectExplosion = explosion; m.effectExplosionBig = explosion; m.effectExplosionWater = explosion; set?.Invoke(m); });
		return Engine.Prefab(o);
	}

	/// <summary>A squadron root with its planes in a row behind the leader, each plane with a launcher.</summary>
	static GameObject Squadron(string name, int planes, int hitPoints, bool boss, GameObject missile)
	{
		// Plane i sits at local x -3i, so three planes stand at 0, -3 and -6 behind the leader,
		// all on layer 8 with tag submarine.
		GameObject root = Obj(name);
		// The planes array is sized up front and filled by index in the loop.
		SquadronManager squadron = Add<SquadronManager>(root, s => s.planes = new Submarine[planes]);
		for (int i = 0; i < planes; i++)
		{
			GameObject plane = Obj(boss ? "Boss" : "Submarine", -3 * i, 0, root.transform, "submarine", 8);
			Add<Renderer>(plane);
			// Bosses get a 4 by 1.5 collider, other planes 2 by 0.8.
			Add<Collider>(plane, c => c.size = boss ? new Vector3(4, 1.5f, 1) : new Vector3(2, 0.8f, 1));
			squadron.planes[i] = Add<Submarine>(plane, s => { s.hitPoints = hitPoints; s.isBoss = boss; });
			// set runs inside Add during this iteration, so the captured loop variable still holds
			// this plane's index; init starts at 1 and grows by 0.7 a plane (1, 1.7, 2.4 for three
			// planes), and bosses get rate 1.5 instead of 3.
			Add<Launcher>(Obj("Launcher", 0, 0.5f, plane.transform), l => { l.@object = missile; l.rate = boss ? 1.5f : 3; l.init = 1 + i * 0.7f; });
		}
		return Engine.Prefab(root);
	}

	/// <summary>Level: camera, ship, surface, seabed, squadrons and bosses, weapons and their buttons, HUD and panels.</summary>
	public static void Level()
	{
		// As in Menu, clearing keeps the menu's buttons out of reach.
		buttons.Clear();
		Camera camera = MainCamera();
		// Twelve placeholder clips in this order, told apart only by their names.
		Add<EffectManager>(Obj("Effects"), e => e.auxAudioClips = Clips("ship damage explosion", "ship death explosion", "nuclear explosion", "underwater explosion",
			"water surface explosion", "mine", "counters", "nuclear missile", "charge", "power up", "achievement", "shoot"));
		Add<MusicManager>(Obj("Music"), m => m.auxAudioClips = Clips("boss music", "level completed"));
		Add<FontsManager>(Obj("Fonts"), f => { f.fontsSmall = Fonts("small"); f.fontsMed = Fonts("medium"); f.fontsBig = Fonts("big"); });

		// The surface lies at y 11 and the seabed at y -0.5, both 80 wide, bounding the water; the
		// ship below sits at 11.2, just above the surface, on layer 9.
		GameObject surface = Obj("Surface", 0, 11, null, "surface");
		Add<Collider>(surface, c => c.size = new Vector3(80, 0.5f, 4));
		Add<SurfaceCollision>(surface);
		Add<Collider>(Obj("Seabed", 0, -0.5f, null, "seabed"), c => c.size = new Vector3(80, 1, 4));
		// The camera's ObliqueNear gets the surface transform as its plane.
		Add<ObliqueNear>(camera.gameObject, o => o.plane = surface.transform);
		// The power-up gets three named blank textures and a renderer on its own object.
		Add<PowManager>(Obj("PowerUp", 12, 3, null, "pow"), p => { p.powSpeed = Blank("pow speed"); p.powLife = Blank("pow life"); p.powNuclear = Blank("pow nuclear"); Add<Renderer>(p.gameObject); });

		GameObject simulatorObject = Obj("Simulator");
		Simulator simulator = Add<Simulator>(simulatorObject);
		GameObject shipObject = Obj("Ship", 0, 11.2f, null, "ship", 9);
		Add<Renderer>(shipObject, r => r.size = new Vector3(4, 1, 1));
		Add<Collider>(shipObject, c => c.size = new Vector3(4, 1, 1));
		Ship ship = Add<Ship>(shipObject, s => s.simulator = simulator);

		// Nuclear effects are tagged exp_mine_nuclear and exp_missile_nuclear; the plain ones stay
		// Untagged.
		GameObject explosion = Effect("Explosion", 1);
		GameObject water = Effect("WaterExplosion", 1);
		GameObject mineBlast = Effect("NuclearExplosion", 1, "exp_mine_nuclear", true);
		GameObject missileBlast = Effect("NuclearMissileExplosion", 1, "exp_missile_nuclear", true);
		// Enemy weapons travel up toward the ship and are flagged isEnemyWeapon, while every
		// player weapon travels down; the enemy nuclear missile shares the missile_nuclear tag
		// with the player's nuclear missile.
		GameObject enemyMissile = Projectile("EnemyMissile", "missile", GameManager.DIRECTION_UP, 3, 0.01f, explosion, m => { m.isEnemyWeapon = true; m.effectExplosionWater = water; });
		GameObject enemyNuclear = Projectile("EnemyNuclearMissile", "missile_nuclear", GameManager.DIRECTION_UP, 2, 0.01f, explosion, m => { m.isEnemyWeapon = true; m.isNuclearMissile = true; m.effectExplosionWater = water; });
		GameObject charge = Projectile("Charge", "charge", GameManager.DIRECTION_DOWN, 2, 0.02f, explosion);
		GameObject mine = Projectile("NuclearMine", "mine_nuclear", GameManager.DIRECTION_DOWN, 2, 0.01f, mineBlast);
		GameObject nuclearMissile = Projectile("NuclearMissile", "missile_nuclear", GameManager.DIRECTION_DOWN, 4, 0.05f, missileBlast);
		// The bullet is the fastest projectile, speed 12, with no acceleration.
		GameObject bullet = Projectile("Bullet", "bullet", GameManager.DIRECTION_DOWN, 12, 0, explosion);
		// The group holds three 1-unit counter colliders at x -1.5, 0 and 1.5; the group, not each
		// counter, carries the particle system and the downward Projectil at speed 0.5.
		GameObject counters = Obj("Counters", 0, 0, null, "counter_group");
		Add<ParticleSystem>(counters, p => p.duration = 6);
		for (int i = 0; i < 3; i++)
		{
			GameObject counter = Obj("Counter", -1.5f + 1.5f * i, 0, counters.transform, "counter");
			Add<Collider>(counter, c => c.size = new Vector3(1, 1, 1));
		}
		Add<Projectil>(counters, p => { p.currentDirection = GameManager.DIRECTION_DOWN; p.currentSpeed = 0.5f; });
		// The counters object itself, not a value returned here, is what the counters button gets
		// below.
		Engine.Prefab(counters);

		// Squadron3 has 3 planes of 1 hit point, Squadron2 2 planes of 2, Squadron4 4 planes of 1,
		// and the bonus submarine one plane of 3.
		simulator.submarine_0 = Squadron("Squadron3", 3, 1, false, enemyMissile);
		simulator.submarine_1 = Squadron("Squadron2", 2, 2, false, enemyMissile);
		simulator.submarine_2 = Squadron("Squadron4", 4, 1, false, enemyMissile);
		simulator.submarine_bonus = Squadron("BonusSubmarine", 1, 3, false, enemyMissile);
		GameObject[] bosses = new GameObject[10];
		// Boss i+1 has 10 + 2i hit points, so Boss1 has 10 and Boss10 has 28; bosses at even index
		// (Boss1, Boss3, ...) fire plain enemy missiles, the others nuclear ones.
		for (int i = 0; i < 10; i++) bosses[i] = Squadron("Boss" + (i + 1), 1, 10 + 2 * i, true, i % 2 == 0 ? enemyMissile : enemyNuclear);
		simulator.boss_1 = bosses[0]; simulator.boss_2 = bosses[1]; simulator.boss_3 = bosses[2]; simulator.boss_4 = bosses[3]; simulator.boss_5 = bosses[4];
		simulator.boss_6 = bosses[5]; simulator.boss_7 = bosses[6]; simulator.boss_8 = bosses[7]; simulator.boss_9 = bosses[8]; simulator.boss_10 = bosses[9];

		// SimulatorFade uses canvas-style coordinates (400, 240), while the GUIText controls below
		// use positions between 0 and 1.
		GameObject fade = Obj("SimulatorFade", 400, 240);
		simulator.fade = Add<GUITextureCanvas>(fade, f => f.img = Add<Image>(fade));
		// Each text control gets its text id and a GUIText on the same object.
		simulator.loading = Add<GUITextControl>(Obj("LoadingText", 0.5f, 0.5f), c => { c.textID = TextLibrary.TEXT_LOADING; Add<GUIText>(c.gameObject); });
		simulator.levelInfo = Add<GUITextControl>(Obj("LevelInfoText", 0.5f, 0.6f), c => { c.textID = TextLibrary.TEXT_LEVEL; Add<GUIText>(c.gameObject); });
		// The score board's GUITexture is 120 by 40, centred on its position by the negative
		// inset.
		Add<InitAndFinalLocation>(Obj("ScoreBoard"), l => { l.initLocation = new Vector2(100, 95); l.finalLocation = new Vector2(85, 95); Add<GUITexture>(l.gameObject, t => t.pixelInset = new Rect(-60, -20, 120, 40)); });

		GameObject machineGun = Obj("MachineGun");
		// The machine gun follows the ship's transform and gets the bullet as its projectile.
		Add<FollowTransform>(machineGun, f => f.targetTransform = shipObject.transform);
		MachineGunController gunController = Add<MachineGunController>(machineGun, g => g.projectile = bullet);
		// The mask 1 << 10 selects layer 10 only, the layer the Trigger object below is put on.
		TouchManager touchManager = Add<TouchManager>(Obj("TouchManager"), t => t.layerMask = 1 << 10);
		GameObject trigger = Obj("Trigger", -17, 2, null, "trigger", 10);
		Add<Collider>(trigger, c => c.size = new Vector3(3, 3, 1));
		Add<AudioSource>(trigger);
		// The trigger is its own objectWithCollider and links the touch manager to the gun
		// controller.
		Add<TriggerMachinegun>(trigger, t => { t.objectWithCollider = trigger; t.touchManager = touchManager; t.machineGunController = gunController; t.shot = new AudioClip("machine gun shot"); });

		GameObject canvasObject = Obj("Canvas");
		Transform canvas = canvasObject.transform;
		// The canvas interface and the simulator point at each other: gui.simulator here,
		// simulator.canvasGUI on the next line.
		GraphicsInterfaceCanvas gui = Add<GraphicsInterfaceCanvas>(canvasObject, c => c.simulator = simulator);
		simulator.canvasGUI = gui;
		// missilePos sits at the ship's starting height, 11.2.
		GameObject missilePos = Obj("missilePos", 0, 11.2f);
		GameObject weapons = Obj("WeaponButtons");
		Add<GIUButtonsGroup>(weapons, g => g.simulator = simulator);
		var weaponButtons = new List<GUIButtonControl>();
		// Each weapon button gets a 70 by 70 GUITexture centred on it, the ship, its weapon, its
		// cooldown as timeDisabled and the shared missilePos, and is collected so buttonMissile
		// can be set on all of them once it exists.
		GUIButtonControl WeaponButton(string name, float x, GameObject weapon, float cooldown) => Add<GUIButtonControl>(Obj(name, x, 0.1f, weapons.transform), b =>
		{
			Add<GUITexture>(b.gameObject, t => t.pixelInset = new Rect(-35, -35, 70, 70));
			b.ship = ship; b.weapon = weapon; b.timeDisabled = cooldown; b.missilePos = missilePos.transform;
			weaponButtons.Add(b);
		});
		// By x the order is nuclear 0.25, mine 0.4, counters 0.55, charge 0.7; cooldowns are 1 for
		// the charge, 3 for counters and 5 for mine and nuclear.
		WeaponButton("buttonCharge", 0.7f, charge, 1);
		WeaponButton("buttonCounters", 0.55f, counters, 3);
		WeaponButton("buttonMine", 0.4f, mine, 5);
		GUIButtonControl nuclear = WeaponButton("buttonNuclear", 0.25f, nuclearMissile, 5);
		// The handler captures nuclear, already built; the button object is taken as the parent of
		// the label Button returns.
		GameObject buttonMissile = Button("buttonMissile", canvas, 100, 420, () => nuclear.LaunchMissile(), null, "Launch nuclear missile").transform.parent.gameObject;
		foreach (GUIButtonControl b in weaponButtons) b.buttonMissile = buttonMissile;
		Button("NuclearStrike", canvas, 100, 360, () => nuclear.LaunchNuclear(), null, "Nuclear strike");

		// The immediate-mode GUI gets the simulator, the ship, a default style, two empty skins
		// and a blank texture.
		Add<GraphicsInterface>(Obj("GUI"), g =>
		{
			g.simulator = simulator; g.ship = ship; g.style = new GUIStyle();
			g.interfaceBossInfo = new GUISkin(); g.interfaceWindowPopup = new GUISkin();
			g.blackAlpha = Blank("black alpha");
		});
		// The HUD labels start empty; gui reaches them through these fields.
		gui.lifes = Label("lifes", canvas, 60, 460);
		gui.missiles = Label("missiles", canvas, 160, 460);
		gui.lefts = Label("lefts", canvas, 260, 460);
		gui.scores = Label("scores", canvas, 700, 460);
		gui.txtBonus = Label("txtBonus", canvas, 600, 460);
		gui.barHealth = Obj("barHealth", 530, 430, canvas);
		gui.barHealthValue = Add<Image>(gui.barHealth);

		// Each panel is an empty canvas child at (0, 0) and its buttons are its children, so a
		// click command reaches them only while the panel is active.
		gui.panelTutorial = Obj("panelTutorial", 0, 0, canvas);
		Add<Image>(Obj("imgTutorial", 400, 260, gui.panelTutorial.transform), i => i.color = new Color(1, 1, 1, 0.8f));
		// TutorialPlay and Continue both call gui.ClickOnContinue, and QuitPause and QuitRetry
		// both call ClickOnQuit; the distinct names let a click command pick the one on the
		// visible panel.
		Button("TutorialPlay", gui.panelTutorial.transform, 400, 80, () => gui.ClickOnContinue(), null, "Play");
		gui.panelContinue = Obj("panelContinue", 0, 0, canvas);
		gui.txtContinue = (Button("Continue", gui.panelContinue.transform, 400, 280, () => gui.ClickOnContinue(), "txtContinue"));
		gui.txtQuitCont = (Button("QuitPause", gui.panelContinue.transform, 400, 180, () => gui.ClickOnQuit(), "txtQuitCont"));
		gui.panelRetry = Obj("panelRetry", 0, 0, canvas);
		gui.txtRetry = (Button("Retry", gui.panelRetry.transform, 400, 280, () => gui.ClickOnRetry(), "txtRetry"));
		gui.txtQuit = (Button("QuitRetry", gui.panelRetry.transform, 400, 180, () => gui.ClickOnQuit(), "txtQuit"));
		gui.panelGameOver = Obj("panelGameOver", 0, 0, canvas);
		gui.txtGameOver = Label("txtGameOver", gui.panelGameOver.transform, 400, 300);
		Button("Post", gui.panelGameOver.transform, 400, 180, () => simulator.Post(), null, "Post score");
		gui.panelNextLevel = Obj("panelNextLevel", 0, 0, canvas);
		// txtLevel and txtCurrentLevel sit side by side at x 360 and 440.
		gui.txtLevel = Label("txtLevel", gui.panelNextLevel.transform, 360, 260);
		gui.txtCurrentLevel = Label("txtCurrentLevel", gui.panelNextLevel.transform, 440, 260);
		gui.txtLoading = Label("txtLoading", gui.panelNextLevel.transform, 400, 200);
		gui.panelFinalBoss = Obj("panelFinalBoss", 0, 0, canvas);
		gui.txtFinalBoss = Label("txtFinalBoss", gui.panelFinalBoss.transform, 400, 300);
		// BossStart hides the final boss panel through gui.
		Button("BossStart", gui.panelFinalBoss.transform, 400, 120, () => gui.HideFinalBoss(), null, "Start");
		gui.panelSaveProgress = Obj("panelSaveProgress", 0, 0, canvas);
		gui.txtSaveProgress = Label("txtSaveProgress", gui.panelSaveProgress.transform, 400, 300);
		gui.txtYes = (Button("SaveYes", gui.panelSaveProgress.transform, 300, 180, () => gui.ClickOnSaveYes(), "txtYes"));
		gui.txtNo = (Button("SaveNo", gui.panelSaveProgress.transform, 500, 180, () => gui.ClickOnSaveNo(), "txtNo"));
	}
}
