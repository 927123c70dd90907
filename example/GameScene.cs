// The "Game" scene as Unity would load it from its scene file: managers, the player car with its riders,
// cameras, the menu, the map of cities with their chunk prefabs, chunk items and chunk data. Built plainly
// in code; art and sound are blank placeholders. The other parts of the scene are in GameScene.*.cs.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	internal static GameManager gm;
	internal static GameObject car, cameraRig, carCamera, main3D, ui;
	internal static CarPlayer carPlayer;
	internal static Car_Motor carMotor;
	internal static Car_AI carAI;
	internal static Human_InCar[] riders;
	internal static Chunk_Manager chunkManager;
	internal static Map map;
	internal static Map_Node tehran, qom, karaj, karajRoad, tutorialNode;
	internal static Map_Node[] cities;
	internal static MenuManager menuManager;
	internal static FXManager fx;
	internal static VocalManager vocal;
	internal static MusicManager music;
	internal static MissionManager missions;
	internal static DailyChallengesManager daily;
	internal static TutorialManager tutorial;
	internal static readonly List<ChunkItem> chunkItems = new List<ChunkItem>();
	/// <summary>The developer's debug helpers dropped into the scene (the start's --debug option).</summary>
	public static bool debugTools;

	public static void Build()
	{
		chunkItems.Clear();
		Managers();
		PlayerCar();
		Cameras();
		Menu();
		Road();
		BuildBosses();
		BuildTraffic();
		BuildDayNight();
		BuildMissions();
		BuildTutorial();
		BuildMenu();
		BuildSound();
		BuildCameras();
		BuildScenery();
		BuildDebug();
		foreach (var n in cities) n.chunkItem = chunkItems.ToArray();
	}

	static partial void BuildBosses();
	static partial void BuildTraffic();
	static partial void BuildDayNight();
	static partial void BuildMissions();
	static partial void BuildTutorial();
	static partial void BuildMenu();
	static partial void BuildSound();
	static partial void BuildCameras();
	static partial void BuildScenery();
	static partial void BuildDebug();

	/// <summary>The prefab of the chunk item with that prefix.</summary>
	internal static GameObject Perfab(string perfix) { return chunkItems.Find(i => i._perfix == perfix)._Perfab[0]; }

	/// <summary>A chunk item every city node offers, placed by its prefix from the chunk data.</summary>
	internal static ChunkItem Item(string perfix, GameObject perfab, bool flyeable = false, bool bossVisible = false)
	{
		var item = new ChunkItem { _name = perfab.name, _perfix = perfix, flyeable = flyeable, boss_visible = bossVisible, _Perfab = new[] { perfab } };
		chunkItems.Add(item);
		return item;
	}

	static void Managers()
	{
		gm = Kit.Obj("GameManager").Add<GameManager>(g =>
		{
			g.dificulty_Curve = Kit.Curve(0, 0, 150, 1, 400, 2, 1000, 3);
			g.speed_Curve = Kit.Curve(0, 70, 1000, 100);
		});
		ui = Kit.Ui("CONNECTION_UI_TO_GAME_JS");
		ui.Add<CONNECTION_UI_TO_GAME_JS>();
		Kit.Obj("ScoreManager").Add<ScoreManager>(s => { s.start_ScoreMultiplier = 1; s.inGame_ScoreMultiplier = 1; });
		missions = Kit.Obj("MissionManager").Add<MissionManager>();
		daily = Kit.Obj("DailyChallengesManager").Add<DailyChallengesManager>(d =>
		{
			d.challengeSetList = new[] { new ChallengeSet { challenge1 = new MissionClass(), challenge2 = new MissionClass(), challenge3 = new MissionClass() } };
			d.rndList = new[] { 0 };
		});
		tutorial = Kit.Obj("TutorialManager").Add<TutorialManager>();
		var fxObj = Kit.Obj("FXManager");
		fxObj.Add<AudioSource>();
		fx = fxObj.Add<FXManager>();
		var vocalObj = Kit.Obj("VocalManager");
		vocalObj.Add<AudioSource>();
		vocal = vocalObj.Add<VocalManager>();
		music = Kit.Obj("MusicManager").Add<MusicManager>(m => m.volume = 1);
		for (int i = 0; i < 2; i++)
		{
			var item = Kit.Obj(i == 0 ? "MenuMusic" : "GameMusic", music.gameObject);
			item.Add<AudioSource>(a => a.clip = Kit.Clip(item.name));
			item.Add<MusicItem>(m => m.musicId = i);
		}
		Kit.Obj("SwipeScreen").Add<SwipeScreen>();
	}

	static void PlayerCar()
	{
		car = Kit.Obj("PlayerCar", null, 0, 0, -90).Tagged("Player");
		car.Box(2.2f, 1.6f, 4.4f, false, 0.8f);
		car.Body();
		var root = Kit.Obj("Root", car);
		var body = Kit.Obj("Body", root);
		body.Render();
		var com = Kit.Obj("COM", car, 0, 0.4f, 0);
		var spines = new Transform[4];
		for (int i = 0; i < 4; i++) spines[i] = Kit.Obj("spine_" + i, i == 0 ? root : spines[i - 1].gameObject).transform;
		var helperObj = Kit.Obj("AnimHelper", car);
		var anim = helperObj.Add<Animation>(a => a.clipName = "idle");
		var helper = helperObj.Add<Car_Player_Anim_Helper>(h => { h._body_Trans = body.transform; h._wheel_Trans = Kit.Obj("Wheels", root).transform; h._fanar_Trans = Kit.Obj("Headlight", root).transform; });
		carAI = car.Add<Car_AI>(a => { a.aiType = actorType.Player; a.actorName = "Player"; a.animator = car.Add<Animator>(); });
		carMotor = car.Add<Car_Motor>(m =>
		{
			m.com = com.transform; m.spine_0 = spines[0]; m.spine_1 = spines[1]; m.spine_2 = spines[2]; m.spine_3 = spines[3];
			m.bodyCar = body.transform; m.animSystem = helper; m.isFreez = true; m.optimize = true;
			m.wheelPartivle_L = Kit.Obj("WheelDust_L", root, -1, 0, -1.5f).Add<ParticleSystem>();
			m.wheelPartivle_R = Kit.Obj("WheelDust_R", root, 1, 0, -1.5f).Add<ParticleSystem>();
		});
		var separ = Kit.Obj("GuardWeapon", root).Add<Animator>();
		var health = car.Add<PlayerHealth>(h => h.destroyParticle = Kit.Prefab(Kit.Obj("HitParticle").Add<ParticleSystem>().gameObject));
		var magnet = car.Add<Player_Magnet>(m => m.centerOfCar = com.transform);
		car.Add<Player_Shield>(s => s.particelObject = Kit.Obj("ShieldParticle", car).Inactive());
		riders = new Human_InCar[3];
		string[] names = { "moslemi", "frutan", "goli" }, sides = { "", "L", "R" };
		float[] seatX = { 0, -0.6f, 0.6f }, seatZ = { 0.3f, -1, -1 };
		for (int i = 0; i < 3; i++)
		{
			var seat = Kit.Obj("Seat" + (i + 1), car, seatX[i], 1.2f, seatZ[i]);
			var walk = Kit.Obj("WalkPos" + (i + 1), car, seatX[i], 0, -10);
			var hitCam = Kit.Obj("HitCamPos" + (i + 1), car, seatX[i], 2.5f, -5);
			var rider = Kit.Obj("Rider" + (i + 1), car, seatX[i], 1.2f, seatZ[i]);
			rider.Add<Animator>();
			Anim_LerpToTransform Lerp(GameObject target) { return rider.Add<Anim_LerpToTransform>(a => { a.target = target.transform; a.speed = 5; }); }
			var walkAnim = Lerp(walk); var sitAnim = Lerp(seat); var hitAnim = Lerp(hitCam);
			GameObject wing = null;
			if (i > 0) { wing = Kit.Obj("Wing", rider).Inactive(); wing.Add<Animation>(a => a.clipName = "wing"); }
			int k = i;
			riders[i] = rider.Add<Human_InCar>(h =>
			{
				h.actorName = names[k]; h.humanPosTag = sides[k]; h.car = carMotor; h.walkPos = walk.transform;
				h.walkPos_Anim = walkAnim; h.sitPos_Anim = sitAnim; h.hitCamPos_Anim = hitAnim; h.playerHealth = health; h.wingObject = wing;
			});
		}
		health.char_1 = riders[0]; health.char_2 = riders[1]; health.char_3 = riders[2];
		helper.leftCharAnimator = riders[1].GetComponent<Animator>();
		helper.rightCharAnimator = riders[2].GetComponent<Animator>();
		carPlayer = car.Add<CarPlayer>(p =>
		{
			p.carAnimHelper = anim; p.char_1 = riders[0]; p.char_2 = riders[1]; p.char_3 = riders[2]; p.animSystem = helper;
			p.speedParticle = Kit.Obj("SpeedParticle", car).Add<ParticleSystem>();
			p.stunParticle = Kit.Obj("StunParticle", car).Inactive();
			p.rootSpine = root.transform; p.separ = separ;
			p.nitroSignHUD = Kit.Obj("NitroSign", car); p.shieldSignHUD = Kit.Obj("ShieldSign", car);
		});
		var engine = Kit.Obj("EngineAudio", car);
		gm.audioEngine = engine.Add<Car_EngineAudio>(e =>
		{
			e.motor = carMotor; e.baseVolume = 0.3f; e.startAudio = Kit.Clip("engine_start");
			e.audioSource1 = engine.Add<AudioSource>(a => { a.clip = Kit.Clip("engine_loop"); a.loop = true; });
			e.audioSource2 = engine.Add<AudioSource>();
		});
		gm.playerCar = carPlayer; gm.playerCarAI = carAI;
	}

	static void Cameras()
	{
		cameraRig = Kit.Obj("MainCamera", null, 0, 5, -100);
		cameraRig.Add<Camera>();
		cameraRig.Add<CameraPoint>();
		cameraRig.Add<CameraCollection>(c =>
		{
			c.cam = cameraRig.GetComponent<Camera>();
			c.cameraParticle = Kit.Obj("CameraParticle", cameraRig).Inactive();
			c.breakObject = Kit.Obj("GlassBreak", cameraRig).Inactive();
		});
		carCamera = Kit.Obj("CarCamera", car, 0, 4, -9);
		var fake = carCamera.Add<Camera>();
		var cp = carCamera.Add<CameraPoint>(p => { p.myFakeCam = fake; p.speed = 3; });
		carCamera.Add<CarCamera_Cntrl>(c =>
		{
			c.cam = fake; c.myCp = cp; c.target = car.transform;
			c.viewData = new CarCamera_Cntrl.ViewData[6];
			for (int i = 0; i < 6; i++)
				c.viewData[i] = new CarCamera_Cntrl.ViewData { offset = new Vector3(0, i == 5 ? 6 : 4, i == 2 ? -12 : -9), offsetRot = new Vector3(i == 5 ? 25 : 15, 0, 0), baseFov = 60, speedLerp = 2 };
		});
		carPlayer.animSystem.carCamera = carCamera.GetComponent<CarCamera_Cntrl>();
	}

	static void Menu()
	{
		main3D = Kit.Obj("Main3D", null, 0, 0, -95);
		var firstCam = Kit.Obj("MenuCam", main3D, 6, 3, -4);
		firstCam.Add<CameraPoint>(p => { p.autoSet = true; p.speed = -1; });
		gm.first_Cam = firstCam;
		var exitCam = Kit.Obj("ExitCam", main3D, 0, 6, -8);
		gm.exitCamera_Cp = exitCam.Add<CameraPoint>(p => p.speed = 2);
		exitCam.Add<ExitCamera_anim>();
		gm.exitCamera_Anim = exitCam.Add<Animation>(a => { a.clipName = "exit"; a.events = new[] { Kit.Event("exit", 1.0f, exitCam, "ChangeCam") }; });
		gm.mainModel = Kit.Obj("MenuCarModel", main3D);
		var allTpos = Kit.Obj("MenuAllTpos", main3D);
		allTpos.Add<Menu_AllTpos_anim>();
		gm.mainAnim = allTpos.Add<Animator>(a => a.events = new[] { Kit.Event("StartGame", 0.6f, allTpos, "StartExit"), Kit.Event("StartGame", 1.6f, allTpos, "ChangeCar") });
		gm.main3D = main3D;
		menuManager = Kit.Obj("MenuManager").Add<MenuManager>(m =>
		{
			m.menuAllTposGameObject = allTpos;
			m.animator_main = allTpos.GetComponent<Animator>();
			m.menuMusic = music.transform.Find("MenuMusic").GetComponent<MusicItem>();
			m.isOpenDoor = true;
		});
	}
}
