// The tutorial: TutorialManager's lessons (left, right, shield, nitro) and the tutorial node's chunk data,
// one group a part, with the trigger items (ActionTrigger, BackTrigger, EndTrigger, TimeoutTrigger).
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildTutorial()
	{
		// The four trigger items are wide boxes, 14 by 4 by 1. dontDestroyWhenPickup keeps each
		// trigger in place after the car passes through it.
		foreach (var (perfix, name) in new[] { ("act", "ActionTrigger"), ("back", "BackTrigger"), ("end", "EndTrigger"), ("tout", "TimeoutTrigger") })
		{
			var go = Kit.Obj(name);
			go.Box(14, 4, 1, true, 1);
			go.Add<Pickup>(p => { p.actorName = name; p.dontDestroyWhenPickup = true; });
			Item(perfix, Kit.Prefab(go));
		}
		// The lesson is built into TutorialManager's nested TutorialClass through Kit.Nested. can
		// names the one flag set to true, and backX becomes the position used by the again
		// trigger.
		object Lesson(string can, string ui, float backX, bool stopGame = false, string timeOut = "None")
		{
			return Kit.Nested(typeof(TutorialManager), "TutorialClass", ("start_x_Postion", 0f), ("defaultPostionByAgainTrigger", backX), (can, true),
				("stopGame", stopGame), ("action_UI", ui), ("timeOut_Check", timeOut));
		}
		// The lesson order is left, right, shield, nitro. Only the shield and nitro lessons stop
		// the game, move back to -100 and check a timeout.
		Kit.Set(tutorial, "tutorials", Kit.Array(typeof(TutorialManager), "TutorialClass", Lesson("canMoveToLeft", "swipeLeft", 0), Lesson("canMoveToRight", "swipeRight", 0),
			Lesson("canShield", "shield", -100, true, "Shield"), Lesson("canNitro", "nitro", -100, true, "Nitro")));
		// tutorialD allows moving left, moving right and jumping.
		Kit.Set(tutorial, "tutorialD", Kit.Nested(typeof(TutorialManager), "TutorialClass", ("canMoveToLeft", true), ("canMoveToRight", true), ("canJump", true)));
		// There are five chunk-data groups, each holding a single file. They replace the node's
		// three road groups, and Traffic skips this node through forTutorial.
		var parts = new[] { "tutorial_left", "tutorial_right", "tutorial_shield", "tutorial_nitro", "road_start" };
		tutorialNode.chunkDataRoad = System.Array.ConvertAll(parts, p => new ChunkData { _data = new[] { Kit.Data(p) } });
	}
}
