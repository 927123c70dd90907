// The "Map" scene as Unity would load it from its scene file.
using UnityEngine;

public static partial class MapScene
{
	public static void Build()
	{
	}
}
