// The "Game" scene's road: Chunk_Manager with its two curves and first chunk, the Map of city nodes, the
// chunk prefabs (forward chunks and the two-way fork with its triggers and signs), the chunk items and the
// chunk data text files shipped in src/Data.
using UnityEngine;

public static partial class GameScene
{
	/// <summary>
	/// These prefab handles are set by Road. Scenery later adds a rock to each chunk prefab and
	/// animators to the coin's Model. sun gets its Light here, and DayNight reads that Light back.
	/// </summary>
	internal static GameObject chunkForward, chunkCurve, chunk2Way;
	internal static GameObject coin, sun;

	/// <summary>
	/// This method fills map, the city nodes, cities, the item prefabs, the chunk prefabs, sun and
	/// chunkManager. The other builders read all of these.
	/// </summary>
	static void Road()
	{
		var mapObj = Kit.Obj("Map");
		map = mapObj.Add<Map>();
		// Only Karaj_Road is built as intercity (beyneShahri true). That flag later chooses its
		// chunk prefabs, environment data, sky tag and sky colour.
		tehran = Node(mapObj, "Tehran", "Tehran#تهران", "Welcome to#Tehran#به تهران خوش آمدید", false);
		qom = Node(mapObj, "Qom", "Qom#قم", "Welcome to#Qom#به قم خوش آمدید", false);
		karaj = Node(mapObj, "Karaj", "Karaj#کرج", "Welcome to#Karaj#به کرج خوش آمدید", false);
		karajRoad = Node(mapObj, "Karaj_Road", "Karaj Road#جاده کرج", "Karaj Road#جاده کرج#خوش آمدید", true);
		// Connect gives each node its left and right next node. From Tehran, left leads to Qom and
		// right to Karaj_Road. Both of Karaj_Road's exits lead to Karaj.
		Connect(tehran, qom, karajRoad);
		Connect(karajRoad, karaj, karaj);
		Connect(qom, tehran, karajRoad);
		Connect(karaj, tehran, qom);
		// The map's node list gets this four-node array. cities is reassigned below to a new array
		// that adds the tutorial node, so map._allNode never contains the tutorial node.
		cities = new[] { tehran, qom, karaj, karajRoad };
		map._allNode = cities;
		map.currentNode = tehran;
		// The tutorial node is made after map._allNode is set. It has no connections. forTutorial
		// lets Traffic skip it.
		tutorialNode = Node(mapObj, "Tutorial", "Tutorial#آموزش", "Tutorial#آموزش#خوش آمدید", false);
		tutorialNode.forTutorial = true;
		tutorial.tutorialNode = tutorialNode;
		// Every loop over cities from here on, in this file and in the other builders, also covers
		// the tutorial node.
		cities = new[] { tehran, qom, karaj, karajRoad, tutorialNode };

		// Items creates the coin prefab and hands each item prefab to Item under a short prefix.
		Items();
		chunkForward = Kit.Prefab(Chunk("Chunk_F", 0));
		// The curve chunk turns 20 degrees over its length.
		chunkCurve = Kit.Prefab(Chunk("Chunk_F_Curve", 20));
		chunk2Way = Kit.Prefab(TwoWay());
		var road = new[] { Kit.Data("road_easy_1"), Kit.Data("road_easy_2") };
		var mid = new[] { Kit.Data("road_mid_1"), Kit.Data("road_mid_2") };
		var hard = new[] { Kit.Data("road_hard_1") };
		foreach (var n in cities)
		{
			// Intercity nodes choose from a curve and a straight chunk. City nodes list forward
			// twice and the curve once, so a curve is one of three entries there.
			n.chunkWayPerfabs = new[] { new ChunkPerfab { perfabs = n.beyneShahri ? new[] { chunkCurve, chunkForward } : new[] { chunkForward, chunkForward, chunkCurve } } };
			n.chunk2WayPerfabs = new[] { chunk2Way };
			// The group order is easy, mid, hard. Traffic appends traffic_easy, traffic_mid and
			// traffic_hard by index 0..2, so this order has to match. The tutorial node's groups
			// are replaced in BuildTutorial.
			n.chunkDataRoad = new[] { new ChunkData { _data = road }, new ChunkData { _data = mid }, new ChunkData { _data = hard } };
			n.chunkDataStartRoad = new[] { Kit.Data("road_start") };
			n.chunkDataEnvironment = new[] { Kit.Data(n.beyneShahri ? "env_road" : "env_city") };
		}

		// The first chunk is a scene object, not a prefab. It sits 150 back, which is one straight
		// chunk's length, and the main patches start from its way.
		var first = Chunk("Chunk_First", 0);
		first.transform.position = new Vector3(0, 0, -150);
		var firstNode = first.GetComponent<Chunk_node>();
		firstNode.isFirstChunk = true;
		var firstWay = first.transform.Find("way").GetComponent<PatchCurve>();
		sun = Kit.Obj("Sun", null, 0, 50, 0);
		chunkManager = Kit.Obj("ChunkManager").Add<Chunk_Manager>(c =>
		{
			c.map = map; c.frameRate = 50;
			// new List copies the node list, so each patch owns its own list. Both lists still
			// refer to the same node Transforms of the first chunk's way.
			c.mainPatchL = Kit.Obj("MainPatchL").Add<PatchCurve>(p => p._nodes = new System.Collections.Generic.List<Transform>(firstWay._nodes));
			c.mainPatchR = Kit.Obj("MainPatchR").Add<PatchCurve>(p => p._nodes = new System.Collections.Generic.List<Transform>(firstWay._nodes));
			c.playerTransform = car.transform; c.playerCarMotor = carMotor;
			// The sun's Light and the SkyBox material are created here. BuildDayNight later
			// colours both from Tehran's day values.
			c.sunLight = sun.Add<Light>(); c.skyBoxMaterial = Kit.Mat("SkyBox");
		});
	}

	/// <summary>
	/// Every node gets the same lengths, score thresholds and boss timing: a boss at distance 0.3
	/// with exist_01 set to 1. Its materials are named after the node, for example "Qom_Road".
	/// Intercity nodes share the sky tag "Road", and the others use their own name.
	/// </summary>
	static Map_Node Node(GameObject map, string name, string text, string welcome, bool intercity)
	{
		return Kit.Obj(name, map).Add<Map_Node>(n =>
		{
			n.cityName_Text = text; n.cityWellcom_Text = welcome; n.citySpeed_Text = "80";
			n.lengthWay = 120; n.real_lengthWay = 1000; n.beyneShahri = intercity;
			n.score_satr3 = 3000; n.score_satr2 = 1500;
			n.bossInfo = new Map_Node.BossInfo { distance_01 = 0.3f, exist_01 = 1, dontCreateRoadData = true };
			n.roadMaterial = Kit.Mat(name + "_Road"); n.grassMaterial = Kit.Mat(name + "_Grass");
			n.dirtMaterial = Kit.Mat(name + "_Dirt"); n.tileMaterial = Kit.Mat(name + "_Tile");
			n.skyLayerTag = intercity ? "Road" : name;
		});
	}

	static void Connect(Map_Node n, Map_Node left, Map_Node right)
	{
		// Index 0 is the left connection and index 1 the right one.
		n._nodes = new[] { new Map_Node.Connection { nextNode = left }, new Map_Node.Connection { nextNode = right } };
	}

	/// <summary>A PatchCurve child whose nodes stand at the given local points.</summary>
	static PatchCurve Way(GameObject chunk, string name, Vector3[] points)
	{
		// The child names run n0, n1 and so on. Nodes are appended to the curve's existing _nodes
		// list in the order of the points.
		var way = Kit.Obj(name, chunk);
		var curve = way.Add<PatchCurve>(p => p.dontUpdate = true);
		for (int i = 0; i < points.Length; i++) curve._nodes.Add(Kit.Obj("n" + i, way, points[i].x, points[i].y, points[i].z).transform);
		return curve;
	}

	/// <summary>
	/// Each chunk has 11 way points covering 150 units along its path. Straight chunks step 15
	/// along z, up to z = 150. A curve follows an arc of radius r = 150 / turn-in-radians. For turn
	/// 20 that gives r ≈ 429.7, and the end point lands near x = 25.9, z = 147.0.
	/// </summary>
	static GameObject Chunk(string name, float turn)
	{
		var chunk = Kit.Obj(name);
		chunk.Add<Chunk_node>();
		var points = new Vector3[11];
		for (int i = 0; i <= 10; i++)
		{
			// r is only divided out when turn is nonzero, so a straight chunk never divides by
			// zero.
			float a = turn * i / 10 * Mathf.Deg2Rad, r = turn == 0 ? 0 : 150 / (turn * Mathf.Deg2Rad);
			points[i] = turn == 0 ? new Vector3(0, 0, 15 * i) : new Vector3(r * (1 - Mathf.Cos(a)), 0, r * Mathf.Sin(a));
		}
		Way(chunk, "way", points);
		Kit.Obj("sp", chunk);
		// ep sits at the last way point, turned by the full turn angle. That is the heading of the
		// arc at its end.
		Kit.Obj("ep", chunk, points[10].x, 0, points[10].z).transform.localRotation = Quaternion.Euler(0, turn, 0);
		Kit.Obj("player_spawn", chunk, 0, 0, 5);
		Surfaces(chunk);
		var speed = Kit.Obj("Sign_Speed", chunk, 8, 0, 50);
		speed.Add<Tablo_Speed>(t => t.text = speed.Add<TextMesh>());
		var welcome = Kit.Obj("Sign_Welcome", chunk, -8, 0, 20);
		welcome.Add<Tablo_wellcome>(t => { t.line1 = Text(welcome, "line1"); t.line2 = Text(welcome, "line2"); t.line3 = Text(welcome, "line3"); });
		var distance = Kit.Obj("Sign_Distance", chunk, 8, 0, 80);
		distance.Add<Tablo_Distance>(t => { t.cityText = Text(distance, "city"); t.num = Text(distance, "num"); });
		// This marker carries the prefix "pole", the same one Items uses for the pole prop.
		Kit.Obj("Marker_Pole", chunk, -10, 0, 60).Add<LoadPerfixChunkItem>(m => m.perfix = "pole");
		return chunk;
	}

	static TextMesh Text(GameObject parent, string name) { return Kit.Obj(name, parent).Add<TextMesh>(); }

	/// <summary>Road and terrain surfaces and the rails and terrain sides that chunk data switches on by tag.</summary>
	static void Surfaces(GameObject chunk)
	{
		Kit.Obj("Road", chunk).Render().gameObject.Add<Chunk_enviroment_material>(m => m._tag = "Road");
		Kit.Obj("Terrain", chunk).Render().gameObject.Add<Chunk_enviroment_material>(m => m._tag = "Terrain");
		// Each of the four sides gets two kinds. Every kind is an inactive child object, wrapped
		// in the manager's nested _item type and written into its "items" field through
		// Kit.Nested, Kit.Array and Kit.Set.
		foreach (var (tag, kinds) in new[] { ("Left_Rail", new[] { "Rail1", "Rail2" }), ("Right_Rail", new[] { "Rail1", "Rail2" }), ("Left_Terrain", new[] { "T1", "T2" }), ("Right_Terrain", new[] { "T1", "T2" }) })
		{
			var side = Kit.Obj(tag, chunk);
			var items = new object[kinds.Length];
			for (int i = 0; i < kinds.Length; i++)
				items[i] = Kit.Nested(typeof(Chunk_enviroment_itemManager), "_item", ("_tag", kinds[i]), ("_gameObject", Kit.Obj(kinds[i], side).Inactive()));
			side.Add<Chunk_enviroment_itemManager>(m => { m._tag = tag; Kit.Set(m, "items", Kit.Array(typeof(Chunk_enviroment_itemManager), "_item", items)); });
		}
	}

	/// <summary>The fork: two ways that part after 20 units and end 30 to each side, with the triggers that pick the way.</summary>
	static GameObject TwoWay()
	{
		// The fork chunk has two ways instead of one. Its end points elp and erp take the place of
		// the single ep.
		var chunk = Kit.Obj("Chunk_2W");
		chunk.Add<Chunk_node>();
		// There are 13 offsets for points 10 apart, so each way runs to z = 120. The offset stays
		// 0 up to z = 20, grows to 30 by z = 90 and holds there. Side(-1) mirrors it to the left.
		float[] xs = { 0, 0, 0, 2, 6, 12, 18, 24, 28, 30, 30, 30, 30 };
		Vector3[] Side(float s) { var p = new Vector3[xs.Length]; for (int i = 0; i < xs.Length; i++) p[i] = new Vector3(s * xs[i], 0, 10 * i); return p; }
		Way(chunk, "wayL", Side(-1));
		Way(chunk, "wayR", Side(1));
		Kit.Obj("elp", chunk, -30, 0, 120);
		Kit.Obj("erp", chunk, 30, 0, 120);
		Surfaces(chunk);
		void Trigger(string tag, float x, float z, float width) { Kit.Obj("Trigger_" + tag, chunk, x, 1, z).Box(width, 4, 4, true).gameObject.Add<Chunk_Way_Trigger>(t => t._tag = tag); }
		// Start_L spans 20 units just inside the chunk. Left and Right sit at ±5 at z = 25, just
		// after the ways part. The two End triggers sit near the ways' ends at ±30.
		Trigger("Start_L", 0, 3, 20);
		Trigger("Left", -5, 25, 6);
		Trigger("Right", 5, 25, 6);
		Trigger("End", -30, 116, 14);
		Trigger("End", 30, 116, 14);
		var sign = Kit.Obj("Sign_2Way", chunk, 0, 0, 12);
		sign.Add<Tablo2Rahi>(t =>
		{
			t.leftText_line1 = Text(sign, "left1"); t.leftText_line2 = Text(sign, "left2");
			t.rightText_line1 = Text(sign, "right1"); t.rightText_line2 = Text(sign, "right2");
		});
		return chunk;
	}

	/// <summary>
	/// The pickup is a trigger sphere of radius 1, lifted 1 unit, with its Model at the same
	/// height. actorName is the name passed in.
	/// </summary>
	static GameObject Pickup<T>(string name) where T : Pickup
	{
		var go = Kit.Obj(name);
		go.Add<SphereCollider>(s => { s.radius = 1; s.isTrigger = true; s.center = new Vector3(0, 1, 0); });
		Kit.Obj("Model", go, 0, 1, 0).Render();
		go.Add<T>(p => p.actorName = name);
		return Kit.Prefab(go);
	}

	/// <summary>
	/// The Model is lifted by half the height, so a 2-unit obstacle has its model at y = 1.
	/// </summary>
	static GameObject Obstacle(string name, string tag, float sx, float sy, float sz)
	{
		var go = Kit.Obj(name).Tagged(tag);
		go.Box(sx, sy, sz, false, sy / 2);
		Kit.Obj("Model", go, 0, sy / 2, 0).Render();
		go.Add<Obstacle>(o => { o.actorName = name; o.destroyWithSaveMe = true; o.animator = go.Add<Animator>(); });
		return Kit.Prefab(go);
	}

	static void Items()
	{
		coin = Pickup<Coin>("coin");
		// The same coin prefab is registered twice, as "c" and "fc", and the two differ only in
		// the third argument.
		Item("c", coin, false, true);
		Item("fc", coin, true, true);
		foreach (var (perfix, name) in new[] {
			("bag", "bag_coin"), ("chest", "chest_coin"), ("wing", "wing"), ("mag", "Magnet"), ("guard", "Weapon"), ("nitro", "Nitro"),
			("x2", "Score_2X"), ("x4", "Score_4X"), ("x8", "Score_8X"), ("dw", "WhiteDiamond"), ("dp", "PurpleDiamond"), ("db", "BlackDiamond"),
			("petrol", "Petrol"), ("lamp", "MagicLamp"), ("save", "saveMe"), ("gem", "Gem"), ("slow", "slow"), ("oil", "gijKonande"), ("bad", "Badshansi") })
			Item(perfix, Pickup<Pickup>(name), false, perfix == "bag" || perfix == "chest");
		Item("obs", Obstacle("obstacle", "Obstacle", 3, 2, 1));
		Item("obsj", Obstacle("obstacle_jump", "Obstacle_jump", 3, 1, 1));
		Item("jmp", Obstacle("jumper", "Jumper", 3, 0.5f, 3));
		Item("cone", Obstacle("cone", "Hit_D", 1.5f, 1.5f, 1.5f));
		// This road log has no Body, unlike the log the boss truck drops.
		var log = Kit.Obj("log").Tagged("Wood");
		log.Box(3, 1, 1, false, 0.5f);
		log.Add<Wood>();
		Item("log", Kit.Prefab(log));
		// These props get no behaviour here. Scenery and DayNight fetch them later through Perfab
		// to add animators, smoke, chicks, a donkey and the lamp.
		foreach (var prop in new[] { "tree", "house", "pole" })
		{
			var p = Kit.Obj(prop);
			Kit.Obj("Model", p).Render();
			Item(prop, Kit.Prefab(p));
		}
	}
}
