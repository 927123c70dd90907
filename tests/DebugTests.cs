/*
 * Compares the Game scene with the static debug flag on, where the saves are wiped and the GUI
 * draws the current node, against the normal scene, which keeps the saves and has no helper
 * objects.
 */
using UnityEngine;
using Xunit;

public class DebugTests
{
	[Fact]
	public void DebugHelpersWipeTheSavesAndShowTheNode()
	{
		GameScene.debugTools = true;
		// The flag is static, so it is put back in finally; otherwise other tests would see the
		// debug scene even after a failed assert.
		try
		{
			using var s = new Session("Game", true, ("CurrentCity", "Qom"));
			s.R.Run(0.1f);
			Assert.False(PlayerPrefs.HasKey("IsEndedTutorial"));
			Assert.True(s.Saw("log: DeleteAll") && s.Saw("gui: Qom"));
		}
		finally { GameScene.debugTools = false; }
	}

	[Fact]
	public void NormalSceneKeepsTheSavesAndHasNoHelpers()
	{
		using var s = new Session();
		s.R.Run(0.1f);
		Assert.Equal("OK", PlayerPrefs.GetString("IsEndedTutorial"));
		Assert.Null(Session.Find<DELETE_KEY>());
		Assert.False(s.Saw("gui:"));
	}
}
