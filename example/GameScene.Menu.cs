// The menu's part of the "Game" scene: menu cameras, the car viewer and lid, the six cars (menu model and
// player car) with their colours, the character customiser with the outfits, and the menu animator's
// change-car and voice events.
using System.Linq;
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildMenu()
	{
		var mm = menuManager;
		CameraPoint Cp(string name, float x, float y, float z) { return Kit.Obj(name, main3D, x, y, z).Add<CameraPoint>(p => p.speed = 12); }
		mm.menuCams = mm.gameObject.Add<Menu_Cam_Manager>(c =>
		{
			c.main_Cam = gm.first_Cam.GetComponent<CameraPoint>(); c.character_Customize = Cp("CustomizeCam", -6, 2, -5); c.car_Selection = Cp("CarSelectionCam", 0, 2.5f, -6);
		});
		// The car viewer turns the cars on a turntable; fixedAnim holds the model still in the change-car view.
		mm.fixedAnim = gm.mainModel.Add<AnimationTransOffset>(a => { a.ovveride = true; a.enabled = false; });
		var table = Kit.Obj("Turntable", gm.mainModel);
		mm.menu_CarViewer = table.Add<Menu_CarViewer>(v => { v.animationTransOffset = table.Add<AnimationTransOffset>(a => a.ovveride = true); v.returnToBack = true; });
		Kit.Obj("Lid", main3D, 0, 1, 2).Add<Menu_sandogh>(s => s.openVec = new Vector3(-70, 0, 0));
		// Each car is in the menu model and on the player car, with four colours.
		gm.car_ObjSelect = new[] { table, carMotor.bodyCar.gameObject }.Select(o => o.Add<ObjectSelector>(s => s.items = new GameObject[6])).ToArray();
		mm.mainPlayerCarSelector = gm.car_ObjSelect[1];
		for (int i = 0; i < 6; i++)
		{
			var mats = Enumerable.Range(0, 4).Select(j => Kit.Mat("Car" + i + "_Color" + j)).ToArray();
			Kit.Set(gm, "car_ColorSelect_" + (i + 1), gm.car_ObjSelect.Select(s =>
			{
				var m = s.items[i] = Kit.Obj("Car" + i, s.gameObject);
				m.Render(mats[0]);
				return m.Add<MaterialSelector>(ms => ms.items = mats);
			}).ToArray());
		}
		// Three outfits for each character, on the customiser's figure and on the rider in the car.
		var cust = Kit.Obj("CharacterCustomize", main3D, -6, 0, 0);
		ObjectSelector Outfits(GameObject o) { var s = o.Add<ObjectSelector>(x => x.items = new GameObject[3]); for (int k = 0; k < 3; k++) s.items[k] = Kit.Obj("Cloth" + k, o); return s; }
		Human_Customaize Char(string name, float x, Human_InCar rider, string field)
		{
			var h = Kit.Obj(name, cust, x, 0, 0).Inactive();
			h.Add<Animator>();
			Kit.Set(gm, field, new[] { Outfits(h), Outfits(rider.gameObject) });
			return h.Add<Human_Customaize>();
		}
		mm.character_Customazie = cust.Add<Menu_CharacterCustomaize>(c =>
		{
			c.char_forutan = Char("Forutan", -1, riders[1], "char_ObjSelect_char1");
			c.char_goli = Char("Goli", 0, riders[2], "char_ObjSelect_char2");
			c.char_moslemi = Char("Moslemi", 1, riders[0], "char_ObjSelect_char3");
			c.particle = Kit.Obj("ClothParticle", cust).Inactive();
		});
		// The change-car clip sends OnInside; the idle clips send the voices and the elevator sounds.
		var all = mm.menuAllTposGameObject;
		mm.animator_main.events = mm.animator_main.events.Concat(new[]
		{
			Kit.Event("Change", 0.3f, all, "OnInside"),
			Kit.Event("", 1, all, "MoslemiAnimVocal", repeat: 4), Kit.Event("", 2, all, "FrutanAnimVocal", repeat: 4), Kit.Event("", 3, all, "GoliAnimVocal", repeat: 4),
			Kit.Event("", 4, all, "Elevaror_Start", repeat: 12), Kit.Event("", 6, all, "Elevaror_Mid", repeat: 12), Kit.Event("", 8, all, "Elevaror_Stop", repeat: 12)
		}).ToArray();
	}
}
