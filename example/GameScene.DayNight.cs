// Day and night: the sun, the scene's light and fog, each node's day and night values, and the props that follow
// the cycle: the sky dome's blend, the moon, and the lamps on the street poles.
using UnityEngine;

public static partial class GameScene
{
	internal static GameObject skyRoot, skySpine;

	static partial void BuildDayNight()
	{
		sun.transform.rotation = Quaternion.Euler(50, -30, 0);
		foreach (var n in cities)
		{
			n.ambientColor_D = new Color(0.8f, 0.8f, 0.75f); n.ambientColor_N = new Color(0.15f, 0.15f, 0.3f);
			n.fogColorColor_D = new Color(0.75f, 0.85f, 0.95f); n.fogColorColor_N = new Color(0.05f, 0.05f, 0.15f);
			n.fogStart_D = 60; n.fogEnd_D = 300; n.fogStart_N = 20; n.fogEnd_N = 150;
			n.sunLigthColor_D = new Color(1, 0.95f, 0.85f); n.sunLigthColor_N = new Color(0.4f, 0.45f, 0.8f);
			n.sunLigthIntesity_D = 1; n.sunLigthIntesity_N = 0.2f;
			n.skyColor = n.beyneShahri ? new Color(0.55f, 0.75f, 1) : new Color(0.7f, 0.8f, 0.95f);
		}
		var light = sun.GetComponent<Light>();
		light.color = tehran.sunLigthColor_D; light.intensity = tehran.sunLigthIntesity_D;
		RenderSettings.ambientLight = tehran.ambientColor_D; RenderSettings.fogColor = tehran.fogColorColor_D;
		RenderSettings.fogStartDistance = tehran.fogStart_D; RenderSettings.fogEndDistance = tehran.fogEnd_D;
		chunkManager.skyBoxMaterial.SetColor("_Color2", tehran.skyColor);

		skyRoot = Kit.Obj("Sky", null, 0, -1000, 0);
		skySpine = Kit.Obj("SkySpine", skyRoot);
		Kit.Obj("SkyDome", skySpine).Render(chunkManager.skyBoxMaterial).gameObject.Add<DayNightMaterialBlend>();
		Kit.Obj("Moon", skySpine).Render().gameObject.Add<DayNightTransfrom>(t => { t.dayPos = new Vector3(100, -100, 400); t.nightPos = new Vector3(100, 150, 400); });
		var lamp = Kit.Prefab(Kit.Obj("LampLight", Perfab("pole"), 0, 6, 0));
		lamp.Render();
		lamp.Add<DayNightRendereEnable>(d => d.showRange = new Vector2(0.5f, 1));
	}
}
