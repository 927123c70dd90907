// The cameras' part of the "Game" scene: the car's jump clips switch the chase camera to its jump preset
// and back (Car_Player_Anim_Helper.EVENT_SENDER). The camera points and rigs are in the core and the menu.
using System.Linq;
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildCameras()
	{
		var anim = carPlayer.carAnimHelper;
		anim.events = anim.events.Concat(new[] { "jump", "jump_E1" }.SelectMany(c => new[]
		{
			Kit.Event(c, 0.1f, anim.gameObject, "EVENT_SENDER", "Change_Cam_S"), Kit.Event(c, 1.2f, anim.gameObject, "EVENT_SENDER", "Change_Cam_E")
		})).ToArray();
	}
}
