// The "Map" scene: the city map (job 18), opening cities (19) and the screen widgets on the map's panel (20).
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>
	/// The object name that these tests send UI-side messages to, such as OnCloseInfoPanel and
	/// GoToGame.
	/// </summary>
	const string Ui = "CONNECTION_UI_TO_GAME_JS";

	/// <summary>Where the object is on screen; Tap touches it there, as the player would.</summary>
	static Vector3 At(Component c) { return CameraCollection.P.cam.WorldToScreenPoint(c.transform.position); }
	/// <summary>
	/// The screen point is read when Tap is called, so it follows any camera move made before.
	/// </summary>
	static void Tap(Session s, string name) { var p = At(GameObject.Find(name).transform); s.R.Tap(p.x, p.y); }
	static MapPlace City(string name) { return MapManager.P.FindPalce(name); }
	/// <summary>
	/// A star counts as lit when its child named On is active.
	/// </summary>
	static bool Lit(Transform star) { return star.Find("On").gameObject.activeSelf; }
	/// <summary>
	/// Counts only the dots whose renderer is enabled, so a way's drawn length can be compared as a
	/// number.
	/// </summary>
	static int Dots(Map_Way way) { return way.dots.Count(d => d.renderer.enabled); }

	[Fact]
	public void TappedCitySendsItsInfoAndGoToGameLoadsItsRoad()
	{
		using var s = new Session("Map", true, ("CityStar_Qom", "2"));
		s.R.Run(1);
		var qom = City("Qom");
		// With 2 stars saved for Qom, the expected pattern is start1 off, with start2 and start3
		// on.
		Assert.Equal(new[] { false, true, true }, new[] { qom.starInfo.start1, qom.starInfo.start2, qom.starInfo.start3 }.Select(Lit));
		Tap(s, "Qom");
		Assert.True(s.Saw("ui: Map_SetCityName Qom") && s.Saw("ui: Map_SetInfoFa شهر") && s.Saw("ui: Map_OnOpenCityPanel"));
		Assert.Equal("Qom", PlayerPrefs.GetString("CurrentCity"));
		// An open city panel blocks map control until the UI reports that the panel has closed.
		Assert.False(MapManager.P.canCntrl);
		s.R.Send(Ui, "OnCloseInfoPanel");
		Assert.True(MapManager.P.canCntrl);
		s.R.Run(0.5f);
		var cam = CameraCollection.P.cam;
		float x = cam.transform.position.x;
		// A drag from x 600 to x 300 moves the camera more than 2 units toward +x, against the
		// finger.
		s.R.Drag(600, 240, 300, 240);
		s.R.Run(1);
		Assert.True(cam.transform.position.x > x + 2);
		s.R.Pinch(200);
		s.R.Run(1);
		// A pinch of 200 zooms in, leaving the field of view between 34.5 and 50.
		Assert.InRange(cam.fov, 34.5f, 50);
		s.R.Send(Ui, "GoToGame");
		s.R.Run(0.5f);
		// Host.LoadedLevel holds the scene the game asked to load, and the road node comes from
		// the saved current city.
		Assert.Equal("Game", Host.LoadedLevel);
		Assert.Equal("Qom", Chunk_Manager.P.map.currentName);
	}

	[Fact]
	public void OpenPanelBlocksTapsAndPanningAndTheViewKeepsInBounds()
	{
		using var s = new Session("Map");
		s.R.Run(1);
		Tap(s, "Karaj");
		s.R.Run(0.5f);
		var mc = MapCamera.P;
		var before = mc.transform.position;
		// While Karaj's panel is open, this tap and the drag after it must send nothing, change no
		// saved city and leave the camera still.
		Tap(s, "Qom");
		s.R.Drag(600, 240, 200, 240);
		s.R.Run(1);
		Assert.False(s.Saw("Map_SetCityName Qom"));
		Assert.Equal("Karaj", PlayerPrefs.GetString("CurrentCity"));
		Assert.Equal(before, mc.transform.position);
		s.R.Send(Ui, "OnCloseInfoPanel");
		// Three large diagonal drags and outward pinches push against every limit, so the asserts
		// below test the clamping.
		for (int i = 0; i < 3; i++) { s.R.Drag(700, 50, 100, 450); s.R.Pinch(-200); }
		s.R.Run(2);
		var area = CameraCollection.P.CameraAreaSize(mc.transform.position.y);
		var p = mc.transform.position;
		// area is the visible ground size at the camera's height. Keeping half of it on each side
		// holds the view's edges inside the min and max bounds, with 0.05 of slack.
		Assert.InRange(p.x, mc.minX_Bound + area.x / 2 - 0.05f, mc.maxX_Bound - area.x / 2 + 0.05f);
		Assert.InRange(p.z, mc.minY_Bound + area.y / 2 - 0.05f, mc.maxY_Bound - area.y / 2 + 0.05f);
		// Zooming out stops at a field of view of about 80.
		Assert.InRange(CameraCollection.P.cam.fov, 75, 80.05f);
	}

	[Fact]
	public void OpenedCityShowsStarsWayAndParticleThenGameStarts()
	{
		// OpenCities lists the cities to open, each one ending in a comma. Map_GoToGame is
		// expected to make the map load Game after the opening show and then delete the key.
		using var s = new Session("Map", true, ("OpenCities", "Qom,"), ("CurrentCity", "Tehran"), ("CityStar_Tehran", "3"), ("Map_GoToGame", "OK"));
		var tehran = City("Tehran");
		var qom = City("Qom");
		s.R.Run(1.2f);
		// By 1.2 s the list has been used up and Qom is current, but control stays blocked while
		// the opening plays.
		Assert.False(MapManager.P.canCntrl);
		Assert.Equal("", PlayerPrefs.GetString("OpenCities"));
		Assert.Equal("Qom", PlayerPrefs.GetString("CurrentCity"));
		// No dot is drawn yet; by 4.5 s later all 5 on Tehran's left way are shown, and the right
		// way has none.
		Assert.Equal(0, Dots(tehran.lWay));
		s.R.Run(4.5f);
		Assert.Equal(3, s.R.Output.Count(l => l == "ui: Refresh_Stars"));
		Assert.Equal(5, Dots(tehran.lWay));
		Assert.Equal(0, Dots(tehran.rWay));
		Assert.True(qom.starInfo.particle.activeSelf);
		Assert.Equal("OpenEffect", FXManager.P.audio.lastPlayed.name);
		s.R.Run(3);
		Assert.Equal("Game", Host.LoadedLevel);
		Assert.Equal("Qom", Chunk_Manager.P.map.currentName);
		Assert.False(PlayerPrefs.HasKey("Map_GoToGame"));
	}

	[Fact]
	public void CitiesOpenOneByOneFromTheCurrentAndShownOrUnlinkedOnesAreSkipped()
	{
		// Starting from Tehran with two cities to open, both are expected in turn. Tehran's left
		// way and then Qom's right way are drawn, and Karaj ends up current with control given
		// back.
		using (var s = new Session("Map", true, ("OpenCities", "Qom,Karaj,"), ("CurrentCity", "Tehran")))
		{
			s.R.Run(11);
			Assert.Equal(5, Dots(City("Tehran").lWay));
			Assert.Equal(5, Dots(City("Qom").rWay));
			Assert.True(City("Qom").starInfo.particle.activeSelf && City("Karaj").starInfo.particle.activeSelf);
			Assert.Equal("Karaj", PlayerPrefs.GetString("CurrentCity"));
			Assert.True(MapManager.P.canCntrl);
		}
		// Here Qom is already current and Karaj's open effect is marked done. The list is still
		// cleared, but no dot or particle is shown.
		using (var s = new Session("Map", true, ("OpenCities", "Qom,Karaj,"), ("CurrentCity", "Qom"), ("CityOpenEffect_Karaj", "OK")))
		{
			s.R.Run(2);
			Assert.True(MapManager.P.canCntrl);
			Assert.Equal("", PlayerPrefs.GetString("OpenCities"));
			Assert.Equal("Qom", PlayerPrefs.GetString("CurrentCity"));
			Assert.Equal(0, MapManager.P.allPlaces.Sum(c => Dots(c.lWay) + Dots(c.rWay)));
			Assert.False(City("Qom").starInfo.particle.activeSelf || City("Karaj").starInfo.particle.activeSelf);
		}
	}

	[Fact]
	public void PanelWidgetsPressSendAndShowTheirData()
	{
		using var s = new Session("Map");
		s.R.Run(1.5f);
		Tap(s, "Item1");
		// The list button sends its index.
		Assert.True(s.Saw("ui: BTN_INDEX_List 1"));
		var over = Session.Find<BTN_Over>();
		Tap(s, "Over");
		// A BTN_Over reads 1 in the frame it is pressed and falls back to 0 on the next frame.
		Assert.Equal(1, over.GetValue());
		Assert.True(s.Saw("ui: MSG_OVER Over") && s.Saw("ui: MSG Over"));
		s.R.Run(0.1f);
		Assert.Equal(0, over.GetValue());
		Tap(s, "Name");
		s.R.Type("Ali");
		Assert.Equal("Ali", Session.Find<TextField_SGUI>().GetData());
		var group = Session.Find<Group_SGUI>();
		group.SetChildDataWithTag("Title", "Tehran");
		// Icon takes an index: 1 shows the texture named Icon1. A SetData message carrying "0"
		// then switches it to Icon0.
		group.SetChildDataWithTag("Icon", 1);
		group.SetChildDataWithTag("Anim", "Show");
		Assert.Equal("Tehran", GameObject.Find("Title").GetComponent<TextMesh>().text);
		Assert.Equal("Icon1", GameObject.Find("Icon").renderer.material.mainTexture.name);
		s.R.Send("Icon", "SetData", "0");
		Assert.Equal("Icon0", GameObject.Find("Icon").renderer.material.mainTexture.name);
		Assert.Equal("Show", GameObject.Find("Anim").animation.playing);
		var list = Session.Find<List_SGUI>();
		// The item added from item 0 is expected at index 0, at local y 0, once the 1.5 s slide is
		// over.
		var added = list.AddItem(list.SelectItem(0));
		s.R.Run(1.5f);
		Assert.Same(added, list.SelectItem(0));
		Assert.Equal(0, added.transform.localPosition.y, 2);
		list.RemoveItem(list.SelectItem(1));
		s.R.Run(1.5f);
		// After the item at 1 is removed, the indices read 2 then 0, and the second row sits at y
		// -1, one unit below the first.
		Assert.Equal(new[] { 2, 0 }, list.items.Select(i => i.index));
		Assert.Equal(-1, list.SelectItem(1).transform.localPosition.y, 2);
	}

	[Fact]
	public void ButtonsSendOnlyOnReleaseOverThemAndFieldsKeepTheirLimits()
	{
		using var s = new Session("Map");
		s.R.Run(1.5f);
		var item = GameObject.Find("Item1").GetComponent<BTN>();
		var p = At(item);
		// The press starts on Item1 but is released far away, so the button sends nothing and is
		// not left down.
		s.R.Drag(p.x, p.y, 700, 50);
		Assert.False(item.IsDown());
		Assert.False(s.Saw("BTN_INDEX_List"));
		var over = Session.Find<BTN_Over>();
		p = At(over);
		// A 10-pixel drag still ends over the button, so this counts as one press.
		s.R.Drag(p.x, p.y, p.x + 10, p.y);
		Assert.Equal(1, s.Count("ui: MSG Over"));
		s.R.Run(0.1f);
		Tap(s, "Over");
		Assert.Equal(2, s.Count("ui: MSG Over"));
		var field = Session.Find<TextField_SGUI>();
		Tap(s, "Name");
		Assert.Equal("", field.GetData());
		// Ten characters are typed and only the first eight are kept.
		s.R.Type("Ali Rezaei");
		Assert.Equal("Ali Reza", field.GetData());
		Tap(s, "Name");
		// Tapping the field again opens the keyboard with the stored text.
		Assert.Equal("Ali Reza", Host.Keyboard.text);
		var group = Session.Find<Group_SGUI>();
		group.SetChildDataWithTag("Icon", 2);
		// For index 2 the icon's renderer is hidden, yet GetChildDataWithTag still returns 2. An
		// unknown tag gives null.
		Assert.False(GameObject.Find("Icon").renderer.enabled);
		Assert.Equal(2, group.GetChildDataWithTag("Icon"));
		Assert.Null(group.GetChildDataWithTag("None"));
	}
}
