// The developer's debug helpers, in the "Game" scene only with the start's --debug option: DELETE_KEY
// (wipes the saved data every frame) and test (shows the map's current node name on screen).
public static partial class GameScene
{
	static partial void BuildDebug()
	{
		if (!debugTools) return;
		Kit.Obj("DELETE_KEY").Add<DELETE_KEY>();
		map.gameObject.Add<test>();
	}
}
