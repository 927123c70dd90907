// The "Map" scene as Unity would load it from its scene file: the map manager, the map camera and the camera
// rig that follows it, touch input, sound, the UI bridge, the cities with their stars and ways, and a small
// panel of screen widgets in front of the camera.
using UnityEngine;

public static partial class MapScene
{
	const int Layer = 8; // the map's touch layer

	public static void Build()
	{
		var ui = Kit.Ui("CONNECTION_UI_TO_GAME_JS");
		ui.Add<CONNECTION_UI_TO_GAME_JS>();
		var fx = Kit.Obj("FXManager");
		fx.Add<AudioSource>();
		fx.Add<FXManager>(f => f.audioList = new[] { Sound("Star"), Sound("OpenEffect") });
		var root = Kit.Obj("Map");
		// Both cameras look straight down from 20 units: the map camera is the point the player drags and pinches, the rig follows it.
		var mapCam = Kit.Obj("MapCamera", root, 0, 20, 0);
		mapCam.transform.rotation = Quaternion.Euler(90, 0, 0);
		var fake = mapCam.Add<Camera>();
		var mapCamera = mapCam.Add<MapCamera>(m =>
		{
			m.cam = fake; m.cp = mapCam.Add<CameraPoint>(p => p.myFakeCam = fake);
			m.minX_Bound = -30; m.maxX_Bound = 30; m.minY_Bound = -20; m.maxY_Bound = 20;
		});
		var rig = Kit.Obj("Camera", root, 0, 20, 0);
		rig.transform.rotation = Quaternion.Euler(90, 0, 0);
		var cam = rig.Add<Camera>();
		rig.Add<CameraPoint>();
		rig.Add<CameraCollection>(c => c.cam = cam);
		var uiCollider = Kit.Obj("UiCollider", root, 0, 10, 0).Box(100, 0.2f, 100);
		uiCollider.gameObject.layer = Layer;
		uiCollider.enabled = false;

		var tehran = Place(root, "Tehran", "تهران", 0, 0, "پایتخت ایران و بزرگ‌ترین شهر آن", "تهران", "۸٫۷ میلیون", "۷۳۰ کیلومتر مربع", "نیمه‌خشک", "آجیل", "برج میلاد", "برج آزادی", "کاخ گلستان");
		var qom = Place(root, "Qom", "قم", 3, -7, "شهر زیارتی در جنوب تهران", "قم", "۱٫۲ میلیون", "۱۱۰۰۰ کیلومتر مربع", "گرم و خشک", "سوهان", "حرم حضرت معصومه", "مسجد جمکران", "دریاچه نمک");
		var karaj = Place(root, "Karaj", "کرج", -8, 3, "شهر باغ‌ها در غرب تهران", "کرج", "۱٫۶ میلیون", "۱۷۵ کیلومتر مربع", "معتدل", "میوه", "سد امیرکبیر", "پل دختر", "کاخ سلیمانیه");
		Link(tehran, qom, karaj);
		Link(qom, tehran, karaj);
		Link(karaj, tehran, qom);

		Kit.Obj("MapManager").Add<MapManager>(m =>
		{
			m.cam_abr_animation = Kit.Obj("CamAbr", rig).Add<Animator>();
			m.ui_collider = uiCollider; m.mapCamera = mapCamera; m.allPlaces = new[] { tehran, qom, karaj };
		});
		Kit.Obj("TouchManager").Add<TouchManager>(t => { t._camera = cam; t._layers = 1 << Layer; t._root = root; });
		Panel(rig, ui);
	}

	static AudioFXItems Sound(string name) { return new AudioFXItems { audioName = name, audio = new[] { Kit.Clip(name) } }; }

	/// <summary>A city: its model, its tap collider and button, and its star panel (three stars, the open particle, the name).</summary>
	static MapPlace Place(GameObject root, string name, string fa, float x, float z, params string[] info)
	{
		var go = Kit.Obj(name, root, x, 0, z);
		go.layer = Layer;
		go.Box(3, 1, 3);
		var model = Kit.Obj("Model", go);
		model.Render();
		var panel = Kit.Obj("StarInfo", go);
		Kit.Obj("anim", panel).Add<Animator>();
		var stars = new Transform[3];
		for (int k = 0; k < 3; k++)
		{
			var star = Kit.Obj("Star" + (k + 1), panel, 0.6f * (1 - k), 1, 1);
			var on = Kit.Obj("On", star); on.Render();
			var off = Kit.Obj("Off", star); off.Render();
			star.Add<ObjectSelector>(s => { s.items = new[] { on, off }; s._tempId = 1; });
			stars[k] = star.transform;
		}
		var particle = Kit.Obj("OpenParticle", panel).Inactive();
		particle.Add<ParticleSystem>();
		var starInfo = panel.Add<Map_StarInfo>(s =>
		{
			s.start1 = stars[0]; s.start2 = stars[1]; s.start3 = stars[2]; s.particle = particle;
			s.txtCityName = Kit.Obj("Text", panel).Add<TextMesh>();
		});
		go.Add<Animation>();
		var place = go.Add<MapPlace>(p =>
		{
			p.cityName = name; p.fa_cityName = fa; p.cityBanner = Kit.Tex(name + "_Banner");
			p.fa_comment = info[0]; p.markaz_fa = info[1]; p.jamiat_fa = info[2]; p.masahat_fa = info[3]; p.aboHava_fa = info[4];
			p.soghati_fa = info[5]; p.jazebeha1_fa = info[6]; p.jazebeha2_fa = info[7]; p.jazebeha3_fa = info[8];
			p.anim = go.Add<Animation_SGUI>(); p.objSelector = go.Add<ObjectSelector>(s => s.items = new[] { model }); p.starInfo = starInfo;
		});
		go.Add<BTN>(b => { b.resiverMessage = go; b.meshBTN = model.transform; });
		return place;
	}

	static void Link(MapPlace place, MapPlace left, MapPlace right)
	{
		place.lPlace = left; place.rPlace = right;
		place.lWay = Way(place, left, "WayL"); place.rWay = Way(place, right, "WayR");
	}

	/// <summary>The dotted way from one city to the next: five dots between them.</summary>
	static Map_Way Way(MapPlace from, MapPlace to, string name)
	{
		var way = Kit.Obj(name, from.gameObject);
		var d = to.transform.position - from.transform.position;
		var dots = new Map_Way_Dot[5];
		for (int k = 0; k < dots.Length; k++)
		{
			var dot = Kit.Obj("Dot" + k, way, d.x * (k + 1) / 6, 0, d.z * (k + 1) / 6);
			dot.Render();
			dots[k] = dot.Add<Map_Way_Dot>();
		}
		return way.Add<Map_Way>(w => w.dots = dots);
	}

	/// <summary>The widgets 5 units in front of the camera, on the left of the screen: a group with a label, an image index and an
	/// animation, a text field, a hover button that tells the UI, and a list of two buttons that tells the UI which was pressed.</summary>
	static void Panel(GameObject rig, GameObject ui)
	{
		var panel = Kit.Obj("Panel");
		panel.Add<Group_SGUI>(g => g.guiTag = "Panel");
		var title = Kit.Obj("Title", panel);
		title.Add<TextMesh>();
		title.Add<Lable_SGUI>(l => { l.guiTag = "Title"; l.text = "نقشه"; });
		var icon = Kit.Obj("Icon", panel);
		icon.Render();
		icon.Add<ImageIndex_SGUI>(i => { i.guiTag = "Icon"; i.pics = new Texture[] { Kit.Tex("Icon0"), Kit.Tex("Icon1"), null }; });
		var anim = Kit.Obj("Anim", panel);
		anim.Add<Animation>();
		anim.Add<Animation_SGUI>(a => a.guiTag = "Anim");
		var field = Widget(panel, "Name", 1.5f);
		field.Add<TextField_SGUI>(t => { t._textMesh = field.Add<TextMesh>(m => m.text = "Name"); t.length = 8; });
		var over = Widget(panel, "Over", 0.8f);
		over.Add<BTN_Over>(b => { b.resiverMessage = ui; b.messageText = "Over"; b.meshBTN = over.transform; });
		var list = Kit.Obj("List", panel);
		for (int k = 0; k < 2; k++)
		{
			var item = Widget(list, "Item" + k, -k);
			item.Add<BTN>(b => { b.index = k; b.meshBTN = item.transform; });
		}
		list.Add<List_SGUI>(l => { l.guiTag = "List"; l.deligateObject = ui; });
		panel.transform.parent = rig.transform;
		panel.transform.localPosition = new Vector3(-3.2f, 0, 5);
		panel.transform.localRotation = Quaternion.identity;
	}

	static GameObject Widget(GameObject parent, string name, float y)
	{
		var go = Kit.Obj(name, parent, 0, y, 0);
		go.layer = Layer;
		go.Box(1.4f, 0.5f, 0.1f);
		go.Render();
		return go;
	}
}
