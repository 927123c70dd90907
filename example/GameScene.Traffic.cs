// Traffic: a car (Car_AI + Car_Motor) and a bike with its rider (Motor_AI + Motor_Motor + Human_InMotor) as chunk
// items, placed by the traffic chunk data added to the road groups of the map's nodes.
using System.Linq;
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildTraffic()
	{
		var tc = Kit.Obj("traffic_car").Tagged("Hit_D");
		tc.Box(1.8f, 1.4f, 4, false, 0.7f);
		tc.Body();
		Kit.Obj("Model", tc).Render();
		var tcCom = Kit.Obj("COM", tc, 0, 0.4f, 0);
		tc.Add<Car_AI>(a => { a.aiType = actorType.Computer; a.actorName = "traffic_car"; a.destroyWithSaveMe = true; a.animator = tc.Add<Animator>(); });
		tc.Add<Car_Motor>(m => { m.com = tcCom.transform; m.optimize = true; });
		Item("car", Kit.Prefab(tc));

		var bike = Kit.Obj("traffic_bike").Tagged("Hit_D");
		bike.Box(0.8f, 1.4f, 2, false, 0.7f);
		bike.Body();
		var com = Kit.Obj("COM", bike, 0, 0.4f, 0);
		var spine0 = Kit.Obj("spine_0", bike);
		var spine1 = Kit.Obj("spine_1", spine0);
		Kit.Obj("Model", spine1).Render();
		var rider = Kit.Obj("Rider", spine1, 0, 0.9f, -0.2f);
		var motor = bike.Add<Motor_Motor>(m => { m.com = com.transform; m.spine_0 = spine0.transform; m.spine_1 = spine1.transform; });
		rider.Add<Human_InMotor>(h => { h.motor = motor; h._root = spine0.transform; });
		bike.Add<Motor_AI>(a => { a.aiType = actorType.Computer; a.actorName = "traffic_bike"; a.destroyWithSaveMe = true; a.speed = 1; a.animator = rider.Add<Animator>(); });
		Item("bike", Kit.Prefab(bike));

		// One traffic chunk per difficulty group; the easy one leaves the middle lane free.
		var data = new[] { Kit.Data("traffic_easy"), Kit.Data("traffic_mid"), Kit.Data("traffic_hard") };
		foreach (var n in cities)
			if (!n.forTutorial)
				for (int g = 0; g < data.Length; g++) n.chunkDataRoad[g]._data = n.chunkDataRoad[g]._data.Append(data[g]).ToArray();
	}
}
