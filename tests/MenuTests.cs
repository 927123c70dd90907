/*
 * Drives the menu's car, colour and character screens through MenuManager messages. It checks what
 * the selectors show, which voice clip plays and what is saved to PlayerPrefs. A fresh Game
 * session, or an idle menu, then shows whether each choice was kept or dropped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// True only when item i is active and no other item is.
	/// </summary>
	static bool Shows(ObjectSelector s, int i) { return s.items[i].activeSelf && s.items.Count(x => x.activeSelf) == 1; }
	/// <summary>
	/// The material name of the main selector's car, for example Car1_Color2.
	/// </summary>
	static string Colour(int car) { return MenuManager.P.mainPlayerCarSelector.items[car].renderer.material.name; }

	[Fact]
	public void CarAndColourChosenBoughtAndKept()
	{
		using (var s = new Session())
		{
			s.R.Run(0.1f);
			s.R.Send("MenuManager", "Goto_ChangeCar");
			s.R.Send("MenuManager", "NextCar");
			s.R.Run(1);
			Assert.True(s.Saw("log: OnInside") && s.Saw("ui: OnAppearCar 1"));
			Assert.Equal("TavizeMashin_All", VocalManager.P.audio.lastPlayed.name);
			Assert.All(GameManager.P.car_ObjSelect, c => Assert.True(Shows(c, 1)));
			s.R.Send("MenuManager", "SetCarColor", "2");
			// After the UI's bought message, colour 2 and car 1 are expected in PlayerPrefs.
			s.R.Send("CONNECTION_UI_TO_GAME_JS", "InMashinKarideShode");
			Assert.Equal("Car1_Color2", Colour(1));
			Assert.Equal(2, PlayerPrefs.GetInt("Color_Car1"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
		}
		// A new session seeded with those two values shows car 1 in colour 2 from the first frame.
		using (var s = new Session("Game", true, ("CurrentCar", "1"), ("Color_Car1", "2")))
		{
			s.R.Run(0.1f);
			Assert.True(Shows(MenuManager.P.mainPlayerCarSelector, 1) && s.Saw("ui: SetCurrentCarColor 2"));
			Assert.Equal("Car1_Color2", Colour(1));
		}
	}

	[Fact]
	public void CharacterOutfitChosenSavedAndWornByTheRider()
	{
		using var s = new Session();
		s.R.Run(0.1f);
		s.R.Send("MenuManager", "Goto_CharacterCustomize");
		s.R.Run(1);
		var cust = MenuManager.P.character_Customazie;
		// Entering the character screen hides the main menu group. Going back to main shows it
		// again and hides the character.
		Assert.False(MenuManager.P.menuAllTposGameObject.activeSelf);
		Assert.True(s.Saw("ui: OnAppearCharacter 2") && cust.char_moslemi.GetComponent<Animator>().GetBool("show"));
		s.R.Send("MenuManager", "NextChar");
		s.R.Run(0.5f);
		Assert.True(cust.char_forutan.GetComponent<Animator>().GetBool("show") && !cust.char_moslemi.GetComponent<Animator>().GetBool("show"));
		// SetCloth saves the choice under Cloth_Char0, and every rider selector then shows item 2.
		s.R.Send("MenuManager", "SetCloth", "2");
		Assert.Equal(2, PlayerPrefs.GetInt("Cloth_Char0"));
		Assert.Equal("Lebas_frutan", VocalManager.P.audio.lastPlayed.name);
		Assert.Equal("frutan", GameManager.P.char_ObjSelect_char1[1].GetComponent<Human_InCar>().actorName);
		Assert.All(GameManager.P.char_ObjSelect_char1, o => Assert.True(Shows(o, 2)));
		s.R.Send("MenuManager", "Goto_Main");
		s.R.Run(1);
		Assert.True(MenuManager.P.menuAllTposGameObject.activeSelf && !cust.char_forutan.gameObject.activeSelf);
	}

	[Fact]
	public void BrowsingWrapsAndAnUnboughtCarIsDropped()
	{
		// A colour is saved for car 5 but CurrentCar is not, so after browsing, leaving the screen
		// goes back to car 0.
		using var s = new Session("Game", true, ("Color_Car5", "3"));
		var lid = Session.Find<Menu_sandogh>().transform;
		var cam = CameraCollection.P.transform;
		var table = MenuManager.P.menu_CarViewer.transform;
		string[] idle = { "Tolombe_moslemi", "Chamedon_frutan", "TamizKardan_goli" };
		// Waits up to 30 one-second steps for an idle voice clip on the menu; any of the three is
		// accepted.
		for (int i = 0; i < 30 && VocalManager.P.audio.lastPlayed == null; i++) s.R.Run(1);
		Assert.Contains(VocalManager.P.audio.lastPlayed.name, idle);
		// The lid rests at 290 degrees on the main menu, opens to 0 on the car screen and returns
		// to 290 afterwards.
		Assert.Equal(290, lid.localEulerAngles.x, 0);
		s.R.Send("MenuManager", "Goto_ChangeCar");
		// PrevCar from car 0 wraps to car 5.
		s.R.Send("MenuManager", "PrevCar");
		// A delta of 100 turns the car table more than 20 degrees; going back to main sets it to
		// 0.
		s.R.Send("MenuManager", "Set_CarDeltaRotation", "100");
		s.R.Run(2);
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, table.localEulerAngles.y)) > 20);
		Assert.True(Shows(MenuManager.P.mainPlayerCarSelector, 5));
		Assert.Equal("Car5_Color3", Colour(5));
		Assert.True(Vector3.Distance(cam.position, MenuManager.P.menuCams.car_Selection.transform.position) < 0.1f);
		Assert.Equal(0, Mathf.DeltaAngle(0, lid.localEulerAngles.x), 0);
		s.R.Send("MenuManager", "Goto_Main");
		s.R.Run(2);
		Assert.True(Shows(MenuManager.P.mainPlayerCarSelector, 0));
		Assert.Equal(0, Mathf.DeltaAngle(0, table.localEulerAngles.y), 0);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentCar"));
		Assert.Equal(290, lid.localEulerAngles.x, 0);
	}
}
