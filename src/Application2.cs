using UnityEngine;

/// <summary>
/// The game's way to change scene; loads the level through Application.LoadLevel.
/// </summary>
public static class Application2
{
	public static void LoadLevel(string name)
	{
		Application.LoadLevel(name);
	}
}
