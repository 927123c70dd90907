// Scenery: the sky (SkyBox with its cameras, a rising layer per sky tag, the city symbols), the car's shadow,
// headlight flare, blinking body and wheel dust, the rider's eyelids, the props' small animators, the chunks'
// rocks, the start line laid on the car's lane and the nitro sign kept on screen.
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildScenery()
	{
		// Part makes a rendered child object and returns it.
		GameObject Part(GameObject parent, string name, float x = 0, float y = 0, float z = 0) { var p = Kit.Obj(name, parent, x, y, z); p.Render(); return p; }

		// skyRoot and skySpine come from BuildDayNight and stay null until that has run.
		var skyCam = Kit.Obj("SkyCam", skyRoot);
		skyCam.Add<Camera>();
		var itemCam = Kit.Obj("SkyItemCam", skyRoot);
		itemCam.Add<Camera>();
		skyRoot.Add<SkyBox>(s => { s.mainCam = cameraRig.transform; s.skyCam = skyCam.transform; s.skyCamItem = itemCam.transform; s.spine = skySpine.transform; s.spine2 = Kit.Obj("SkySpine2", skySpine).transform; s.offsetFov = 10; });
		var symbols = Kit.Obj("CitySymbols", skySpine, 0, 20, 500);
		// The two symbol pairs sit at ±200 and ±80 along x.
		SkySymbol Symbol(string name, float x) { return Kit.Obj(name, symbols, x, 0, 0).Add<SkySymbol>(); }
		var city = symbols.Add<SkyCitySymbol>(c => { c.s1_0 = Symbol("s1_0", -200); c.s1_1 = Symbol("s1_1", 200); c.s2_0 = Symbol("s2_0", -80); c.s2_1 = Symbol("s2_1", 80); c.animator = symbols.Add<Animator>(); });
		foreach (var n in cities)
		{
			// Every node, the tutorial one included, gets its own two symbol prefabs before the
			// layer check.
			n.skyPerfab1 = Kit.Prefab(Part(null, n.name + "_Symbol1")); n.skyPerfab2 = Kit.Prefab(Part(null, n.name + "_Symbol2"));
			// Layers are keyed by skyLayerTag, so nodes that share a tag share one layer and its
			// ChunkSky.
			if (skySpine.transform.Find("Layer_" + n.skyLayerTag) != null) continue;
			var layer = Kit.Obj("Layer_" + n.skyLayerTag, skySpine);
			var skyline = Part(layer, "Skyline", 0, -80, 450).Inactive();
			// yRange starts at -80, the skyline's starting height.
			layer.Add<ChunkSky>(c => { c._tag = n.skyLayerTag; c.eD_spine = skyline.transform; c.yRange = new Vector2(-80, 0); c.skyCitySymbol = city; });
		}

		// The car's Root, Body and Headlight are found by name. If any is missing, Find gives null
		// and the next call throws.
		var root = car.transform.Find("Root");
		root.Find("Body").gameObject.Add<blinking>();
		carMotor.wheelPartivle_L.gameObject.Add<wheelParticle>();
		carMotor.wheelPartivle_R.gameObject.Add<wheelParticle>();
		var shadow = Kit.Obj("Shadow", car);
		// Shadow gets the blob as H and the car as G, with the blob 0.05 above.
		shadow.Add<Shadow>(s => { s.H = Part(shadow, "Blob").transform; s.G = car.transform; s.yOffset = 0.05f; });
		var flareObj = Kit.Obj("Flare", root.Find("Headlight").gameObject, 0, 0.8f, 2.2f);
		var flareSpine = Kit.Obj("Spine", flareObj);
		flareObj.Add<flare>(f => { f.spine = flareSpine.transform; f._renderer = Part(flareSpine, "Glow").GetComponent<Renderer>(); f.color = new Color(1, 0.9f, 0.6f); });
		// Only the first rider, riders[0], gets the eyelids.
		var face = riders[0].gameObject;
		face.Add<Pelk>(p => { p.lSpine = Kit.Obj("EyelidL", face).transform; p.rSpine = Kit.Obj("EyelidR", face).transform; });

		// This changes the coin prefab's Model, so every coin spins at 180 degrees per second and
		// bobs.
		var coinModel = coin.transform.Find("Model").gameObject;
		coinModel.Add<Rotator>(r => r.speed = new Vector3(0, 180, 0));
		coinModel.Add<TransAnim>(t => { t.pow = new Vector3(0, 0.3f, 0); t.speed = new Vector3(0, 3, 0); });
		var tree = Perfab("tree");
		tree.Add<RotateAnim>(r => { r.pow = new Vector3(2, 0, 2); r.speed = new Vector3(1, 0, 1.3f); });
		tree.transform.Find("Model").gameObject.Add<BubbleAnim>(b => { b.pow = new Vector3(0.05f, 0.1f, 0.05f); b.speed = new Vector3(2, 1.5f, 2); });
		var house = Perfab("house");
		house.transform.Find("Model").gameObject.Add<SetRndMaterial>(s => s.mats = new[] { Kit.Mat("HouseA"), Kit.Mat("HouseB"), Kit.Mat("HouseC") });
		// Smoke, chicks and the donkey are made children of the house prefab, so every house
		// instance carries them.
		Kit.Prefab(Part(house, "Smoke", 0, 6, 0)).Add<Kaf>(k => { k.speed = 0.1f; k.moveLengh = 3; k.alphaCurve = Kit.Curve(0, 0, 0.3f, 1, 1, 0); k.moveCurve = Kit.Curve(0, 0, 1, 1); });
		Kit.Prefab(Part(house, "Chicks", 3, 0, 2)).Add<Jooje>(j => j.frames = new Texture[] { Kit.Tex("chick_0"), Kit.Tex("chick_1"), Kit.Tex("chick_2") });
		Kit.Prefab(Part(house, "Donkey", -3, 0, 2)).Add<Donkey>();
		// Each of the three chunk prefabs gets one rock at (-14, 0, 40), with random rotation,
		// scale and position ranges.
		foreach (var chunk in new[] { chunkForward, chunkCurve, chunk2Way })
			Kit.Prefab(Part(chunk, "Rock", -14, 0, 40)).Add<ReformTransform>(r => { r.rnd_rotate_y = true; r.rnd_rotate_XZ = 5; r.rnd_scale_range = new Vector2(0.7f, 1.5f); r.rnd_pos_X = new Vector2(2, 2); r.rnd_pos_Z = new Vector2(5, 5); });
		// The start line follows the car's x and y.
		Part(main3D, "StartLine", 3, 0, 10).Add<RoadAlignment>(r => { r.target = car.transform; r.setX = true; r.setY = true; });
		// once is false, so the clamp to viewport (0.1, 0.9) is not limited to a single placement.
		carPlayer.nitroSignHUD.Add<ScreenClamper>(s => { s.cam = cameraRig.GetComponent<Camera>(); s.offset = new Vector2(0.1f, 0.9f); s.once = false; });
	}
}
